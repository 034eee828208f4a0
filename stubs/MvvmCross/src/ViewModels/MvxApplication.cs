// Stand-in for MvvmCross.ViewModels (the application and its app start), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
        Task Startup();
    }

    /// <summary>
    /// The app's own class derives from it: Initialize registers its services (CreatableTypes()
    /// ... RegisterAsLazySingleton()) and the first view model (RegisterAppStart&lt;T&gt;).
    /// </summary>
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>Runs when the app start starts, before the first navigation.</summary>
        public virtual Task Startup() => Task.CompletedTask;

        protected IEnumerable<Type> CreatableTypes() => CreatableTypes(GetType().Assembly);

        protected IEnumerable<Type> CreatableTypes(Assembly assembly) => assembly.CreatableTypes();

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(() =>
                new MvxAppStart<TViewModel>(this, Mvx.IoCProvider.Resolve<IMvxNavigationService>()));
        }

        protected void RegisterAppStart(IMvxAppStart appStart)
        {
            Mvx.IoCProvider.RegisterSingleton(appStart);
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
        void ResetStart();
    }

    /// <summary>Starts once: the application's Startup, then navigation to the first view model.</summary>
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        private int _isStarted;

        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }
        protected IMvxNavigationService NavigationService { get; }

        public bool IsStarted => _isStarted != 0;

        public void Start(object hint = null)
        {
            var task = StartAsync(hint);
            task.ContinueWith(t => Console.Error.WriteLine($"[Mvx] app start failed: {t.Exception?.InnerException}"),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        public async Task StartAsync(object hint = null)
        {
            if (System.Threading.Interlocked.CompareExchange(ref _isStarted, 1, 0) != 0)
                return;

            await Application.Startup();
            await NavigateToFirstViewModel(hint);
        }

        protected virtual Task NavigateToFirstViewModel(object hint)
            => NavigationService.Navigate<TViewModel>();

        public void ResetStart()
        {
            _isStarted = 0;
        }
    }
}
