/*
 * Generic publish-subscribe contract. Subscribers register per concrete message subtype, Broadcast
 * sends a message and returns a bool, and subscriptions can be removed or queried.
 */
namespace Framework.Sharing
{
    public interface Mediatorlike<MessageType, SubscriberType>
    {
        bool Broadcast(MessageType message);
        void Subscribe<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType;
        void Unsubscribe<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType;
        bool HasSubscriber<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType;
    }
}
