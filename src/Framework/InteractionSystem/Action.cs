namespace Framework.InteractionSystem
{
    /// <summary>
    /// An action with the interactable that sent it. The sender may be null.
    /// </summary>
    public class Action : Actionlike
    {
        private Interactable sender;

        protected Action(Interactable sender)
        {
            this.sender = sender;
        }

        public Interactable GetSender()
        {
            return sender;
        }
    }
}
