using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using Ralmevik.Core.Interfaces;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Services;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.IoC;
using MvvmCross.Platforms.Ios.Core;
using Ralmevik.Core.Tools;
using Humanizer;
using MvvmCross.Plugin.Color;
using Microsoft.Extensions.Logging;
using Serilog.Extensions.Logging;
using Shiny.BluetoothLE;

namespace Ralmevik.iOS;

public class Setup : MvxIosSetup<Ralmevik.Core.App>
{
    protected override void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
    {
        iocProvider.RegisterSingleton<Ralmevik.Core.Interfaces.ILogger>(() => Ralmevik.Core.Logger.Instance);
        iocProvider.RegisterSingleton<IUserDialogs>(() => new UserDialogsImpl());
        iocProvider.RegisterSingleton<ISecureStore>(() => new KeychainStoreService());
        // The platform's services Core's view models take (nothing else registers them).
        iocProvider.RegisterSingleton<IPlatformService>(() => new PlatformService());
        iocProvider.RegisterSingleton<INotificationService>(() => new NotificationService());
        iocProvider.LazyConstructAndRegisterSingleton<IAnalyticsService, AnalyticsService>();
        // Eliminate background scanning since Apple disallows it.
        iocProvider.RegisterSingleton<AppleBleConfiguration>(() => new AppleBleConfiguration(ShowPowerAlert: true, RestoreIdentifier: null));
        // SerilogLoggerFactory implements the MS ILoggerFactory interface
        iocProvider.RegisterSingleton<Microsoft.Extensions.Logging.ILogger>(() => new SerilogLoggerFactory().CreateLogger("TestApp"));

        var serviceCollection = new ServiceCollection();
        // One shared HttpClient; the callback accepts a certificate only when the platform reports
        // no SSL policy errors.
        serviceCollection.AddSingleton(new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (message, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
        }));
        // Each resolve builds a provider from the same collection, so it shares that HttpClient
        // instance.
        iocProvider.RegisterSingleton<ServiceProvider>(() => serviceCollection.BuildServiceProvider());
    }
            

    /// <summary>
    /// Adds the MvvmCross colour plugin assembly so its RGB converters can be found by name.
    /// </summary>
    protected override IEnumerable<System.Reflection.Assembly> ValueConverterAssemblies => base.ValueConverterAssemblies.Concat(new[] { typeof(MvxRGBValueConverter).Assembly });

    /// <summary>The presenter that also handles the app's own presentation hints.</summary>
    protected override MvvmCross.Platforms.Ios.Presenters.IMvxIosViewPresenter CreateViewPresenter(UIKit.IUIApplicationDelegate applicationDelegate, UIKit.UIWindow window)
        => new Presenters.AppViewPresenter(applicationDelegate, window);

    /// <summary>A collection view bound without a target name binds its source's items.</summary>
    protected override void FillBindingNames(MvvmCross.Binding.Binders.IMvxBindingNameRegistry registry)
    {
        base.FillBindingNames(registry);
        registry.AddOrOverwrite(typeof(UIKit.UICollectionView), Tools.Bindings.CollectionViewItemsSourceTargetBinding.Name);
    }

    protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
    {
        base.FillTargetFactories(registry);
        registry.RegisterCustomBindingFactory<UIKit.UICollectionView>(Tools.Bindings.CollectionViewItemsSourceTargetBinding.Name, view => new Tools.Bindings.CollectionViewItemsSourceTargetBinding(view));
        Tools.Bindings.DatePickerTextFieldBinding.Register(registry);
        Tools.Bindings.StringToBarcodeBinding.Register(registry);
        Tools.Bindings.UIButtonImageBinding.Register(registry);
        Tools.Bindings.UIButtonUnderlinedBinding.Register(registry);
        Tools.Bindings.UITextFieldInputTypeBinding.Register(registry);
        Tools.Bindings.UIImageViewPathBinding.Register(registry);
    }

    /// <summary>
    /// The pause, skip, reactivate and cancel screens share one view, which shows their abstract
    /// base, so the lookup by view model type is told of each; of the two views of the checkout
    /// address list, the one pushed in the checkout's navigation is taken.
    /// </summary>
    protected override void InitializeViewLookup(MvvmCross.Views.IMvxViewsContainer viewsContainer)
    {
        base.InitializeViewLookup(viewsContainer);
        foreach (var viewModelType in new[] { typeof(Core.ViewModels.Account.SubscriptionPauseViewModel), typeof(Core.ViewModels.Account.SubscriptionSkipViewModel), typeof(Core.ViewModels.Account.SubscriptionReactivateViewModel), typeof(Core.ViewModels.Account.SubscriptionCancelViewModel) })
            viewsContainer.Add(viewModelType, typeof(Views.Account.SubscriptionActionViewController));
        viewsContainer.Add(typeof(Core.ViewModels.Checkout.CheckoutAddressListViewModel), typeof(Views.Checkout.CheckoutAddressListViewController));
    }

    protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
    {
        // The image cache is set up before the base last-chance step.
        InitializeImageCache();
        base.InitializeLastChance(iocProvider);
    }
    
    private void InitializeImageCache()
    {
    }
}
