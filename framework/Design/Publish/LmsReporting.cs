namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Which results are reported to the LMS as passed or failed; the others as completed.
    /// </summary>
    public enum LmsReporting
    {
        None,
        Fail,
        Pass,
        PassFail
    }
}
