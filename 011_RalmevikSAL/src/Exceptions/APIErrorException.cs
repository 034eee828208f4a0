namespace Ralmevik.SAL.Exceptions
{
    /// <summary>
    /// An error the integration API reports in its answer; ExceptionMessage is the text to show.
    /// </summary>
    public class APIErrorException : SALException
    {
        public string ExceptionMessage { get; }

        public APIErrorException(string message, string exceptionMessage) : base(message)
        {
            ExceptionMessage = exceptionMessage;
        }
    }
}
