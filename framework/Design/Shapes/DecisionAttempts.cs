namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// How many tries the learner gets at a decision; the value of each member is its count, and
    /// Unlimited is the 10000 that old quizzes store for no limit.
    /// </summary>
    public enum DecisionAttempts
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Unlimited = 10000
    }
}
