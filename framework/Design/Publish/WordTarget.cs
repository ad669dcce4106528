namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to a word-processing document.
    /// </summary>
    public class WordTarget : BaseTarget
    {
        public WordTarget()
        {
        }

        public WordTarget(IPublishTarget target)
            : base(target)
        {
        }
    }
}
