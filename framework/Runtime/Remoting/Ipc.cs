using System;

namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// Messages to the program that drives this one.
    /// </summary>
    public sealed class Ipc
    {
        private Ipc()
        {
        }

        /// <summary>Tells the driving program's window that the project was saved, with its properties.</summary>
        public static void NotifySaved(Product product, int handle, int contextID, string props)
        {
            // PENDING(job 23): deliver the message to the driving program's window.
        }
    }
}
