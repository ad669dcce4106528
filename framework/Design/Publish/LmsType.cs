namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// The standard the published content speaks to a learning management system.
    /// </summary>
    public enum LmsType
    {
        Scorm12,
        Scorm2004,
        AICC
    }
}
