namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A matching choice; its Answers hold the matches, the one at the choice's own position
    /// being the correct one.
    /// </summary>
    public interface IMatchingChoice : IChoice
    {
        /// <summary>The choice's correct match.</summary>
        IChoice Match { get; }
    }
}
