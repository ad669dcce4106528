using System.ComponentModel;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// How the player's clock shows the time limit.
    /// </summary>
    public enum TimeFormat
    {
        [Description("Time remaining (mm:ss)")]
        RemainingMinutesSeconds,
        [Description("Time remaining (hh:mm:ss)")]
        RemainingHoursMinutesSeconds,
        [Description("Time elapsed (mm:ss)")]
        ElapsedMinutesSeconds,
        [Description("Time elapsed (hh:mm:ss)")]
        ElapsedHoursMinutesSeconds
    }
}
