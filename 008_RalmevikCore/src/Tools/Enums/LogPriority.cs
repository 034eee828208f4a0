namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// Level of a plain log line written through ILogger.Log.
    /// </summary>
    public enum LogPriority
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error
    }
}
