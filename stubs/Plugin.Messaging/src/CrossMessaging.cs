// Stand-in for Plugin.Messaging: e-mail composed on the device stand-in. It has no mail account to
// send from, so SendEmail shows the composed message on standard output where a device would open
// its mail composer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.Messaging
{
    public interface IEmailMessage
    {
        IReadOnlyList<string> Recipients { get; }

        string Subject { get; }
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }

        void SendEmail(IEmailMessage email);
    }

    public interface IMessaging
    {
        IEmailTask EmailMessenger { get; }
    }

    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new DeviceMessaging();

        sealed class DeviceMessaging : IMessaging
        {
            public IEmailTask EmailMessenger { get; } = new DeviceEmailTask();
        }

        sealed class DeviceEmailTask : IEmailTask
        {
            /// <summary>
            /// Always true in this stub, where the plugin answers by whether the device can compose
            /// mail.
            /// </summary>
            public bool CanSendEmail => true;

            public void SendEmail(IEmailMessage email)
            {
                if (email == null)
                    throw new ArgumentNullException(nameof(email));
                Console.WriteLine($"[device] compose e-mail to {string.Join(", ", email.Recipients)}: {email.Subject}");
            }
        }
    }

    public class EmailMessageBuilder
    {
        readonly List<string> _to = new List<string>();
        string _subject;

        public EmailMessageBuilder To(string to)
        {
            _to.Add(to);
            return this;
        }

        public EmailMessageBuilder Subject(string subject)
        {
            _subject = subject;
            return this;
        }

        public IEmailMessage Build() => new EmailMessage(_to.ToList(), _subject);

        sealed class EmailMessage : IEmailMessage
        {
            public EmailMessage(IReadOnlyList<string> recipients, string subject)
            {
                Recipients = recipients;
                Subject = subject;
            }

            public IReadOnlyList<string> Recipients { get; }

            public string Subject { get; }
        }
    }
}
