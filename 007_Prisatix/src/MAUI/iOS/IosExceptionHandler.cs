/*
 * Records unhandled managed exceptions on iOS into a local file. RegisterCrashListener hooks the
 * app domain's unhandled-exception event and the task scheduler's unobserved-task-exception event.
 * Both handlers turn the exception into a Crash object and serialize it to JSON with
 * DataContractJsonSerializer. StoreCrash then appends that JSON as one line to a file whose path
 * is fixed once in the static constructor. The static flag isCrashHandlerEnabled is set to true
 * when the listener is registered.
 */
using System;
using System.IO;
using Prisatix.Base.Util;
using Prisatix.MAUI.iOS.Util;
using System.Threading.Tasks;
using System.Security;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Prisatix.MAUI.iOS
{
    /// <summary>
    /// The DataMember names set the JSON keys crashName, reason, stacktrace and technologyType. The
    /// constructor never sets TechnologyType, so it is written as null.
    /// </summary>
    [DataContract]
    class Crash
    {
        [DataMember(Name = "crashName")]
        public string Message { get { return this.message; } set { this.message = value; } }
        [DataMember(Name = "reason")]
        public string Reason { get { return this.reason; } set { this.reason = value; } }
        [DataMember(Name = "stacktrace")]
        public string Stacktrace { get { return this.stacktrace; } set { this.stacktrace = value; } }
        [DataMember(Name = "technologyType")]
        public string TechnologyType { get { return this.technologyType; } set { this.technologyType = value; } }

        private string message;
        private string reason;
        private string stacktrace;
        private string technologyType;

        public Crash(string Message, string Reason, string Stacktrace)
        {
            this.Message = Message;
            this.Reason = Reason;
            this.Stacktrace = Stacktrace;
        }
    }
    class IosExceptionHandler
    {
        private const string FileName = "PrisatixXamarinCrash.txt";
        private static readonly string dtxExternalCrashesDir;
        private static readonly string CrashFilePath;

        /// <summary>
        /// Static, so the flag is shared by every handler instance and stays true once any of them
        /// registers.
        /// </summary>
        internal static bool isCrashHandlerEnabled = false;
        private readonly ILogger logger;

        public IosExceptionHandler(ILogger logger)
        {
            this.logger = logger;
        }

        public void RegisterCrashListener()
        {
            // Each call adds both handlers again, so registering twice stores every crash twice.
            AppDomain.CurrentDomain.UnhandledException +=
                    new UnhandledExceptionEventHandler(CurrentDomainUnhandledException);

            TaskScheduler.UnobservedTaskException +=
                new EventHandler<UnobservedTaskExceptionEventArgs>(TaskSchedulerUnobservedTaskException);

            isCrashHandlerEnabled = true;
        }

        internal void DisableCrashListener()
        {
        }

        /// <summary>
        /// Every crash goes to the same file as a new line. Any I/O failure is logged and
        /// swallowed, so the exception event handler does not throw from here.
        /// </summary>
        private void StoreCrash(string content)
        {
            try
            {
                CreateCrashDirIfDoesNotExist();

                // Append mode creates the file if it is missing and writes after any earlier
                // crashes.
                FileStream fileStream = new FileStream(CrashFilePath, FileMode.Append, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                streamWriter.WriteLine(content);
                streamWriter.Close();
                fileStream.Close();
            }
            catch (Exception iox)
            {
                logger.Error(iox.ToString());
            }
        }

        internal void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The cast assumes the thrown object is an Exception; any other object would raise
            // InvalidCastException here.
            var exception = (Exception)e.ExceptionObject;
            var crash = new Crash(exception.GetType().ToString(),
                    exception.Message,
                    exception.StackTrace);

            var stream = new MemoryStream();
            var serializer = new DataContractJsonSerializer(typeof(Crash));
            serializer.WriteObject(stream, crash);
            var sr = new StreamReader(stream);
            // The memory stream is rewound after writing; reading from its end would give an empty
            // string.
            stream.Position = 0;
            var strJson = sr.ReadToEnd();

            StoreCrash(strJson);
        }

        /// <summary>
        /// Same serialization path as above, but for task exceptions that were never observed.
        /// </summary>
        internal void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            var exception = e.Exception;
            var crash = new Crash(exception.GetType().ToString(),
                    exception.Message,
                    exception.StackTrace);
            var stream = new MemoryStream();
            var serializer = new DataContractJsonSerializer(typeof(Crash));
            serializer.WriteObject(stream, crash);
            var sr = new StreamReader(stream);
            stream.Position = 0;
            var strJson = sr.ReadToEnd();

            StoreCrash(strJson);
        }

        private void CreateCrashDirIfDoesNotExist()
        {
            // CreateDirectory does nothing if the folder already exists, so it is safe to call
            // before each write.
            Directory.CreateDirectory(dtxExternalCrashesDir);
        }


        /// <summary>
        /// The path is computed once, under local application data. Its layout is
        /// "&lt;LocalApplicationData&gt;/PrisaTix/PrisatixXamarinCrash.txt".
        /// </summary>
        static IosExceptionHandler()
        {
            dtxExternalCrashesDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/PrisaTix";
            CrashFilePath = dtxExternalCrashesDir + "/" + FileName;
        }
    }
}
