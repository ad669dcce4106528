using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>
    /// The program's settings; a program derives its own settings class from this one.
    /// </summary>
    public class WorkspaceSettings
    {
        private Size defaultProjectSize = new Size(720, 540);

        /// <summary>The slide size of a new project.</summary>
        public Size DefaultProjectSize
        {
            get { return defaultProjectSize; }
            set { defaultProjectSize = value; }
        }
    }
}
