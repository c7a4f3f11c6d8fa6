#region Using Statements
#endregion

namespace SplodeFramework
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (DinoSplode game = new DinoSplode())
            {
                game.Run();
            }
        }
    }
#endif
}
