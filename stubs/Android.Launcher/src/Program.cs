// Stand-in for the Android device's launcher (what taps the app's icon): loads the app, reads its
// manifest for the application class and the MAIN/LAUNCHER activity (else the [Application] and
// [Activity(MainLauncher = true)] attributes), and runs them on the device stand-in. Dialogs of
// the Acr.UserDialogs stand-in are answered through the device's input loop, so standard input
// has one reader.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Acr.UserDialogs;
using Android.App;

namespace Android.Launcher
{
    public static class Program
    {
        const string AppAssemblyName = "Ralmevik.Droid";
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public static int Main(string[] args)
        {
            var app = args.Length > 0 ? Assembly.LoadFrom(Path.GetFullPath(args[0])) : Assembly.Load(AppAssemblyName);
            var manifestPath = Path.Combine(Path.GetDirectoryName(app.Location) ?? AppContext.BaseDirectory, "AndroidManifest.xml");
            var manifest = File.Exists(manifestPath) ? XDocument.Load(manifestPath).Root : null;

            Type applicationType = null;
            Type launcherType = null;
            if (manifest != null)
            {
                Device.PackageName = (string)manifest.Attribute("package") ?? Device.PackageName;
                var application = manifest.Element("application");
                applicationType = FindClass(app, (string)application?.Attribute(AndroidNs + "name"));
                var launcher = application?.Elements("activity").FirstOrDefault(a => a.Elements("intent-filter").Any(f =>
                    f.Elements("action").Any(x => (string)x.Attribute(AndroidNs + "name") == "android.intent.action.MAIN")
                    && f.Elements("category").Any(x => (string)x.Attribute(AndroidNs + "name") == "android.intent.category.LAUNCHER")));
                launcherType = FindClass(app, (string)launcher?.Attribute(AndroidNs + "name"));
            }
            var types = app.GetTypes();
            applicationType ??= types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            launcherType ??= types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (applicationType == null || launcherType == null)
            {
                Console.Error.WriteLine($"{app.GetName().Name}: no application class or launcher activity found");
                return 1;
            }

            Device.AppAssembly = app;
            UserDialogsImpl.ReadsInput = false;
            return Device.Run(applicationType, launcherType, UserDialogsImpl.Answer);
        }

        /// <summary>A manifest class name: the [Register] name or the .NET full name, without regard to case.</summary>
        static Type FindClass(Assembly app, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return app.GetTypes().FirstOrDefault(t =>
                string.Equals(t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name?.Replace('/', '.'), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
