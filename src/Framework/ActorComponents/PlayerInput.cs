/*
 * Reads keyboard and axis input each frame and turns it into actions on the actor itself: an axis
 * move every frame, jump on press, equip of the inventory item named "Gun" on E and unequip on Q.
 * The inventory arrives through an ExposeInventory action, and the last input vector is the only
 * state saved and loaded.
 */
using Framework.DataStructures;
using Framework.Entities;
using Framework.GuardianSaveSystem;
using Framework.InteractionSystem;
using Framework.ItemSystem;
using UnityEngine;

namespace Framework.ActorComponents
{
    public class AxisMoveInput : CoreAction
    {
        private Vector3 inputVector;

        public AxisMoveInput(CoreBehaviour sender, Vector3 inputVector) : base (sender)
        {
            this.inputVector = inputVector;
        }

        public Vector3 GetInputVector()
        {
            return inputVector;
        }
    }

    public class JumpInput : KeyAction
    {
        public JumpInput(CoreBehaviour sender, KeyState keyState) : base(sender, keyState)
        {
        }
    }

    /// <summary>
    /// ItemSlot registers a handler for this action and spawns the carried item.
    /// </summary>
    public class EquipItemInput : ItemTransfer
    {
        public EquipItemInput(CoreBehaviour sender, Itemlike item) : base (sender, item)
        {

        }
    }

    public class UnequipItemInput : CoreAction
    {
        public UnequipItemInput(CoreBehaviour sender) : base(sender)
        {

        }
    }

    [AddComponentMenu("Scripts/Framework/Actor Components/Player Input")]
    public class PlayerInput : CoreBehaviour, Savable
    {
        Inventory inventory;

        Vector3 inputVector;

        protected override void InnerAwake()
        {
            AddActionHandler<ExposeInventory>(SetInventory);
        }

        protected override void InnerUpdate()
        {
            CheckMovementKeys();
        }

        void CheckMovementKeys()
        {
            inputVector = new Vector3(Input.GetAxis("Move X"), Input.GetAxis("Move Y"), Input.GetAxis("Move Z"));
            // Sent every frame, including a zero vector when no axis is held.
            SelfInteract(new AxisMoveInput(this, inputVector));

            if (Input.GetButtonDown("Jump"))
            {
                SelfInteract(new JumpInput(this, KeyState.Pressed));
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                // Needs inventory to have been set by SetInventory before E is pressed.
                SelfInteract(new EquipItemInput(this, inventory.GetItem("Gun")));
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                SelfInteract(new UnequipItemInput(this));
            }
        }

        private void SetInventory(ExposeInventory action)
        {
            inventory = action.GetInventory();
        }

        public ObjectDataMap Save(ObjectDataMap data)
        {
            // Stored under "InputVector"; Load reads the same key, so the two must stay in step.
            data.Add("InputVector", new Vector3Data(inputVector));

            return data;
        }

        public void Load(ObjectDataMap data)
        {
            inputVector = data.Get<Vector3Data>("InputVector").ToVector3();
        }
    }
}
