// Stand-in for Mindscape.Raygun4Net (the Android crash-report client), written from the
// Android app's callers: Attach(apiKey), Current, ApplicationVersion, UserInfo, SendInBackground.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Mindscape.Raygun4Net.Messages;

namespace Mindscape.Raygun4Net
{
    /// <summary>
    /// Collects crash reports for one API key. A report (exception, tags, custom data, user and
    /// application version) is written as one JSON line to raygun-reports.jsonl in the device
    /// folder ($RALMEVIK_DEVICE_DIR, else the local application data folder) and echoed to
    /// standard error; nothing is sent over the network. Before Attach, Current is a client with
    /// no API key, which drops its reports.
    /// </summary>
    public class RaygunClient
    {
        private static readonly object Gate = new object();
        private static RaygunClient _current;

        public RaygunClient(string apiKey)
        {
            ApiKey = apiKey;
        }

        public static RaygunClient Current
        {
            get
            {
                lock (Gate)
                    return _current ??= new RaygunClient(null);
            }
        }

        /// <summary>Makes the client for this key the current one, keeping user and version set before.</summary>
        public static void Attach(string apiKey)
        {
            lock (Gate)
            {
                var client = new RaygunClient(apiKey);
                if (_current != null)
                {
                    client.ApplicationVersion = _current.ApplicationVersion;
                    client.UserInfo = _current.UserInfo;
                }
                _current = client;
            }
        }

        public string ApiKey { get; }

        public string ApplicationVersion { get; set; }

        public RaygunIdentifierMessage UserInfo { get; set; }

        public void Send(Exception exception, IList<string> tags = null, IDictionary userCustomData = null)
        {
            if (exception == null || string.IsNullOrEmpty(ApiKey))
                return;

            var data = new Dictionary<string, string>();
            if (userCustomData != null)
            {
                foreach (DictionaryEntry entry in userCustomData)
                    data[Convert.ToString(entry.Key)] = Convert.ToString(entry.Value);
            }

            var report = new
            {
                occurredOn = DateTime.UtcNow.ToString("o"),
                version = ApplicationVersion,
                user = UserInfo == null ? null : new { UserInfo.UUID, UserInfo.Identifier, UserInfo.Email, UserInfo.FirstName, UserInfo.FullName },
                tags = tags?.ToArray() ?? Array.Empty<string>(),
                userCustomData = data,
                error = new { className = exception.GetType().FullName, message = exception.Message, stackTrace = exception.StackTrace }
            };
            var line = JsonSerializer.Serialize(report);

            lock (Gate)
            {
                try
                {
                    var folder = Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_DIR");
                    if (string.IsNullOrEmpty(folder))
                        folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ralmevik.Device");
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "raygun-reports.jsonl"), line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            Console.Error.WriteLine("[Raygun] " + exception.GetType().Name + ": " + exception.Message);
        }

        public void SendInBackground(Exception exception, IList<string> tags = null, IDictionary userCustomData = null)
        {
            Task.Run(() => Send(exception, tags, userCustomData));
        }
    }
}

namespace Mindscape.Raygun4Net.Messages
{
    /// <summary>The user a report is about.</summary>
    public class RaygunIdentifierMessage
    {
        public RaygunIdentifierMessage(string user)
        {
            Identifier = user;
        }

        public string Identifier { get; set; }

        public bool IsAnonymous { get; set; }

        public string UUID { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string FullName { get; set; }
    }
}
