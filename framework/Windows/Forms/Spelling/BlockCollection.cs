using System.Collections;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// The blocks of text a spelling check goes through, in order.
    /// </summary>
    public class BlockCollection : CollectionBase
    {
        public int Add(IBlock block)
        {
            return List.Add(block);
        }
    }
}
