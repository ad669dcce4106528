namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Whether the player plays its sounds (button clicks, correct and incorrect).
    /// </summary>
    public enum SoundEffects
    {
        On,
        Off
    }
}
