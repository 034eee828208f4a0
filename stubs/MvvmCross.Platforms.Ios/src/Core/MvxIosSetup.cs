// Stand-in for MvvmCross.Platforms.Ios.Core (the iOS setup and application delegate), written
// from the iOS app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Core
{
    /// <summary>
    /// The iOS setup: the window and application delegate it was given, the iOS presenter, a
    /// view dispatcher on the device's main loop, and the iOS target bindings and default
    /// binding names.
    /// </summary>
    public abstract class MvxIosSetup : MvxSetup
    {
        protected IUIApplicationDelegate ApplicationDelegate { get; private set; }

        protected UIWindow Window { get; private set; }

        private IMvxIosViewPresenter _presenter;

        public virtual void PlatformInitialize(IUIApplicationDelegate applicationDelegate, UIWindow window)
        {
            ApplicationDelegate = applicationDelegate;
            Window = window;
        }

        protected IMvxIosViewPresenter Presenter => _presenter ??= CreateViewPresenter(ApplicationDelegate, Window);

        protected virtual IMvxIosViewPresenter CreateViewPresenter(IUIApplicationDelegate applicationDelegate, UIWindow window)
            => new MvxIosViewPresenter(applicationDelegate, window);

        protected sealed override IMvxViewPresenter CreateViewPresenter()
        {
            var presenter = Presenter;
            IocProvider.RegisterSingleton<IMvxIosViewPresenter>(presenter);
            return presenter;
        }

        protected override IMvxViewDispatcher CreateViewDispatcher(IMvxViewPresenter presenter)
            => new MvxIosViewDispatcher(presenter);

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            MvxIosBindingBuilder.FillTargetFactories(registry);
        }

        protected override void FillValueConverters(MvvmCross.Converters.IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            // The Visibility plugin's converters, under the names bindings use.
            registry.AddOrOverwrite("Visibility", new MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter());
            registry.AddOrOverwrite("InvertedVisibility", new MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter());
            registry.AddOrOverwrite("NativeColor", new MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter());
        }

        protected override void FillBindingNames(IMvxBindingNameRegistry registry)
        {
            base.FillBindingNames(registry);
            MvxIosBindingBuilder.FillDefaultBindingNames(registry);
        }
    }

    public abstract class MvxIosSetup<TApplication> : MvxIosSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();

        protected override Type AppType => typeof(TApplication);
    }

    /// <summary>Runs work on the device's main loop (the thread UIKit runs on).</summary>
    public class MvxIosViewDispatcher : MvxViewDispatcher
    {
        public MvxIosViewDispatcher(IMvxViewPresenter presenter) : base(presenter)
        {
        }

        public override bool IsOnMainThread => MainLoop.IsMainThread;

        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
                Run(action, maskExceptions);
            else
                MainLoop.Post(() => Run(action, maskExceptions));
            return true;
        }
    }

    public abstract class MvxApplicationDelegate : UIApplicationDelegate
    {
        public override UIWindow Window { get; set; }
    }

    /// <summary>
    /// The application delegate that starts the app: on FinishedLaunching it creates the window,
    /// runs the setup (TSetup) over it, starts the App's registered start view model and shows
    /// the window.
    /// </summary>
    public abstract class MvxApplicationDelegate<TMvxIosSetup, TApplication> : MvxApplicationDelegate
        where TMvxIosSetup : MvxIosSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected TMvxIosSetup Setup { get; private set; }

        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            Window = new UIWindow(UIScreen.MainScreen.Bounds);

            Setup = new TMvxIosSetup();
            Setup.PlatformInitialize(this, Window);
            Setup.Initialize();

            RunAppStart(launchOptions);

            Window.MakeKeyAndVisible();
            return true;
        }

        protected virtual void RunAppStart(object hint = null)
        {
            var start = Setup.StartAsync(hint);
            start.ContinueWith(t => Console.Error.WriteLine("[Mvx] app start failed: " + t.Exception?.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
