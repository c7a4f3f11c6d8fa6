// locations of items in the terran designer
public enum HeadingToLocation
{
    /// <summary>
    /// Left, Middle and Right are 0 to 2, and the trailing comma adds no member.
    /// </summary>
    Left,
    Middle,
    Right,
    
}
// Location to be stores in the level

public enum Location
{
    First,
    Second,
    Third,
    Fourth,
    /// <summary>
    /// None is last, so the four positions keep the values 0 to 3.
    /// </summary>
    None
}
// stages of stuff in the project
public enum Stage
{
    One,
    Two,
    Three,
    Four
}

namespace SplodeFramework
{
    public enum Element
    {
        /// <summary>
        /// This order differs from Weakness and Strength, so casting between them by number gives
        /// the wrong element.
        /// </summary>
        Ice,
        Acid,
        Fire,
        Lightning
    }
}
