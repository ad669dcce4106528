using System.Reflection;

namespace Zaldaren.Reflection
{
    /// <summary>
    /// Assembly helpers. The entry assembly can be set, for when the program runs inside another
    /// process (automation) where Assembly.GetEntryAssembly is not the program.
    /// </summary>
    public sealed class AssemblyEx
    {
        private static Assembly entryAssembly;

        private AssemblyEx()
        {
        }

        public static void SetEntryAssembly(Assembly assembly)
        {
            entryAssembly = assembly;
        }

        /// <summary>The assembly set, else the process's entry assembly, else this library.</summary>
        public static Assembly GetEntryAssembly()
        {
            if (entryAssembly != null)
                return entryAssembly;
            return Assembly.GetEntryAssembly() ?? typeof(AssemblyEx).Assembly;
        }
    }
}
