/*
 * Writes log messages to Android's log and, when remote tracking is on, forwards exceptions to
 * Raygun crash reporting. It is a lazily created singleton whose constructor sets the Raygun user
 * and application version, so the first access to Instance configures the shared Raygun client.
 * Each exception-taking Error overload writes a local log line and then passes through
 * SendRaygunError. That method filters out ignored exception types, adds tags and custom data, and
 * copies version headers from SAL exceptions before sending in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.Util;
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;
using Xamarin.Essentials;

namespace Ralmevik.Shared
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safe mode runs the private constructor once, on
        /// the first read of Instance.
        /// </summary>
        private static readonly Lazy<ILogger> _instance = new Lazy<ILogger>(() => new Logger());

        public static ILogger Instance => _instance.Value;

        /// <summary>
        /// Matched by exact type in ShouldSendError, so subclasses of these types are still
        /// reported; that is why TaskCanceledException is listed beside its base
        /// OperationCanceledException.
        /// </summary>
        private List<Type> _ignoredExceptions;

        private Logger()
        {
            _ignoredExceptions = new List<Type>()
            {
                typeof(UnauthorizedException),
                typeof(NetworkException),
                typeof(TaskCanceledException),
                typeof(OperationCanceledException),
                typeof(TimeoutException),
                typeof(LoginAlreadyInUseException)
            };

            // Identifies reports by the client identifier from the start; later SetCurrentUser
            // calls add email and names to the same user.
            SetCurrentUser(Settings.UniqueClientIdentifier);

            // Produces a string such as "2.3.1(45)" from the version and build number.
            RaygunClient.Current.ApplicationVersion            = $"{VersionTracking.CurrentVersion}({VersionTracking.CurrentBuild})";
        }

        public void Debug(string tag, string message)
        {
            Log.Info(tag, message);
        }

        public void Debug(string tag, string message, params object[] args)
        {
            Log.Info(tag, message, args);
        }

        public void Warn(string tag, string message)
        {
            Log.Warn(tag, message);
        }

        public void Warn(string tag, string message, params object[] args)
        {
            Log.Warn(tag, message, args);
        }

        /// <summary>
        /// The tag comes from the exception type: Server for SAL exceptions, Unknown for everything
        /// else.
        /// </summary>
        public void Error(Exception e)
        {
            Log.Error("Error", e?.Message);
            SendRaygunError(e, GetExceptionTag(e));
        }

        public void Error(ExceptionTag tag, Exception e)
        {
            Log.Error(tag.Humanize(), e?.Message);
            SendRaygunError(e, tag.Humanize());
        }

        /// <summary>
        /// The same dictionary is humanized into the log line and sent as Raygun custom data, which
        /// also receives any extracted header values.
        /// </summary>
        public void Error(ExceptionTag tag, Exception e, Dictionary<string, string> data)
        {
            Log.Error(tag.Humanize(), e?.Message + " " + data?.Humanize());
            SendRaygunError(e, new[] {tag.Humanize()}, data);
        }

        /// <summary>
        /// The method name is stored both on the exception's Data and in the custom data sent with
        /// the report.
        /// </summary>
        public void Error(ExceptionTag tag, Exception e, string methodName)
        {
            e.Data["Method"] = methodName;
            Log.Error(tag.Humanize(), "Method: " + methodName + ", Error: " + e?.Message);
            SendRaygunError(e, new[] {tag.Humanize()}, new Dictionary<string, string> {{"Method", methodName}});
        }

        public void Error(Exception e, string methodName)
        {
            Log.Error(e.GetType().Name, "Method: " + methodName + ", Error: " + e?.Message);
            SendRaygunError(e, GetExceptionTag(e));
        }

        public void Error(string tag, Exception e)
        {
            Log.Error(tag, e?.Message);
            SendRaygunError(e, tag);
        }

        /// <summary>
        /// No exception is involved, so this writes to the local log only and sends nothing to
        /// Raygun.
        /// </summary>
        public void Error(string message)
        {
            Log.Error("Error", message);
        }

        /// <summary>
        /// The format arguments shape only the local message; Raygun receives the exception itself.
        /// </summary>
        public void ErrorFormat(Exception e, string format, params object[] args)
        {
            Log.Error("Error", format, args);
            SendRaygunError(e, GetExceptionTag(e));
        }

        public void LogError(string tag, string message)
        {
            Log.Error(tag, message);
        }

        // Explicit, so that Log inside this class still names Android's Log.
        void ILogger.Log(string message, LogPriority priority)
        {
            // Any priority other than Error, Warn or Info is written at Debug level.
            switch (priority)
            {
                case LogPriority.Error:
                    Log.Error("Log", message);
                    break;
                case LogPriority.Warn:
                    Log.Warn("Log", message);
                    break;
                case LogPriority.Info:
                    Log.Info("Log", message);
                    break;
                default:
                    Log.Debug("Log", message);
                    break;
            }
        }

        private bool ShouldSendError(Exception e)
        {
            // With remote tracking disabled, nothing is reported, whatever the exception type.
            if (AppConfig.ShouldTrackRemoteException)
            {
                return !_ignoredExceptions.Contains(e?.GetType());
            }

            return false;
        }

        private string GetExceptionTag(Exception e)
        {
            // SAL errors are tagged as Server errors so they group apart from other failures.
            return e is SALException ? ExceptionTag.Server.Humanize() : ExceptionTag.Unknown.Humanize();
        }

        public void SetCurrentUser(Guid uuid, string email = null, string firstName = null, string lastName = null)
        {
            // The "D" format gives the hyphenated 36-character form, matching the value stored as
            // UUID.
            var id = uuid.ToString("D");

            // Reusing the existing UserInfo keeps a previously set email or name when a later call
            // passes none; only the UUID is always replaced.
            var user = RaygunClient.Current.UserInfo ?? new RaygunIdentifierMessage(id);
            user.UUID    = id;

            if (!string.IsNullOrEmpty(email))
            {
                user.Email = email;
            }

            if (!string.IsNullOrEmpty(firstName))
            {
                user.FirstName = firstName;
            }

            // Trim drops the leading space when firstName is missing, so (null, "Smith") yields
            // "Smith".
            if (!string.IsNullOrEmpty(lastName))
            {
                user.FullName = $"{firstName} {lastName}".Trim();
            }

            RaygunClient.Current.UserInfo = user;
        }

        public void SetRaygunVersion(string version)
        {
        }

        private void SendRaygunError(Exception e, string tag)
        {
            SendRaygunError(e, new[] {tag}, null);
        }

        private void SendRaygunError(Exception e, string[] tags, Dictionary<string, string> data = null)
        {
            if (ShouldSendError(e))
            {
                if (data == null)
                {
                    data = new Dictionary<string,string>();
                }
                // Header values are written into the dictionary passed in, so a caller's own
                // dictionary gains these keys.
                ExtractHttpRequestHeaders(e, data);

                if (ShouldSendError(e))
                {
                    RaygunClient.Current.SendInBackground(e, tags, data);
                }
            }
        }

        /// <summary>
        /// Only SAL exceptions carry an HTTP request and response. The response's MinorVersion
        /// header and the request's Api-Version header are stored as MinorVersion and MajorVersion.
        /// FirstOrDefault keeps the first value when a header repeats.
        /// </summary>
        private static void ExtractHttpRequestHeaders(Exception e, Dictionary<string, string> data)
        {
            if (e is SALException ex)
            {
                IEnumerable<string> headerValues = new List<string>();
                if (ex.Response?.Headers != null && ex.Response.Headers.TryGetValues("MinorVersion", out headerValues))
                {
                    data["MinorVersion"] = headerValues.FirstOrDefault();
                }

                if (ex.Request?.Headers != null && ex.Request.Headers.TryGetValues("Api-Version", out headerValues))
                {
                    data["MajorVersion"] = headerValues.FirstOrDefault();
                }
            }
        }
    }
}
