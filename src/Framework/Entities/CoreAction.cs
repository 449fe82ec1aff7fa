/*
 * Base type for framework actions: it passes the sender, or null, to the Action base, and reports
 * its runtime type name for logs.
 */
using UnityEngine;
using Framework.Utility;
using Framework.InteractionSystem;

namespace Framework.Entities
{
    /*
     * Namespaces
     */
    using PlasmaStateSystem;

    /*
     * Classes
     */
    public class CoreAction : Action, Sparklike
    {
        protected CoreAction() : base(null)
        {
        }

        protected CoreAction(CoreBehaviour sender) : base(sender)
        {
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
