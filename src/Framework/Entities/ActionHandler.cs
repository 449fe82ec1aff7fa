/*
 * Delegate type for callbacks that receive a CoreAction.
 */
namespace Framework.Entities
{
    public delegate void ActionHandler(CoreAction action);
}
