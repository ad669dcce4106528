namespace Zaldaren.Design
{
    /// <summary>An object that can copy itself with everything it owns.</summary>
    public interface IDeepCloneable
    {
        object DeepClone();
    }
}
