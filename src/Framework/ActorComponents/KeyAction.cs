/*
 * Input message that records the key state that triggered it; ToString uses the runtime type, e.g.
 * "JumpInput [KeyState: Pressed]".
 */
using Framework.Entities;

namespace Framework.ActorComponents
{
    public class KeyAction : CoreAction
    {
        private KeyState keyState;

        public KeyAction(CoreBehaviour sender, KeyState keyState) : base(sender)
        {
            this.keyState = keyState;
        }

        public KeyState GetKeyState()
        {
            return keyState;
        }

        public override string ToString()
        {
            return GetType().Name + " [KeyState: " + keyState.ToString() + "]";
        }
    }
}
