/*
 * Enumerates output targets; Unknown comes first, so it is the zero and default value.
 */
namespace Zaldaren.Quizmaker.Project.Conversion
{
    public enum LmsTarget
    {
        Unknown,
        Scorm12,
        Scorm2004,
        AICC,
        AO
    }
}
