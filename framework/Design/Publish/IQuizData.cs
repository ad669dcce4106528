namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// What the LMS publishing needs to know of a quiz: its passing score, time limit, whether results
    /// are tracked and the name it is reported under.
    /// </summary>
    public interface IQuizData
    {
        int PassPercent { get; }

        bool Track { get; }

        /// <summary>Time limit in milliseconds, 0 for none.</summary>
        int TimeLimit { get; }

        string ReportingName { get; }
    }
}
