namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// A target state and, when conditional, the condition that must pass.
    /// </summary>
    public class Transition : Transitionlike
    {
        private Statelike state;
        private TransitionCondition condition;

        public Transition(Statelike state, TransitionCondition condition)
        {
            this.state = state;
            this.condition = condition;
        }

        public Statelike GetState()
        {
            return state;
        }

        public TransitionCondition GetCondition()
        {
            return condition;
        }

        public bool IsConditional()
        {
            return condition != null;
        }

        /// <summary>
        /// The condition is asked again on every call.
        /// </summary>
        public bool Passes()
        {
            return !IsConditional() || condition();
        }
    }
}
