namespace Zaldaren.Runtime.Remoting
{
    /// <summary>
    /// The products that take part in automation.
    /// </summary>
    public enum Product
    {
        None = 0,
        Quizmaker = 1
    }
}
