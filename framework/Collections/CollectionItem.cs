using System;

namespace Zaldaren.Collections
{
    /// <summary>
    /// An item that knows its position in the collection holding it; setting Index moves it.
    /// </summary>
    [Serializable]
    public abstract class CollectionItem
    {
        public abstract int Index { get; set; }
    }
}
