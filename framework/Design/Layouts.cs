using System;
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>The layouts of a master slide.</summary>
    [Serializable]
    public class Layouts : CollectionBase
    {
        public int Add(Layout layout)
        {
            return List.Add(layout);
        }
    }
}
