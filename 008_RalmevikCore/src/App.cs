/*
 * Starts the MvvmCross application: Initialize runs a fixed sequence that keeps a per-install
 * identifier, names and clears the caches, sets the default culture, fills the IoC container, runs
 * Bootstrap, starts version and connectivity tracking, and last registers LaunchViewModel as the
 * first view model. The container is filled before Bootstrap.Run and the app start, so every step
 * after it can resolve the services, stores and clients that InitializeIoc registers.
 */
using System;
using System.Globalization;
using System.Reflection;
using Akavache;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Services;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.SAL;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Google;
using Ralmevik.SAL.Salesforce;
using Ralmevik.SAL.Yotpo;
using Acr.UserDialogs;
using Ralmevik.Core.ViewModels;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using MonkeyCache.FileStore;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core
{
    public class App : MvxApplication
    {
        public const string DATABASE_FILE_NAME = "ralmevik.db";

        [Obsolete("MonkeyCache was replaced by IMemoryCache. This will be removed in a future version")]
        public const string HTTP_CACHE_NAME = "ralmevik.http.cache";
        const string CLIENT_POSTFIX = "Client";
        public const string SERVICES_POSTFIX = "Service";
        public const string STORES_POSTFIX = "Store";
        public const string CACHE_NAME = "ralmevik";

        public override void Initialize()
        {
            SetApplicationUniqueIdentifier();
            ConfigureCache();
            SetCultureInfo();
            InitializeIoc();
            Bootstrap.Run();
            VersionTracking.Track();
            ConnectivityHelper.Initialize();
            RegisterAppStart<LaunchViewModel>();
        }

        private void ConfigureCache()
        {
            BlobCache.ApplicationName = CACHE_NAME;
            Barrel.ApplicationId = HTTP_CACHE_NAME;
            // Empties the MonkeyCache store each time Initialize runs, so nothing kept there
            // survives from an earlier run.
            Barrel.Current.EmptyAll();
        }

        private void SetCultureInfo()
        {
            // Threads that set no culture of their own format numbers and dates as en-US rather
            // than by the device locale.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
        }

        private void SetApplicationUniqueIdentifier()
        {
            // A new GUID is made only while the stored one is Guid.Empty, so the identifier
            // persists across launches once it is set.
            if (Settings.UniqueClientIdentifier == Guid.Empty)
            {
                Settings.UniqueClientIdentifier = Guid.NewGuid();
            }
        }

        void InitializeIoc()
        {
            // Creatable types from this application's assembly whose names end in "Service" are
            // registered under their interfaces as singletons built on first resolve.
            CreatableTypes()
                .EndingWith(SERVICES_POSTFIX)
                .AsInterfaces()
                .RegisterAsLazySingleton();

            // Stores go under their own class type, so consumers resolve the concrete class.
            CreatableTypes()
                .EndingWith(STORES_POSTFIX)
                .AsTypes()
                .RegisterAsLazySingleton();

            // Clients come from the assembly holding RalmevikApi; a type must implement IClient
            // and end in "Client".
            CreatableTypes(typeof(RalmevikApi).GetTypeInfo().Assembly)
                .Inherits<IClient>()
                .EndingWith(CLIENT_POSTFIX)
                .AsInterfaces()
                .RegisterAsLazySingleton();

            // Instance registrations build the object now; the lambda overloads below wait until
            // the first resolve.
            Mvx.IoCProvider.RegisterSingleton<IMemoryCache>(new MemoryCache(new MemoryCacheOptions()));
            Mvx.IoCProvider.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);
            Mvx.IoCProvider.RegisterSingleton<IConnectionStatusProvider>(() => new ConnectivityHelper());
            // Registers the object AppConfig.Environment holds at this moment; a later
            // AppConfig.Invalidate changes the static property but not this registration.
            Mvx.IoCProvider.RegisterSingleton<IEnvironmentConfig>(AppConfig.Environment);

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ISecureStorageProvider, SecureStoreUtility>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<Ralmevik.Core.Intefaces.ViewModel.Services.ITimeZoneDateService, Ralmevik.Core.Intefaces.ViewModel.Services.TimeZoneDateService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ISessionProvider, SessionProvider>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMaintenanceReminderManager, MaintenanceReminderManager>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMessageHub, MessageHub>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IRalmevikApi, RalmevikApi>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ISalesforceApi, SalesforceApi>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IYotpoApi, YotpoApi>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IGoogleApi, GoogleApi>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IAccuBlueService, AccuBlueService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<PayPalApiService, PayPalApiService>();

            // RegisterType hands out a new instance on each resolve, unlike the singletons around
            // it.
            Mvx.IoCProvider.RegisterType<IAggregatedServices, AggregatedServices>();
            Mvx.IoCProvider.RegisterType<IRootStore, RootStore>();

            Mvx.IoCProvider.RegisterSingleton<IFingerprint>(() => CrossFingerprint.Current);

            // There is one shared state object per state type, so every consumer of the same
            // IModelState sees the same data.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IModelState<WaterTestState>, ModelState<WaterTestState>>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IModelState<CheckoutState>, ModelState<CheckoutState>>();
        }
    }
}
