using System.Collections;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The ordered pages of a TabDialog.
    /// </summary>
    public class TabCollection : CollectionBase
    {
        public Tab this[int index]
        {
            get { return (Tab)List[index]; }
        }

        public int Add(Tab tab)
        {
            return List.Add(tab);
        }

        public int IndexOf(Tab tab)
        {
            return List.IndexOf(tab);
        }
    }
}
