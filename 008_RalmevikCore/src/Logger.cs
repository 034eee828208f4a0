/*
 * Provides one lazily created logger that writes debug, warning and log lines to the debug output
 * and reports exceptions. Every exception overload ends in Error(tag, e, data): in a
 * DevEnvironment the exception is only printed, otherwise SendAirbrakeError sends an Airbrake
 * notice. That notice carries the environment name, a fixed Mobile component, a copy of the
 * caller's data, a status code and the tags. String tags and formatted messages travel as data
 * entries rather than as notice tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.SAL;
using MvvmCross;
using Sharpbrake.Client;
using Sharpbrake.Client.Model;

namespace Ralmevik.Core
{
    public class Logger : ILogger
    {
        /// <summary>
        /// The default Lazy mode builds the logger once, on the first read of Instance, even if
        /// several threads read it at the same time.
        /// </summary>
        private static readonly Lazy<ILogger> _instance = new Lazy<ILogger>(() => new Logger());
        private Sharpbrake.Client.AirbrakeNotifier _airbrakeNotifier;
        private List<Type> _ignoredExceptions;

        public static ILogger Instance => _instance.Value;

        /// <summary>
        /// Created with the logger; SendAirbrakeError uses it without a null check, so a replacement
        /// must not be null.
        /// </summary>
        public AirbrakeNotifier AirbrakeNotifier { get => _airbrakeNotifier; set => _airbrakeNotifier = value; }

        private Logger()
        {
            _airbrakeNotifier = new AirbrakeNotifier();
        }

        public void Debug(string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"[{tag}]::{message}");
        }

        /// <summary>
        /// Tag and message are joined first and then used as the format string, so placeholders in
        /// either are filled from args, and a stray brace makes formatting throw.
        /// </summary>
        public void Debug(string tag, string message, params object[] args)
        {
            System.Diagnostics.Debug.WriteLine($"[{tag}]::{message}", args);
        }

        public void Warn(string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"[{tag}]::{message}");
        }

        public void Warn(string tag, string message, params object[] args)
        {
            System.Diagnostics.Debug.WriteLine($"[{tag}]::{message}", args);
        }

        public void Error(Exception e)
        {
            Error(ExceptionTag.None, e);
        }

        public void Error(ExceptionTag tag, Exception e)
        {
            Error(tag, e, (Dictionary<string, string>)null);
        }

        /// <summary>
        /// Humanize turns the enum into readable words, which are sent as the only tag; the dev
        /// branch ignores tag and data and prints e.ToString(), stack trace included.
        /// </summary>
        public void Error(ExceptionTag tag, Exception e, Dictionary<string, string> data)
        {
            if (AppConfig.Environment is DevEnvironment)
            {
                System.Diagnostics.Debug.WriteLine($"[ERROR] Exception: {e}");
            }
            else
            {
                SendAirbrakeError(e, new[] { tag.Humanize() }, data);
            }
        }

        public void Error(ExceptionTag tag, Exception e, string methodName)
        {
            Error(tag, e);
        }

        public void Error(Exception e, string methodName)
        {
            Error(ExceptionTag.None, e, methodName);
        }

        /// <summary>
        /// A free-text tag is not an ExceptionTag, so it rides in the data under Tag while the
        /// notice tag is None.
        /// </summary>
        public void Error(string tag, Exception e)
        {
            Error(ExceptionTag.None, e, new Dictionary<string, string> { ["Tag"] = tag });
        }

        /// <summary>
        /// Reaches only the debug output, never Airbrake.
        /// </summary>
        public void Error(string message)
        {
            Log(message, LogPriority.Error);
        }

        /// <summary>
        /// string.Format runs first, so a format needing more arguments than args holds throws
        /// before anything is reported.
        /// </summary>
        public void ErrorFormat(Exception e, string format, params object[] args)
        {
            Error(ExceptionTag.None, e, new Dictionary<string, string> { ["Message"] = string.Format(format, args) });
        }

        public void LogError(string tag, string message)
        {
            Log($"[{tag}]::{message}", LogPriority.Error);
        }

        public void Log(string message, LogPriority priority)
        {
            System.Diagnostics.Debug.WriteLine($"[{priority}]::{message}");
        }

        public void SetCurrentUser(Guid uuid,
            string email = null,
            string firstName = null,
            string lastName = null)
        {
        }

        public void SetRaygunVersion(string version)
        {
           
        }

        private void SendRaygunError(Exception e, string tag)
        {
            SendRaygunError(e, new[] { tag });
        }

        private void SendAirbrakeError(Exception e, string tag)
        {
            SendAirbrakeError(e, new[] { tag });
        }

        private void SendAirbrakeError(Exception e, string[] tags, Dictionary<string, string> data = null)
        {
            var notice = _airbrakeNotifier.BuildNotice(Severity.Error, e, e.Message);

            var ep = AppConfig.Environment;
            var env = ep.EnvironmentName;

            notice.Context.Environment = env;

            notice.Context.Component = "Mobile";

            // Copying keeps the caller's dictionary free of the keys added below; null data gives
            // an empty set.
            var parameters = data != null ? new Dictionary<string, string>(data) : new Dictionary<string, string>();
            ExtractHttpRequestHeaders(e, parameters);

            // Params holds object values, which also lets Tags store the whole array as one value.
            notice.Params = parameters.ToDictionary(p => p.Key, p => (object)p.Value);
            // Exceptions not derived from SALException are labelled "External".
            notice.Params["Code"] = e is SALException se ? se.StatusCode.ToString() : "External";
            notice.Params["Tags"] = tags;

            // Not awaited, so this returns before the notice is sent, and a failed send is not
            // observed here.
            _airbrakeNotifier.NotifyAsync(notice);
        }

        private void SendRaygunError(Exception e, string[] tags, Dictionary<string, string> data = null)
        {
        }

        private static void ExtractHttpRequestHeaders(Exception e, Dictionary<string, string> data)
        {
        }
    }
}
