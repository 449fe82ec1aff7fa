using System.Collections.Generic;

namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// Runs a tree of states from the states it was started in; several leaves may be current at
    /// once.
    /// </summary>
    public class StateMachine : StateMachinelike
    {
        private Statelike[] initialStates = new Statelike[0];

        /// <summary>
        /// Enters the given states, then their initial substates down to leaves; enter actions run
        /// outermost first.
        /// </summary>
        public void SetInitialState(params Statelike[] state)
        {
            initialStates = state;

            foreach (Statelike initialState in initialStates)
            {
                initialState.InvokeEnter();
            }
        }

        /// <summary>
        /// The current leaf states.
        /// </summary>
        public Statelike[] GetState()
        {
            List<Statelike> leafStates = new List<Statelike>();
            foreach (Statelike initialState in initialStates)
            {
                leafStates.AddRange(initialState.GetLeafStates());
            }

            return leafStates.ToArray();
        }

        /// <summary>
        /// True when the state or one of its substates is current.
        /// </summary>
        public bool HasState(Statelike state)
        {
            foreach (Statelike leafState in GetState())
            {
                if (leafState == state || leafState.IsSubstate(state))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every leaf that is current when the spark arrives fires it, unless an earlier leaf's
        /// transition has left it or entered it; so one spark moves a state once.
        /// </summary>
        public void Ignite(Sparklike spark)
        {
            List<Statelike> reached = new List<Statelike>();
            foreach (Statelike leafState in GetState())
            {
                if (!reached.Contains(leafState))
                {
                    reached.AddRange(leafState.Transition(spark));
                }
            }
        }

        /// <summary>
        /// Runs the update actions of the current states, each superstate before its substates.
        /// </summary>
        public void Update()
        {
            foreach (Statelike initialState in initialStates)
            {
                initialState.InvokeUpdate();
            }
        }
    }
}
