using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Droid.Bindings;
using Ralmevik.Droid.Converters;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Services;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Plugin.Color;
using MvvmCross.Presenters;
using Logger = Ralmevik.Shared.Logger;

namespace Ralmevik.Droid
{
    /// <summary>
    /// The Android setup MainApplication names: registers the platform services Core's App and
    /// view models resolve (logger, keystore-backed secure store, platform service), presents
    /// views with the TabPresenter, and adds the app's custom bindings and converters.
    /// </summary>
    public class Setup : MvxAndroidSetup<Core.App>
    {
        TabPresenter _presenter;

        protected override void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
        {
            base.RegisterDefaultSetupDependencies(iocProvider);
            iocProvider.RegisterSingleton<ILogger>(() => Logger.Instance);
            // The keystore file lives in the application's files, so it needs the application context.
            iocProvider.RegisterSingleton<ISecureStore>(() => new KeystoreService(ApplicationContext));
            iocProvider.RegisterSingleton<IPlatformService>(() => new PlatformService());
            iocProvider.LazyConstructAndRegisterSingleton<INotificationService, NotificationService>();
            iocProvider.LazyConstructAndRegisterSingleton<IAnalyticsService, AnalyticsService>();
        }

        protected override IMvxViewPresenter CreateViewPresenter()
        {
            _presenter = new TabPresenter(AndroidViewAssemblies);
            return _presenter;
        }

        /// <summary>
        /// Adds the MvvmCross colour plugin assembly so its RGB converters can be found by name.
        /// </summary>
        protected override IEnumerable<System.Reflection.Assembly> ValueConverterAssemblies => base.ValueConverterAssemblies.Concat(new[] { typeof(MvxRGBValueConverter).Assembly });

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            HasBorderLayoutBinding.Register(registry);
            EditTextTransformationBinding.Register(registry);
            SearchFieldBinding.Register(registry);
            EditTextDrawableRightBinding.Register(registry);
            TextStyleBinding.Register(registry);
            StringToBarcodeBinding.Register(registry);
            BackgroundDrawableBinding.Register(registry);
            ViewHeightCustomBinding.Register(registry);
            VariationSelectedBorderDrawableLayoutBinding.Register(registry);
            TextAlignmentBinding.Register(registry);
            KeyboardActionTargetBinding.Register(registry);
            IconViewWaterTestBinding.Register(registry);
            SwitchToggledBinding.Register(registry);
            MvxWeekSegmentedControlSelectedIndexBinding.Register(registry);
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            MvxColorToDrawableConverter.Register(registry);
            EnableStateToBackgroundDrawableConverter.Register(registry);
            IntToWhiteRoundedBottomBackgroundDrawableConverter.Register(registry);
        }

        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);
            // The presenter hears the app going to the background and back once the App has
            // registered the message hub.
            _presenter?.ConfigureApplicationLifecycleCallbacks(iocProvider.Resolve<IMessageHub>());
        }
    }
}
