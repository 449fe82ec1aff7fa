namespace Framework.Entities
{
    /// <summary>
    /// A null component prototype; NullComponents hands out its clones.
    /// </summary>
    public interface NullComponentlike
    {
        NullComponentlike Clone();
    }
}
