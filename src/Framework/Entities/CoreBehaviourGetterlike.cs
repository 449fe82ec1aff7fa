/*
 * Contract for looking up an entity's component by CoreBehaviour subtype.
 */
namespace Framework.Entities
{
    public interface CoreBehaviourGetterlike
    {
        EntityComponentType GetEntityComponent<EntityComponentType>() where EntityComponentType : CoreBehaviour;
    }
}
