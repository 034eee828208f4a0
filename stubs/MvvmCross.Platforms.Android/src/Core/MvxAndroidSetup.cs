// Stand-in for MvvmCross.Platforms.Android.Core (the Android setup, the setup singleton the
// application and the splash screen share, the main-thread view dispatcher) and
// MvvmCross.Platforms.Android (IMvxAndroidGlobals), written from the Android app's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android
{
    /// <summary>What Android code needs of the running app: its context and main assembly.</summary>
    public interface IMvxAndroidGlobals
    {
        string ExecutableNamespace { get; }
        Assembly ExecutableAssembly { get; }
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// The Android setup. Primary initialisation (when the application is created) makes the
    /// container and registers the Android globals, the activity lifetime listener and the
    /// app's platform services; secondary initialisation (from the splash screen) creates the
    /// presenter, bindings and converters, and the App.
    /// </summary>
    public abstract class MvxAndroidSetup : MvxSetup, IMvxAndroidGlobals
    {
        private bool _androidPrimaryDone;

        public Context ApplicationContext { get; private set; }

        public virtual string ExecutableNamespace => GetType().Namespace;

        public virtual Assembly ExecutableAssembly => GetType().Assembly;

        public virtual void PlatformInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        public override void InitializePrimary()
        {
            if (_androidPrimaryDone)
                return;
            _androidPrimaryDone = true;

            base.InitializePrimary();
            IocProvider.RegisterSingleton<IMvxAndroidGlobals>(this);
            IocProvider.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(MvxAndroidActivityLifetimeListener.Instance);
            IocProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(MvxAndroidActivityLifetimeListener.Instance);
        }

        /// <summary>The assemblies that hold the app's activities and fragments.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => GetViewAssemblies();

        protected override IMvxViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected override IMvxViewDispatcher CreateViewDispatcher(IMvxViewPresenter presenter)
        {
            if (presenter is IMvxAndroidViewPresenter androidPresenter)
                IocProvider.RegisterSingleton(androidPresenter);
            return new MvxAndroidViewDispatcher(presenter);
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            MvxAndroidBindingBuilder.FillTargetFactories(registry);
            // Views take their values on the main thread, whatever thread the view model raises on.
            IocProvider.RegisterSingleton<IMvxTargetBindingFactory>(new MvxMainThreadTargetBindingFactory(registry));
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            registry.AddOrOverwrite("Visibility", new MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter());
            registry.AddOrOverwrite("InvertedVisibility", new MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter());
            registry.AddOrOverwrite("NativeColor", new MvvmCross.Plugin.Color.Platforms.Android.MvxNativeColorValueConverter());
            registry.AddOrOverwrite("RGB", new MvvmCross.Plugin.Color.MvxRGBValueConverter());
        }

        protected override void FillBindingNames(IMvxBindingNameRegistry registry)
        {
            base.FillBindingNames(registry);
            MvxAndroidBindingBuilder.FillDefaultBindingNames(registry);
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();

        protected override Type AppType => typeof(TApplication);
    }

    /// <summary>
    /// The one setup of the process: the application registers its setup type and runs primary
    /// initialisation; the splash screen runs secondary initialisation off the main thread and is
    /// called back on the main thread when it is done.
    /// </summary>
    public class MvxAndroidSetupSingleton
    {
        private static readonly object Gate = new object();
        private static Type _setupType;
        private static MvxAndroidSetupSingleton _instance;
        private Task _secondary;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            Setup = setup;
        }

        public MvxAndroidSetup Setup { get; }

        public static void RegisterSetupType<TSetup>() where TSetup : MvxAndroidSetup, new()
        {
            lock (Gate)
                _setupType = typeof(TSetup);
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Gate)
            {
                if (_instance != null)
                    return _instance;
                if (_setupType == null)
                    throw new InvalidOperationException("No setup type registered: derive the application from MvxAndroidApplication<TSetup, TApp>");
                var setup = (MvxAndroidSetup)Activator.CreateInstance(_setupType);
                setup.PlatformInitialize(applicationContext);
                _instance = new MvxAndroidSetupSingleton(setup);
                return _instance;
            }
        }

        public void EnsurePrimaryInitialized() => Setup.InitializePrimary();

        public bool IsInitialized => _secondary != null && _secondary.IsCompletedSuccessfully;

        /// <summary>Initialises the setup (once, off the main thread), then calls back on the main thread.</summary>
        public void InitializeAndMonitor(IMvxSetupMonitor monitor)
        {
            Task secondary;
            lock (Gate)
            {
                if (_secondary == null)
                {
                    Setup.InitializePrimary();
                    _secondary = Task.Run(() => Setup.InitializeSecondary());
                }
                secondary = _secondary;
            }

            secondary.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    Console.Error.WriteLine("[Mvx] setup failed: " + t.Exception?.GetBaseException());
                if (monitor == null || t.IsFaulted)
                    return;
                new Handler(Looper.MainLooper).Post(() => monitor.InitializationComplete());
            });
        }
    }

    /// <summary>Told when the setup has finished initialising.</summary>
    public interface IMvxSetupMonitor
    {
        void InitializationComplete();
    }

    /// <summary>Runs view work on the device's main loop.</summary>
    public class MvxAndroidViewDispatcher : MvxViewDispatcher
    {
        public MvxAndroidViewDispatcher(IMvxViewPresenter presenter)
            : base(presenter)
        {
        }

        public override bool IsOnMainThread => Looper.MyLooper() == Looper.MainLooper;

        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
                Run(action, maskExceptions);
            else
                new Handler(Looper.MainLooper).Post(() => Run(action, maskExceptions));
            return true;
        }
    }
}
