using System.Collections;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The ordered pages of a TabDialog.
    /// </summary>
    public class TabCollection : CollectionBase
    {
        public int Add(Tab tab)
        {
            return List.Add(tab);
        }
    }
}
