namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// How the player's clock shows the time limit.
    /// </summary>
    public enum TimeFormat
    {
        RemainingMinutesSeconds,
        RemainingHoursMinutesSeconds,
        ElapsedMinutesSeconds,
        ElapsedHoursMinutesSeconds
    }
}
