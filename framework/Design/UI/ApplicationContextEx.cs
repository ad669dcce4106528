using System.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The application context of the design program: runs its main form and makes itself
    /// reachable as Current while it runs.
    /// </summary>
    public class ApplicationContextEx : ApplicationContext
    {
        private static ApplicationContextEx current;

        public ApplicationContextEx(Form mainForm)
            : base(mainForm)
        {
            current = this;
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
