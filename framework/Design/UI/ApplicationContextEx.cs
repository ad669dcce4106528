using System;
using System.IO;
using System.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The application context of the design program: runs its main form, on the project file named
    /// on the command line if there is one, and makes itself reachable as Current while it runs.
    /// </summary>
    public class ApplicationContextEx : ApplicationContext
    {
        private static ApplicationContextEx current;

        public ApplicationContextEx(Form mainForm)
            : base(mainForm)
        {
            current = this;
            MainFormBase main = mainForm as MainFormBase;
            string[] args = Environment.GetCommandLineArgs();
            if (main != null && args.Length > 1 && File.Exists(args[1]))
                main.OpenProject(args[1]);
        }

        public static ApplicationContextEx Current
        {
            get { return current; }
        }

        protected override void Dispose(bool disposing)
        {
            if (current == this)
                current = null;
            base.Dispose(disposing);
        }
    }
}
