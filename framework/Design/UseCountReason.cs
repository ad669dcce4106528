namespace Zaldaren.Design
{
    /// <summary>Why a layout's use count is asked for.</summary>
    public enum UseCountReason
    {
        Display,
        Purge
    }
}
