namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to a CD.
    /// </summary>
    public class CDTarget : BaseTarget
    {
        public CDTarget()
        {
        }

        public CDTarget(IPublishTarget target)
            : base(target)
        {
        }
    }
}
