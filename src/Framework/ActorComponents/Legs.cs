/*
 * Sparks name the events of a movement state machine, and Legs drives a rigidbody actor through
 * it. Commands set a target position and request jumps; each update UpdateMain fires Move or Stop
 * from the distance to that target, and InnerUpdate turns the onGround flag kept by PhysicsMover
 * into LeaveGround and TouchGround sparks. Grounded states walk or brake, Jumping pushes upward
 * and ends on a timer, and Airborne steers toward the target. Speed, jump height and jump count
 * come from Stats that stay at 1 until an ExposeAttributes action supplies the actor's own.
 */
using Framework.PlasmaStateSystem;
using Framework.StatSystem;
using Framework.Utility;
using UnityEngine;
using System.Linq;
using Framework.Debugging;

namespace Framework.ActorComponents
{
    public class Move : Spark
    {
    }

    public class MoveFast : Spark
    {
    }

    public class Stop : Spark
    {
    }

    public class Jump : Spark
    {
    }

    public class EndJump : Spark
    {
    }

    public class LeaveGround : Spark
    {
    }

    public class TouchGround : Spark
    {
    }

    [AddComponentMenu("Scripts/Framework/Actor Components/Legs")]
    public class Legs : PhysicsMover
    {
        public string stateString; // For debug

        /// <summary>
        /// Tracks whether the actor is trying to move, so UpdateMain fires Move or Stop only on a
        /// change rather than every frame.
        /// </summary>
        public bool moving;

        public float stoppingDistance = 0.5f;

        public Vector3 targetPosition;

        /// <summary>
        /// Jumps since the last landing; EnterGrounded zeroes it and EnterJumping increments it,
        /// bounding jumps by MaxJumpCount.
        /// </summary>
        public int jumpCount;
        /// <summary>
        /// True only when the current airborne phase started with a jump, so walking off a ledge
        /// gives no mid-air jump.
        /// </summary>
        public bool airborneFromJumping;

        public UnityTimer jumpFinishTimer = new UnityTimer(0.5f, false);

        private Stat walkSpeed;
        private Stat jumpHeight;
        private Stat maxJumpCount;

        private State main;
            private State grounded;
                private State standing;
                private State walking;
                    private State running;
            private State airborne;
                private State jumping;
                private State falling;

            private State floating;
                private State treading;
                private State swimming;

        protected override void InnerAwake()
        {            
            targetPosition = transform.position;

            // Placeholder stats of 1 until SetStats replaces them, which allows a single jump.
            walkSpeed = new Stat(1f);
            maxJumpCount = new Stat(1f);
            jumpHeight = new Stat(1f);

            AddActionHandler<MoveCommand>(MoveReaction);
            AddActionHandler<JumpCommand>(JumpReaction);
            AddActionHandler<ExposeAttributes>(SetStats);

            main = new State("Main", 
                updateAction: UpdateMain);
                grounded = new State("Grounded",
                    entryNode: main,
                    enterAction: EnterGrounded);
                    standing = new State("Standing",
                        entryNode: grounded,
                        updateAction: UpdateStanding);
                    walking = new State("Walking",
                        entryNode: grounded,
                        updateAction: UpdateWalking,
                        exitAction: ExitWalking);
                        running = new State("Running",
                            entryNode: grounded);
                grounded.SetInitialStates(standing);
                airborne = new State("Airborne", 
                    entryNode: main,
                    updateAction: UpdateAirborne);
                    jumping = new State("Jumping", 
                        entryNode: airborne, 
                        enterAction: EnterJumping,
                        updateAction: UpdateJumping);
                    falling = new State("Falling",
                        entryNode: airborne);
                airborne.SetInitialStates(falling);
                floating = new State("Floating",
                    entryNode: main);
                    treading = new State("Treading Water",
                        entryNode: floating);
                    swimming = new State("Swimming",
                        entryNode: floating);
                floating.SetInitialStates(treading);
            main.SetInitialStates(grounded);

            // With MaxJumpCount 2: a ground jump makes jumpCount 1, one air jump makes it 2, and a
            // third is refused until landing resets it.
            grounded.SetTransition<Jump>
                (jumping, delegate { return jumpCount < (int)maxJumpCount; });
            airborne.SetTransition<Jump>
                (jumping, delegate { return jumpCount < (int)maxJumpCount && airborneFromJumping; });
            standing.SetTransition<Move>(walking);
            walking.SetTransition<MoveFast>(running);
            grounded.SetTransition<Stop>(standing);
            grounded.SetTransition<LeaveGround>(airborne);
            treading.SetTransition<Move>(swimming);
            floating.SetTransition<Stop>(treading);
            // Only Falling accepts TouchGround, so a landing is not taken while Jumping's timer is
            // still running.
            falling.SetTransition<TouchGround>(grounded);
            jumping.SetTransition<EndJump>(airborne);

            stateMachine = new StateMachine();
            stateMachine.SetInitialState(main);
        }

