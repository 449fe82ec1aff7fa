/*
 * Base component of the action system. Each subclass registers typed handlers during InnerAwake.
 * In Start, every component asks its sibling CoreBehaviours to expose their handled action types
 * to it, which builds a map from action type to receiving components. Actions then travel by
 * SelfInteract to every CoreBehaviour on the same GameObject, by ExposedInteract to exposed
 * components on other GameObjects, by DirectInteract to a given object, or by Announce to the
 * ActionMediator obtained from ServiceLocator. Awake, Start and Update call the overridable
 * InnerAwake, InnerStart and InnerUpdate hooks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Framework.Utility;
using Framework.InteractionSystem;
using Framework.Extensions;

namespace Framework.Entities
{
    /*
     * Namespaces
     */
    using DataStructures;
    using StatSystem;
    using Sharing;
    using PlasmaStateSystem;

    /*
     * Classes
     */
    /// <summary>
    /// Component operation to expose to other components.
    /// </summary>
    [AddComponentMenu("Scripts/Framework/Entity Component")]
    public class CoreBehaviour : MonoBehaviour, Interactable, Statable
    {
        /// <summary>
        /// It is stepped each Update when non-null. GetState, HasState and TransformState assume it
        /// has been set.
        /// </summary>
        protected StateMachinelike stateMachine;

        /*
         * Interaction System Members
         */
        protected ListMap<Type, Interactable> exposedComponents;
        /// <summary>
        /// Keyed by exact action type. Receive looks actions up by their runtime type, so a handler
        /// for a base action type does not receive its subclasses.
        /// </summary>
        protected Dictionary<Type, ActionHandler> actionMap;

        /*
         * StatSystem Members
         */
        protected bool awake = false;
        Attributes attributes;

        /// <summary>
        /// The collections are created in the constructor so they exist before Awake runs any
        /// InnerAwake registration.
        /// </summary>
        public CoreBehaviour()
        {
            exposedComponents = new ListMap<Type, Interactable>();
            actionMap = new Dictionary<Type, ActionHandler>();
        }

        /*
         * Entity Component Implementation
         */
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool HasExposedComponent(Interactable component)
        {
            return exposedComponents.Contains(component);
        }

        public bool HasExposedAction<ActionType>()
        {
            return exposedComponents.ContainsKey(typeof(ActionType));
        }

        public object GetSelf()
        {
            return gameObject;
        }

        /*
         * Interactable Implementation
         */
        public bool Announce(Actionlike action)
        {
            Log(this + " announcing action: " + action.ToString());

            return ServiceLocator<ActionMediator, NullActionMediator>.Get().Broadcast(action);
        }

        public bool ExposedInteract(Actionlike action)
        {
            return ExposedInteract(action, false);
        }

        /// <summary>
        /// Delivers only to components exposed for the action's exact runtime type, skipping any
        /// whose GameObject is this one. The result is true if at least one receiver handled the
        /// action or, with announce, the broadcast succeeded.
        /// </summary>
        public bool ExposedInteract(Actionlike action, bool announce)
        {
            Log(this + " exposed interacting action: " + action.ToString());

            int interactions = 0;

            // Send action to all appropriate exposed componenets.
            if (exposedComponents.ContainsKey(action.GetType()))
            {
                for (int i = 0; i < exposedComponents[action.GetType()].Count; i++)
                {
                    // The cast assumes each exposed component's GetSelf returns a GameObject, as
                    // CoreBehaviour's does. Sibling entries added by ExposeSelf are filtered out
                    // here.
                    if ((GameObject)exposedComponents[action.GetType()][i].GetSelf() != gameObject
                        && exposedComponents[action.GetType()][i].Receive(action))
                    {
                        Log(this + " acted " + action.GetType().Name + " upon " + exposedComponents[action.GetType()][i]);

                        interactions++;
                    }
                }
            }

            if (announce && Announce(action))
            {
                interactions++;
            }

            return interactions > 0;
        }

        public bool SelfInteract(Actionlike action)
        {
            return SelfInteract(action, false);
        }

        /// <summary>
        /// Goes through the GameObject extension Interact, so every CoreBehaviour on this object,
        /// this one included, gets a chance to handle the action.
        /// </summary>
        public bool SelfInteract(Actionlike action, bool announce)
        {
            Log(this + " self interacting action: " + action.ToString());

            int interactions = 0;
            // Send action to this gameObject.
            if (gameObject.Interact(action))
            {
                interactions++;
            }

            if (announce && Announce(action))
            {
                interactions++;
            }

            return interactions > 0;
        }

        public bool DirectInteract(GameObject gameObject, Actionlike action)
        {
            return DirectInteract(gameObject, action, false);
        }

        /// <summary>
        /// The gameObject parameter shadows the component's own gameObject, so the action reaches
        /// the given object. Unlike the other send methods, this one logs nothing.
        /// </summary>
        public bool DirectInteract(GameObject gameObject, Actionlike action, bool announce)
        {
            int interactions = 0;
            // Send action to given gameObject.
            if (gameObject.Interact(action))
            {
                interactions++;
            }

            if (announce && Announce(action))
            {
                interactions++;
            }

            return interactions > 0;
        }

        public bool Interact(Actionlike action)
        {
            return Interact(action, false);
        }

        /// <summary>
        /// Falls back to exposed components only when no handler on this GameObject took the
        /// action.
        /// </summary>
        public bool Interact(Actionlike action, bool announce)
        {
            if (SelfInteract(action, announce))
            {
                return true;
            }
            else
            {
                // SelfInteract has already made the announce, if any.
                return ExposedInteract(action, false);
            }
        }

        /// <summary>
        /// Only subclasses of CoreAction are dispatched. A plain CoreAction, or any other
        /// Actionlike, returns false even if its type is a key.
        /// </summary>
        public bool Receive(Actionlike action)
        {
            if (action.GetType().IsSubclassOf(typeof(CoreAction)) && actionMap.ContainsKey(action.GetType()))
            {
                actionMap[action.GetType()]((CoreAction)action);

                return true;
            }

            return false;
        }
            

        public void Expose(Type actionType, Interactable component)
        {
            Log(ToString() + ", has exposed component: " + component.ToString() + " for action: " + actionType.Name);
            exposedComponents.Add(actionType, component);
        }

        /// <summary>
        /// Tells the requester, once per handled action type, to list this component as a receiver
        /// of that type.
        /// </summary>
        public void RequestExpose(Interactable requester)
        {
            foreach (KeyValuePair<Type, ActionHandler> kvp in actionMap)
            {
                requester.Expose(kvp.Key, this);
            }
        }

        public void ClearExposed(Interactable interactable)
        {
            exposedComponents.Remove(interactable);
        }

        /*
         * PlasmaState Implementation
         */
        public void SetInitialState(params Statelike[] state)
        {
        }

        public Statelike[] GetState()
        {
            return stateMachine.GetState();
        }

        public bool HasState(Statelike state)
        {
            return stateMachine.HasState(state);
        }

        public override string ToString()
        {
            return GetType().Name;
        }

        #region Confidential Methods
        /// <summary>
        /// awake is set only after InnerAwake returns, so handler registration inside InnerAwake
        /// does not trigger the error in AddActionHandler.
        /// </summary>
        protected void Awake()
        {
            InnerAwake();

            awake = true;
        }

        protected void Start()
        {
            // Exposure runs in Start, after every component's Awake, so all siblings have finished
            // registering their handlers.
            ExposeSelf();

            InnerStart();
        }

        protected void Update()
        {
            if (stateMachine != null)
            {
                stateMachine.Update();
            }

            InnerUpdate();
        }

        protected virtual void InnerAwake()
        {

        }

        protected virtual void InnerStart()
        {

        }

        protected virtual void InnerUpdate()
        {

        }

        protected void TransformState(CoreAction action)
        {
            stateMachine.Ignite(action);
        }

        protected void ExposeSelf()
        {
            CoreBehaviour[] components = GetComponents<CoreBehaviour>();

            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != this)
                {
                    components[i].RequestExpose(this);
                }
            }
        }

        /// <summary>
        /// Registration after Awake still goes through but is logged as an error. Registering the
        /// same action type twice throws ArgumentException from Dictionary.Add.
        /// </summary>
        protected void AddActionHandler<ActionType>(Action<ActionType> actionHandler) where ActionType : CoreAction
        {
            if (awake)
            {
                Debug.LogError("AddActionHandler should not be in any method other than InnerAwake! This may result in failed interactions.");
            }
            // Wraps the typed handler in an ActionHandler. The cast back to ActionType holds
            // because entries are looked up by that exact type.
            actionMap.Add(typeof(ActionType), (action) => { actionHandler((ActionType)action); });
            Log(this + " has action handler for action: " + typeof(ActionType).Name);
        }

        /// <summary>
        /// Subscribes the given subscriber, which need not be this component, to ActionType at the
        /// mediator, then adds the local handler.
        /// </summary>
        protected void AddGlobalActionHandler<ActionType>(Interactable subscriber, Action<ActionType> actionHandler) where ActionType : CoreAction
        {
            ServiceLocator<ActionMediator, NullActionMediator>.Get().Subscribe<ActionType>(subscriber);

            AddActionHandler<ActionType>(actionHandler);
        }

        /// <summary>
        /// The body is empty, so the Log calls throughout this class produce no output.
        /// </summary>
        protected void Log(string message)
        {
        }
        #endregion
    }
}
