namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// The deferred task that TaskComplete reports on; the game runs no tasks of its own.
    /// </summary>
    public class Task
    {
    }

    /// <summary>
    /// The thread pool that DinoSplode holds a field for; the game never starts it.
    /// </summary>
    public class ThreadPoolComponent
    {
    }
}

namespace KiloWatt.Runtime.Time
{
}
