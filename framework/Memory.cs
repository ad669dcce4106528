using System;

namespace Zaldaren
{
    /// <summary>
    /// Gives memory back after large work such as closing an editor or importing.
    /// </summary>
    public static class Memory
    {
        /// <summary>Collects the garbage, runs the finalizers, and collects what they freed.</summary>
        public static void Flush()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
