// Stand-in for Sharpbrake.Client: the Airbrake notifier the Core logger reports errors through.
// There is no Airbrake service to reach, so a notice is written as one JSON line to standard error,
// where the device's log is read.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Sharpbrake.Client.Model;

namespace Sharpbrake.Client.Model
{
    public enum Severity
    {
        Error
    }

    public class Context
    {
        public string Environment { get; set; }

        public string Component { get; set; }

        public string Severity { get; set; }
    }

    public class Notice
    {
        public Context Context { get; set; } = new Context();

        public IDictionary<string, object> Params { get; set; }

        public string Message { get; set; }

        public string ExceptionType { get; set; }

        public string StackTrace { get; set; }
    }
}

namespace Sharpbrake.Client
{
    public class AirbrakeNotifier
    {
        public Notice BuildNotice(Severity severity, Exception exception, string message) => new Notice
        {
            Context = new Context { Severity = severity.ToString().ToLowerInvariant() },
            Message = message,
            ExceptionType = exception?.GetType().FullName,
            StackTrace = exception?.ToString()
        };

        public Task NotifyAsync(Notice notice)
        {
            if (notice == null)
                throw new ArgumentNullException(nameof(notice));
            Console.Error.WriteLine("[airbrake] " + JsonSerializer.Serialize(notice));
            return Task.CompletedTask;
        }
    }
}
