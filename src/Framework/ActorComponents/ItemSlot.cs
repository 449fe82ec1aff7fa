/*
 * Spark types drive the item slot's state machine, and ItemSlot reacts to equip and unequip inputs
 * by firing them. An equip request stores the item to spawn, then fires Unequip followed by Equip,
 * so a held item is destroyed through Empty's enter action before Holding spawns the new one.
 * Entering Holding loads a prefab named after the item, pins it to the bone, hands it its item
 * properties and announces it with ItemEquippedToSlot.
 */
using Framework.Entities;
using Framework.PlasmaStateSystem;
using UnityEngine;

namespace Framework.ActorComponents
{
    public class Equip : Spark
    {
    }

    public class Unequip : Spark
    {
    }

    public class ForceEmpty : Spark
    {
    }

    public class ReleaseForceEmpty : Spark
    {
    }

    public class Use : Spark
    {
    }

    public class EndUse : Spark
    {
    }

    /// <summary>
    /// Holds at most one spawned item on a bone. The state machine decides when the item object is
    /// created (entering Holding) and destroyed (entering Empty or Forced Empty).
    /// </summary>
    [AddComponentMenu("Scripts/Framework/Actor Components/Item Slot")]
    public class ItemSlot : CoreBehaviour
    {
        public Transform bone;
        public GameObject itemGameObject;

        /// <summary>
        /// Set by EquipItem, then used and cleared by EnterHolding; it only has to live between
        /// those two calls.
        /// </summary>
        private Framework.ItemSystem.Itemlike itemToEquip;

        private State main;
            private State empty;
            private State forcedEmpty;
            private State holding;
                private State idle;
                private State usingItem;

        protected override void InnerAwake()
        {
            // Without a bone, items attach to the slot's own transform.
            if (bone == null) bone = transform;

            AddActionHandler<EquipItemInput>(EquipItem);
            AddActionHandler<UnequipItemInput>(UnequipItem);

            main = new State("Main");
                empty = new State("Empty",
                    entryNode: main,
                    enterAction: EnterEmpty);
                forcedEmpty = new State("Forced Empty",
                    entryNode: main,
                    enterAction: EnterEmpty);
                holding = new State("Holding",
                    entryNode: main,
                    enterAction: EnterHolding,
                    updateAction: UpdateHolding);
                    idle = new State("Idle",
                        entryNode: holding);
                    usingItem = new State("Using Item",
                        entryNode: holding);

            holding.SetInitialStates(idle);
            main.SetInitialStates(empty);

            empty.SetTransition<Equip>(holding);
            holding.SetTransition<Unequip>(empty);
            // Declared on the parent state, so ForceEmpty applies whichever child is active;
            // leaving Forced Empty needs ReleaseForceEmpty and lands in Empty, not back in
            // Holding.
            main.SetTransition<ForceEmpty>(forcedEmpty);
            forcedEmpty.SetTransition<ReleaseForceEmpty>(empty);
            idle.SetTransition<Use>(usingItem);
            usingItem.SetTransition<EndUse>(idle);

            stateMachine = new StateMachine();
            stateMachine.SetInitialState(main);
        }

        private void EquipItem(EquipItemInput action)
        {
            itemToEquip = action.GetItem();

            // From Holding this goes to Empty and destroys the old item, which leaves Empty active
            // for the Equip that follows.
            stateMachine.Ignite(new Unequip());
            stateMachine.Ignite(new Equip());
        }

        private void UnequipItem(UnequipItemInput action)
        {
            stateMachine.Ignite(new Unequip());
        }

        private void EnterHolding()
        {
            // The prefab is loaded from Resources by the item's name, then parented and snapped to
            // the bone's position and rotation.
            itemGameObject = (GameObject)Instantiate(Resources.Load(itemToEquip.GetName()), transform.position, new Quaternion());
            itemGameObject.transform.parent = bone;
            itemGameObject.transform.position = bone.position;
            itemGameObject.transform.rotation = bone.rotation;

            DirectInteract(itemGameObject, new ItemSystem.SetupItemProperties(this, itemToEquip, this));
            itemToEquip = null;

            SelfInteract(new ItemEquippedToSlot(this, itemGameObject));
        }

        private void EnterEmpty()
        {
            Destroy(itemGameObject);
        }

        private void UpdateHolding()
        {

        }
    }
}
