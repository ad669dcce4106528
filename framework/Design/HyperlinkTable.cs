using System;
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// The links of a text box, by id; the ids are the ones written into its RTF.
    /// </summary>
    [Serializable]
    public class HyperlinkTable : DictionaryBase
    {
        /// <summary>An id no link of the table has yet.</summary>
        public int NextId()
        {
            int max = 0;
            foreach (int id in Dictionary.Keys)
                max = Math.Max(max, id);
            return max + 1;
        }

        public void Add(int id, HyperlinkBase link)
        {
            Dictionary[id] = link;
        }

        public void Remove(int id)
        {
            Dictionary.Remove(id);
        }
    }
}
