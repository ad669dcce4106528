using System;
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>The layouts of a master slide.</summary>
    [Serializable]
    public class Layouts : CollectionBase
    {
        public Layout this[int index]
        {
            get { return (Layout)InnerList[index]; }
        }

        public int Add(Layout layout)
        {
            return List.Add(layout);
        }

        public void Remove(Layout layout)
        {
            List.Remove(layout);
        }
    }
}
