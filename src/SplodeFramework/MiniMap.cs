namespace SplodeFramework
{
    /// <summary>
    /// The level overview that DinoSplode keeps a field for; nothing draws it yet.
    /// </summary>
    public class MiniMap
    {
    }
}
