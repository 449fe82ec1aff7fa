/*
 * Contract for objects in the interaction system. They expose their GameObject and themselves and
 * can announce actions. They send actions through exposed, self, direct-to-GameObject or general
 * routes, each with an optional announce flag and a bool result. Receive takes incoming actions,
 * and the expose methods register or clear other interactables by action type.
 */
using System;
using UnityEngine;

namespace Framework.InteractionSystem
{
    public interface Interactable
    {
        GameObject GetGameObject();
        object GetSelf();

        bool Announce(Actionlike action);

        bool ExposedInteract(Actionlike action);
        bool ExposedInteract(Actionlike action, bool announce);

        bool SelfInteract(Actionlike action);
        bool SelfInteract(Actionlike action, bool announce);

        bool DirectInteract(GameObject gameObject, Actionlike action);
        bool DirectInteract(GameObject gameObject, Actionlike action, bool announce);

        bool Interact(Actionlike action);
        bool Interact(Actionlike action, bool announce);

        bool Receive(Actionlike action);

        void RequestExpose(Interactable requester);
        void Expose(Type actType, Interactable interactable);
        void ClearExposed(Interactable interactable);
    }
}
