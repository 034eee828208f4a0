// Stand-in for MvvmCross.Core (the setup that platform setups derive from), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    public interface IMvxSetup
    {
        void InitializePrimary();
        void InitializeSecondary();
    }

    /// <summary>
    /// Brings the app up in a plain, platform-neutral way: a new IoC container, the core
    /// services (view-model loader, navigation, messenger, binding registries, views map),
    /// the platform's dependencies (RegisterDefaultSetupDependencies), the presenter and view
    /// dispatcher, then the App (created, Initialize), and last InitializeLastChance. Start()
    /// then starts the registered IMvxAppStart. A platform overrides CreateViewPresenter /
    /// CreateViewDispatcher and the Fill* and assembly members.
    /// </summary>
    public abstract class MvxSetup : IMvxSetup
    {
        private bool _primaryDone;
        private bool _secondaryDone;

        protected IMvxIoCProvider IocProvider { get; private set; }
        protected IMvxApplication App { get; private set; }

        public virtual void InitializePrimary()
        {
            if (_primaryDone)
                return;
            _primaryDone = true;

            IocProvider = MvxIoCProvider.Initialize();
            IocProvider.RegisterSingleton<IMvxSetup>(this);
            RegisterDefaultSetupDependencies(IocProvider);
        }

        public virtual void InitializeSecondary()
        {
            if (_secondaryDone)
                return;
            _secondaryDone = true;

            var ioc = IocProvider;

            var loader = new MvxViewModelLoader();
            ioc.RegisterSingleton<IMvxViewModelLoader>(loader);
            ioc.RegisterSingleton<IMvxViewModelTypeFinder>(new MvxViewModelTypeFinder());

            var views = new MvxViewsContainer();
            views.AddAll(GetViewAssemblies());
            ioc.RegisterSingleton<IMvxViewsContainer>(views);
            InitializeViewLookup(views);

            var presenter = CreateViewPresenter() ?? new MvxStackViewPresenter();
            ioc.RegisterSingleton(presenter);
            var dispatcher = CreateViewDispatcher(presenter) ?? new MvxViewDispatcher(presenter);
            ioc.RegisterSingleton(dispatcher);
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);

            var navigation = new MvxNavigationService(dispatcher, loader);
            navigation.LoadRoutes(GetViewModelAssemblies());
            ioc.RegisterSingleton<IMvxNavigationService>(navigation);

            if (!ioc.CanResolve<IMvxMessenger>())
                ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());

            var targetFactories = new MvxTargetBindingFactoryRegistry();
            ioc.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targetFactories);
            ioc.RegisterSingleton<IMvxTargetBindingFactory>(targetFactories);
            FillTargetFactories(targetFactories);

            var converters = new MvxValueConverterRegistry();
            ioc.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            ioc.RegisterSingleton<IMvxValueConverterLookup>(converters);
            converters.Fill(ValueConverterAssemblies);
            FillValueConverters(converters);

            var names = new MvxBindingNameRegistry();
            ioc.RegisterSingleton<IMvxBindingNameRegistry>(names);
            ioc.RegisterSingleton<IMvxBindingNameLookup>(names);
            FillBindingNames(names);

            App = CreateApp(ioc);
            ioc.RegisterSingleton(App);
            App.Initialize();

            InitializeLastChance(ioc);
        }

        /// <summary>Primary then secondary initialisation.</summary>
        public void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        /// <summary>Starts the app start the App registered (once).</summary>
        public Task StartAsync(object hint = null)
            => IocProvider.Resolve<IMvxAppStart>().StartAsync(hint);

        /// <summary>Where the platform registers its own services before the App initializes.</summary>
        protected virtual void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
        {
        }

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        /// <summary>The platform's presenter; null gives the stack presenter.</summary>
        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        /// <summary>The platform's view dispatcher (its main thread); null gives one that runs work in place.</summary>
        protected virtual IMvxViewDispatcher CreateViewDispatcher(IMvxViewPresenter presenter) => null;

        protected virtual void InitializeViewLookup(IMvxViewsContainer viewsContainer)
        {
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
        }

        protected virtual void FillBindingNames(IMvxBindingNameRegistry registry)
        {
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        /// <summary>The App's assembly.</summary>
        public virtual IEnumerable<Assembly> GetViewModelAssemblies() => new[] { AppType.Assembly };

        /// <summary>The platform setup's assembly.</summary>
        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

        /// <summary>Where converters are looked for by name: the views' and the view models' assemblies.</summary>
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies
            => GetViewAssemblies().Concat(GetViewModelAssemblies()).Distinct();

        protected abstract Type AppType { get; }
    }

    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();

        protected override Type AppType => typeof(TApplication);
    }
}
