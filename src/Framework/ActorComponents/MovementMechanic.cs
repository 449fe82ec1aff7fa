/*
 * Turns input actions into movement commands. PlayerTestMoveLogic keeps the latest AxisMoveInput
 * vector and a forward reference transform, both received through actions. Every frame it converts
 * the vector into a world target position and sends it to its own GameObject as a MoveCommand.
 * JumpInput is relayed the same way as a JumpCommand. The timeWarp value is saved and loaded under
 * the key "TimeWarp".
 */
using UnityEngine;
using Framework.Entities;

namespace Framework.ActorComponents
{
    /*
     * Classes
     */
    public class MoveCommand : CoreAction
    {
        private Vector3 targetPosition;

        public MoveCommand(CoreBehaviour sender, Vector3 targetPosition) : base(sender)
        {
            this.targetPosition = targetPosition;
        }

        public Vector3 GetTargetPosition()
        {
            return targetPosition;
        }
    }

    public class JumpCommand : CoreAction
    {
        public JumpCommand(CoreBehaviour sender) : base(sender) { }
    }

    /// <summary>
    /// Interface between player input and actual player movement.
    /// </summary>
    [AddComponentMenu("Scripts/Framework/Experiments/Actor Components/Player Test Move Logic")]
    public class PlayerTestMoveLogic : CoreBehaviour
    {
        /// <summary>
        /// Components map as x forward, y up and z left of forwardReference; for example, (1, 0, 1)
        /// targets one unit ahead and one unit to the left.
        /// </summary>
        public Vector3 inputVector;

        private Transform forwardReference;

        public float timeWarp = 1f;

        /*
         * Core Behaviour Implementation
         */
        protected override void InnerAwake()
        {
            AddActionHandler<AxisMoveInput>(Move);
            AddActionHandler<JumpInput>(Jump);
            AddActionHandler<ExposeForwardReference>(SetFowardReference);
        }

        protected override void InnerUpdate()
        {
            // Time.timeScale is global, so timeWarp slows or speeds up the whole game, not only
            // this actor.
            if (Time.timeScale != timeWarp)
            {             
                Time.timeScale = timeWarp;
            }

            // forwardReference must have arrived through ExposeForwardReference before the first
            // frame, otherwise this dereference throws.
            SelfInteract(new MoveCommand(this, transform.position + forwardReference.forward * inputVector.x + forwardReference.up * inputVector.y - forwardReference.right * inputVector.z));
        }

        /*
         * Intermediary Methods
         */
        void Move(AxisMoveInput action)
        {
            inputVector = action.GetInputVector();
        }

        void Jump(JumpInput action)
        {
            SelfInteract(new JumpCommand(this));
        }

        void SetFowardReference(ExposeForwardReference action)
        {
            forwardReference = action.GetReference();
        }

        public Framework.GuardianSaveSystem.ObjectDataMap Save(Framework.GuardianSaveSystem.ObjectDataMap data)
        {
            data.Add("TimeWarp", timeWarp);

            return data;
        }

        public void Load(Framework.GuardianSaveSystem.ObjectDataMap data)
        {
            timeWarp = data.Get<float>("TimeWarp");
        }
    }
}
