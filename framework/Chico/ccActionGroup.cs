using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// A named list of actions that other actions run by name.
    /// </summary>
    public class ccActionGroup
    {
        private string name = string.Empty;
        private ArrayList actions = new ArrayList();

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>The ccAction objects run in order.</summary>
        public ArrayList Actions
        {
            get { return actions; }
            set { actions = value; }
        }
    }
}
