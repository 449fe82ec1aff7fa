/*
 * Registry contract that stores instances and returns one by its subtype.
 */
namespace Framework.Sharing
{
    public interface TypeRegisterlike<RegistreeType>
    {
        void Register(RegistreeType registree);
        RegistreeTypeType Get<RegistreeTypeType>() where RegistreeTypeType : RegistreeType;
    }
}
