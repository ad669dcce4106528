namespace Zaldaren.Design.Commands
{
    /// <summary>How the last attempt to open a project file ended.</summary>
    public enum OpenResult
    {
        Ok,
        Canceled,
        Failed
    }
}
