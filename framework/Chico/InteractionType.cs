namespace Zaldaren.Chico
{
    /// <summary>
    /// How the player scores and reports an interaction (the names are the ones the player and the LMS use).
    /// </summary>
    public enum InteractionType
    {
        neutral,
        trueFalse,
        choice,
        fillIn,
        matching,
        sequencing,
        likert,
        numeric,
        performance,
        convertedScore
    }
}
