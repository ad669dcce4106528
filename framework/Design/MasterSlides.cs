/*
 * A typed list of master slides: Add goes through List so CollectionBase's hooks run, and the
 * indexer reads InnerList directly.
 */
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>The master slides of a theme.</summary>
    public class MasterSlides : CollectionBase
    {
        public MasterSlide this[int index]
        {
            get { return (MasterSlide)InnerList[index]; }
        }

        public int Add(MasterSlide master)
        {
            return List.Add(master);
        }
    }
}
