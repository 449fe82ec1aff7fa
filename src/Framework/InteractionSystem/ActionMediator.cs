using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Sharing;

namespace Framework.InteractionSystem
{
    /// <summary>
    /// Delivers announced actions to the interactables subscribed to their exact runtime type; a
    /// subscription to a base type does not receive subclasses.
    /// </summary>
    public class ActionMediator : Mediatorlike<Actionlike, Interactable>
    {
        private Dictionary<Type, List<Interactable>> subscribers;

        public ActionMediator()
        {
            subscribers = new Dictionary<Type, List<Interactable>>();
        }

        /// <summary>
        /// Goes through a copy of the subscribers, so handlers may subscribe or unsubscribe while
        /// it runs: one that leaves still hears it, and one that joins, such as an object made by
        /// a handler, hears it after those before it. Returns true if any subscriber handled the
        /// action.
        /// </summary>
        public bool Broadcast(Actionlike message)
        {
            if (!subscribers.ContainsKey(message.GetType()))
            {
                return false;
            }

            int interactions = 0;
            List<Interactable> reached = new List<Interactable>();

            for (Interactable[] round = subscribers[message.GetType()].ToArray(); round.Length > 0;
                round = subscribers[message.GetType()].Except(reached).ToArray())
            {
                foreach (Interactable subscriber in round)
                {
                    reached.Add(subscriber);
                    if (subscriber.Receive(message))
                    {
                        interactions++;
                    }
                }
            }

            return interactions > 0;
        }

        /// <summary>
        /// A second subscription of the same subscriber to the same type changes nothing.
        /// </summary>
        public void Subscribe<ConcreteMessageType>(Interactable subscriber) where ConcreteMessageType : Actionlike
        {
            if (!subscribers.ContainsKey(typeof(ConcreteMessageType)))
            {
                subscribers.Add(typeof(ConcreteMessageType), new List<Interactable>());
            }

            if (!subscribers[typeof(ConcreteMessageType)].Contains(subscriber))
            {
                subscribers[typeof(ConcreteMessageType)].Add(subscriber);
            }
        }

        public void Unsubscribe<ConcreteMessageType>(Interactable subscriber) where ConcreteMessageType : Actionlike
        {
            if (subscribers.ContainsKey(typeof(ConcreteMessageType)))
            {
                subscribers[typeof(ConcreteMessageType)].Remove(subscriber);
            }
        }

        public bool HasSubscriber<ConcreteMessageType>(Interactable subscriber) where ConcreteMessageType : Actionlike
        {
            return subscribers.ContainsKey(typeof(ConcreteMessageType))
                && subscribers[typeof(ConcreteMessageType)].Contains(subscriber);
        }
    }
}
