using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// A link the player follows when its text is clicked: the target and whether it is on.
    /// </summary>
    [Serializable]
    public class HyperlinkBase
    {
        private readonly int id;
        private string link = string.Empty;
        private bool enabled;

        public HyperlinkBase(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }

        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
