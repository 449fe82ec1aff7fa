/*
 * Action carrying its sender; GetAttributes casts that sender to Attributes, so it must be built
 * with an Attributes component.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ExposeAttributes : Entities.CoreAction
    {
        public ExposeAttributes(Entities.CoreBehaviour sender) : base(sender)
        {
        }

        public Attributes GetAttributes()
        {
            return (Attributes)GetSender();
        }
    }
}
