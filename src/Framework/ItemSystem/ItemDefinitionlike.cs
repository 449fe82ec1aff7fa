/*
 * Item definition contract: name, type, description, and creating an instance owned by a
 * GameObject.
 */
namespace Framework.ItemSystem
{
    public interface ItemDefinitionlike
    {
        string GetName();
        ItemType.Id GetItemType();
        string GetDescription();
        Itemlike CreateItemInstance(UnityEngine.GameObject owner);
    }
}
