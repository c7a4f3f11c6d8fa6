namespace XnaConsole
{
    public interface IInterpreter
    {
        /// <summary>
        /// Execute returns an empty string on failure, so an empty result cannot be told apart from
        /// a failed command.
        /// </summary>
        string GetPrompt();
        /// <summary>
        /// Return the result as a string on success
        /// or make it return an empty string on failure.
        /// </summary>
        string Execute(string str);
        /// <summary>
        /// Sometimes you want to pass state around without making that state
        /// global.
        /// </summary>
        /// <param name="str">the thing we are passing</param>
        /// <param name="obj">our object</param>
        void AddGlobal(string str, object obj);
    }
}
