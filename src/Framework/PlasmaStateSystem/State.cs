using System;
using System.Collections.Generic;

namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// A named state inside its entry node (its superstate). It knows which of its substates are
    /// current, so entering, leaving and updating reach the states beneath it.
    /// </summary>
    public class State : Statelike
    {
        private string name;
        private State superstate;
        private EnterAction enterAction;
        private UpdateAction updateAction;
        private ExitAction exitAction;

        private Statelike[] initialStates = new Statelike[0];
        /// <summary>
        /// One transition per exact spark type; a later SetTransition for the same type replaces
        /// it.
        /// </summary>
        private Dictionary<Type, Transitionlike> transitions = new Dictionary<Type, Transitionlike>();

        private bool current;
        private List<State> currentSubstates = new List<State>();

        public State(string name, State entryNode = null, EnterAction enterAction = null,
            UpdateAction updateAction = null, ExitAction exitAction = null)
        {
            this.name = name;
            this.superstate = entryNode;
            this.enterAction = enterAction;
            this.updateAction = updateAction;
            this.exitAction = exitAction;
        }

        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// True when superstate holds this state at any depth; a state is not its own substate.
        /// </summary>
        public bool IsSubstate(Statelike superstate)
        {
            for (State state = this.superstate; state != null; state = state.superstate)
            {
                if (state == superstate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The nearest state from this one upward with a transition for the spark's exact type
        /// whose condition passes, or null.
        /// </summary>
        public Statelike GetHandler(Sparklike spark)
        {
            for (State state = this; state != null; state = state.superstate)
            {
                if (state.transitions.ContainsKey(spark.GetType()) && state.transitions[spark.GetType()].Passes())
                {
                    return state;
                }
            }

            return null;
        }

        /// <summary>
        /// The current leaves beneath this state, or the state itself when none of its substates
        /// is current.
        /// </summary>
        public Statelike[] GetLeafStates()
        {
            if (currentSubstates.Count == 0)
            {
                return new Statelike[] { this };
            }

            List<Statelike> leafStates = new List<Statelike>();
            foreach (State substate in currentSubstates)
            {
                leafStates.AddRange(substate.GetLeafStates());
            }

            return leafStates.ToArray();
        }

        /// <summary>
        /// Several initial states are entered side by side.
        /// </summary>
        public void SetInitialStates(params Statelike[] initialStates)
        {
            this.initialStates = initialStates;
        }

        public void SetTransition<SparkType>(Statelike targetState) where SparkType : Sparklike
        {
            SetTransition<SparkType>(targetState, null);
        }

        public void SetTransition<SparkType>(Statelike targetState, TransitionCondition condition) where SparkType : Sparklike
        {
            transitions[typeof(SparkType)] = new Transition(targetState, condition);
        }

        /// <summary>
        /// Fires the spark from this current state. The handler's transition leaves every state
        /// from here up to, not including, the lowest state that strictly holds both the handler
        /// and the target, then enters the target. So a transition to the handler itself or to
        /// one of its superstates leaves and re-enters it. Gives the leaves it led to; a spark
        /// that nothing handles changes nothing, and a state that is no longer current gives none.
        /// </summary>
        public Statelike[] Transition(Sparklike spark)
        {
            if (!current)
            {
                return new Statelike[0];
            }

            State handler = (State)GetHandler(spark);
            if (handler == null)
            {
                return GetLeafStates();
            }

            Statelike target = handler.transitions[spark.GetType()].GetState();

            State left = handler;
            while (left.superstate != null && !target.IsSubstate(left.superstate))
            {
                left = left.superstate;
            }

            left.InvokeExit();
            target.InvokeEnter();

            return target.GetLeafStates();
        }

        /// <summary>
        /// Enters the superstates that are not current, outermost first, then this state, then
        /// its initial substates down to leaves.
        /// </summary>
        public void InvokeEnter()
        {
            Activate();

            foreach (Statelike initialState in initialStates)
            {
                initialState.InvokeEnter();
            }
        }

        /// <summary>
        /// Leaves the current substates first, innermost first, then this state.
        /// </summary>
        public void InvokeExit()
        {
            for (int i = currentSubstates.Count - 1; i >= 0; i--)
            {
                currentSubstates[i].InvokeExit();
            }

            if (exitAction != null)
            {
                exitAction();
            }

            current = false;
            if (superstate != null)
            {
                superstate.currentSubstates.Remove(this);
            }
        }

        /// <summary>
        /// Runs this state's update, then those of its current substates, outermost first.
        /// </summary>
        public void InvokeUpdate()
        {
            if (updateAction != null)
            {
                updateAction();
            }

            foreach (State substate in currentSubstates.ToArray())
            {
                // A substate left by an update above it in this pass is skipped.
                if (substate.current)
                {
                    substate.InvokeUpdate();
                }
            }
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Does nothing for a state that is already current.
        /// </summary>
        private void Activate()
        {
            if (current)
            {
                return;
            }

            if (superstate != null)
            {
                superstate.Activate();
                superstate.currentSubstates.Add(this);
            }

            current = true;

            if (enterAction != null)
            {
                enterAction();
            }
        }
    }
}
