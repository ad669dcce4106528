using System;
using System.IO;
using System.Reflection;
using Zaldaren.Runtime.Remoting;
using Zaldaren.Text;

namespace Zaldaren.Design
{
    /// <summary>
    /// Sets up the program's application domain: where assemblies are found and whether another
    /// program drives this one.
    /// </summary>
    public sealed class Domain
    {
        private static bool resolving;

        private Domain()
        {
        }

        /// <summary>Lets assemblies that are not found be loaded from the program's folder.</summary>
        public static void AssemblyResolve()
        {
            if (resolving)
                return;
            resolving = true;
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// Readies the domain; automated is true when another program drives this one. False when
        /// the program cannot run.
        /// </summary>
        public static bool Load(bool automated)
        {
            string state = Automation.StateFromCommandLine();
            Automation.Automated = automated || state != null;
            if (state != null && !automated)
                Automation.OnAutomate(Base64.Decode(state));
            return true;
        }
    }
}
