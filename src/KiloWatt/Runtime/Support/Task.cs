#region Using Directives

using System;
using Microsoft.Xna.Framework;

#endregion

namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// Defines the method prototype that will be called when an asynchronous task completes.
    /// </summary>
    public delegate void TaskComplete(Task task, Exception error);

    /// <summary>
    /// Defines the prototype as run in the provided background thread of a deferred task.
    /// </summary>
    public delegate void TaskFunction();
}