        protected override void InnerUpdate()
        {
            stateString = string.Join(",", stateMachine.GetState().Select(i => i.ToString()).ToArray())
                + ", " + Vector3.Distance(transform.position, targetPosition);

            // Keeps the state machine in step with the contact flag that PhysicsMover sets in
            // OnCollisionStay and clears in OnCollisionExit.
            if (stateMachine.HasState(airborne) && onGround)
            {
                stateMachine.Ignite(new TouchGround());
            }

            if (stateMachine.HasState(grounded) && !onGround)
            {
                stateMachine.Ignite(new LeaveGround());
            }
        }

        private void MoveReaction(MoveCommand action)
        {
            targetPosition = action.GetTargetPosition();
        }

        private void JumpReaction(JumpCommand action)
        {
            stateMachine.Ignite(new Jump());
        }

        private void SetStats(ExposeAttributes action)
        {
            // Replaces the placeholder stats with the actor's own; the casts assume the attributes
            // hold Stat objects for these types.
            walkSpeed = (Stat)action.GetAttributes().GetStat(StatType.WalkSpeed);
            jumpHeight = (Stat)action.GetAttributes().GetStat(StatType.JumpHeight);
            maxJumpCount = (Stat)action.GetAttributes().GetStat(StatType.MaxJumpCount);
        }

        private void EnterGrounded()
        {
            Log("Grounded");

            jumpCount = 0;
            airborneFromJumping = false;
        }

        private void EnterJumping()
        {
            Log("Jumping");

            // Pushes along the actor's up direction; with jumpHeight 1 the force is 250.
            LeapToward(transform.position + transform.up, (float)jumpHeight * 250f);

            jumpCount +=  1;
            onGround = false;
            airborneFromJumping = true;
        }

        private void UpdateMain()
        {
            // Example: 3 units from the target and not moving fires Move, taking Standing to
            // Walking; within 0.5 while moving fires Stop, returning to Standing.
            if (Vector3.Distance(transform.position, targetPosition) > 0.5f && !moving)
            {
                stateMachine.Ignite(new Move());
            }
            else if (Vector3.Distance(transform.position, targetPosition) <= 0.5f && moving)
            {
                stateMachine.Ignite(new Stop());
            }
        }

        private void UpdateWalking()
        {
            Log("Moving");

            moving = true;

            Log("WalkSpeed: " + walkSpeed.GetValue());

            // Target speed is walkSpeed times 20 with force 3; the (1, 0, 1) mask is passed with
            // the transform so only the actor's local X and Z are driven.
            MoveToward(targetPosition, (float)walkSpeed * 20f, 3f, new Vector3(1, 0, 1));

            TurnToward(targetPosition, 6f, new Vector3(1, 0, 1));
        }

        private void UpdateStanding()
        {
            moving = false;

            // Brakes only above 0.1 units/s relative to the ground, and toward the ground's
            // velocity, so an actor on a moving platform keeps pace with it.
            if (GetGroundRelativeVelocity().magnitude > 0.1f)
            {
                ChangeVelocity(Vector3.zero, 10f, new Vector3(1, 0, 1));
            }
        }

        private void UpdateJumping()
        {
            // Once the timer completes it is reset for the next jump, and EndJump moves to
            // Airborne, whose initial state is Falling.
            jumpFinishTimer.Advance();

            if (jumpFinishTimer.IsComplete())
            {
                jumpFinishTimer.Reset();

                stateMachine.Ignite(new EndJump());
            }
        }

        private void UpdateAirborne()
        {
            Log("Airborne");

            moving = true;

            Draw.Line(transform.position, targetPosition, Color.blue);
            RaycastHit hit;
            // Air steering happens only when nothing lies within 1 unit toward the target, and its
            // force of 0.5 gives weak control.
            if (!Physics.Raycast(transform.position, targetPosition - transform.position, out hit, 1f))
            {
                MoveToward(targetPosition, 25f, 0.5f, new Vector3(1, 0, 1));
            }

            TurnToward(targetPosition, 10f, new Vector3(1, 0, 1));
        }

        private void ExitWalking()
        {
            Log("Stopped");

            moving = false;
        }

        /// <summary>
        /// Hides PhysicsMover.Log, so Log calls made inside Legs produce no output.
        /// </summary>
        protected void Log(string message)
        {
        }
    }
}
