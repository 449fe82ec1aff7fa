/*
 * GameObject and Transform helpers for the action system. They fan an expose request or an action
 * out to every CoreBehaviour on an object, and run a depth-first search for a named transform.
 */
using UnityEngine;
using Framework.Entities;
using Framework.InteractionSystem;

namespace Framework.Extensions
{
    /*
     * Classes
     */
    public static class GameObjectExtender
    {
        /// <summary>
        /// Exposes all componenets to request.
        /// </summary>
        public static void RequestExpose(this GameObject gameObject, Interactable requester)
        {
            CoreBehaviour[] coreBehaviours = gameObject.GetComponents<CoreBehaviour>();

            foreach (CoreBehaviour coreBehaviour in coreBehaviours)
            {
                coreBehaviour.RequestExpose(requester);
            }
        }

        /// <summary>
        /// Every CoreBehaviour gets the action, even after another has handled it; the result is
        /// true when at least one did.
        /// </summary>
        public static bool Interact(this GameObject gameObject, Actionlike action)
        {
            // Notify each core behaviour of an action to be taken.
            int interactions = 0;

            try
            {
                CoreBehaviour[] coreBehaviours = gameObject.GetComponents<CoreBehaviour>();

                foreach (CoreBehaviour coreBehaviour in coreBehaviours)
                {
                    if (coreBehaviour.Receive(action))
                    {
                        interactions++;
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                // A NullReferenceException, including one thrown inside a handler, is logged here
                // instead of propagating. The count reached before it decides the result.
                Debug.LogError("gameObject: " + (gameObject != null));

                if (gameObject != null)
                {
                    Debug.LogError("coreBehaviour: " + (gameObject.GetComponents<CoreBehaviour>() != null));
                }
            }

            return interactions > 0;
        }

        /// <summary>
        /// Recursively finds child in transform tree.
        /// </summary>
        public static Transform RecursivelyFindChild(this Transform transform, string targetName)
        {
            // Pre-order search: the starting transform itself can match, and the first match in
            // child order wins. For a root named "Hand" with a child "Hand", the root is returned.
            // Returns null when nothing matches.
            if (transform.name == targetName)
            {
                return transform;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform targetTransform = RecursivelyFindChild(transform.GetChild(i), targetName);
                if (targetTransform != null)
                {
                    return targetTransform;
                }
            }
            return null;
        }
    }
}
