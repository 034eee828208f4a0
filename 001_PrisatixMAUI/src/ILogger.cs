using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    /// <summary>
    /// Grades a single message. LogLevel below is the logger's own setting, kept as a separate
    /// enum.
    /// </summary>
    public enum LogMessageLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Values are fixed at 0 and 1. Keep them if the numbers are stored or compared.
    /// </summary>
    public enum LogLevel
    {
        Info = 0,
        Debug = 1
    }

    public interface ILogger
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Debug(string message, LogMessageLevel logMessageLevel = LogMessageLevel.Info);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Release(string message, LogMessageLevel logMessageLevel = LogMessageLevel.Info);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetLogLevel(LogLevel level);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Warning(string message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Error(string message);
    }

    /// <summary>
    /// Subclasses supply only LogLine, and level starts at Info. LOG_TAG is a const, so derived
    /// classes in other assemblies compile its value in.
    /// </summary>
    public abstract class Logger : ILogger
    {
        /// <summary>
        /// TAG under which logs will be displayed
        /// </summary>
        protected const string LOG_TAG = "Prisatix MAUI";

        /// <summary>
        /// Log level specifies what information will be sent to output.
        /// </summary>
        protected LogLevel level = LogLevel.Info;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract void LogLine(string message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Logger()
        {

        }

        /// <summary>
        /// Changes log level after agen starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogLevel(LogLevel level)
        {
            this.level = level;
        }

        /// <summary>
        /// Prisatix logger implementation for logging incoming messages of a certain log level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Debug(string message, LogMessageLevel logMessageLevel = LogMessageLevel.Info)
        {
            if (level == LogLevel.Debug)
            {
                Release(message, logMessageLevel);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release(string message, LogMessageLevel logMessageLevel = LogMessageLevel.Info)
        {
            LogLine(LOG_TAG + " " + logMessageLevel + ": " + message);
        }

        /// <summary>
        /// Warnings and errors are written whatever the log level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Warning(string message)
        {
            Release(message, LogMessageLevel.Warning);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string message)
        {
            Release(message, LogMessageLevel.Error);
        }
    }
}
