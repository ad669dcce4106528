namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Page of the publish dialog for publishing to a web site.
    /// </summary>
    public class WebTarget : BaseTarget
    {
        public WebTarget()
        {
        }

        public WebTarget(IPublishTarget target)
            : base(target)
        {
        }
    }
}
