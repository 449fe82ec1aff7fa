/*
 * Contract for messages that report which Interactable sent them.
 */
namespace Framework.InteractionSystem
{
    public interface Receivable
    {
        Interactable GetSender();
    }
}
