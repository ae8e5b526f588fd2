using Avalonia.Threading;
using System;

namespace JalsaVel.Multithreading
{
    public static class MainThreadTask
    {
        /// <summary>
        /// Queues the action on Avalonia's UI thread and returns at once.
        /// </summary>
        public static void Run(Action action)
        {
            Dispatcher.UIThread.Post(action);
        }
    }
}
