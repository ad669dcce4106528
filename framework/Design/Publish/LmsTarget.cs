namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to a learning management system package.
    /// </summary>
    public class LmsTarget : BaseTarget
    {
        public LmsTarget()
        {
        }

        public LmsTarget(IPublishTarget target)
            : base(target)
        {
        }
    }
}
