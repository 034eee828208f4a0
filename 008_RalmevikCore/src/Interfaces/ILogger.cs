namespace Ralmevik.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Ralmevik.Core.Tools.Enums;

    /// <summary>
    /// Logger interface.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Sets the current user.
        /// </summary>
        /// <param name="uuid">Uuid.</param>
        /// <param name="email">Email.</param>
        /// <param name="firstName">First name.</param>
        /// <param name="lastName">Last name.</param>
        void SetCurrentUser(Guid uuid, string email = null, string firstName = null, string lastName = null);

        /// <summary>
        /// Debug the specified tag and message.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="message">Message.</param>
        void Debug(string tag, string message);

        /// <summary>
        /// Warn the specified tag and message.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="message">Message.</param>
        void Warn(string tag, string message);

        /// <summary>
        /// Error the specified e.
        /// </summary>
        /// <param name="e">Exception.</param>
        void Error (Exception e);

        /// <summary>
        /// Error the specified e and methodName.
        /// </summary>
        /// <param name="e">Exception.</param>
        /// <param name="methodName">Method name.</param>
        void Error(Exception e, string methodName);

        /// <summary>
        /// Error the specified tag and e.
        /// </summary>
        /// <param name="tag">Exception tag.</param>
        /// <param name="e">Exception.</param>
        void Error (ExceptionTag tag, Exception e);

        /// <summary>
        /// Error the specified tag and e.
        /// </summary>
        /// <param name="tag">Exception tag.</param>
        /// <param name="e">Exception</param>
        /// <param name="methodName">Method name.</param>
        void Error(ExceptionTag tag, Exception e, string methodName);

        /// <summary>
        /// Error the specified tag, e and data.
        /// </summary>
        /// <param name="tag">Exception tag.</param>
        /// <param name="e">Exception.</param>
        /// <param name="data">Data.</param>
        void Error(ExceptionTag tag, Exception e, Dictionary<string, string> data);

        void Error(string tag, Exception e);

        void Error(string message);

        void ErrorFormat(Exception e, string format, params object[] args);

        void LogError(string tag, string message);

        void Log(string message, LogPriority priority);
    }
}
