using System.ComponentModel;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Lets a project veto a publish before the publish dialog opens.
    /// </summary>
    public class CancelPublishEventArgs : CancelEventArgs
    {
        public CancelPublishEventArgs(bool cancel)
            : base(cancel)
        {
        }
    }
}
