/*
 * Timed effect contract: applied to and removed from Attributes, updated, and queried for
 * remaining time.
 */
namespace Framework.StatSystem
{
    public interface StatEffectlike
    {
        float TimeRemaining();
        void Apply(StatSystem.Attributes attributes);
        void Remove(StatSystem.Attributes attributes);
        void Update();
    }
}
