using System.Reflection;
using Ralmevik.Core.Tools;
using UIKit;
using ValvoDor;

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>The settings of the running environment, as the shop screens read them.</summary>
    public static partial class Theme
    {
        /// <summary>
        /// The current environment's setting of that name (".AffirmUrl" reads AffirmUrl), or null
        /// where the environment has none.
        /// </summary>
        public static string EnvironmentSettingValue(string key)
        {
            var environment = AppConfig.Environment;
            return environment?.GetType().GetProperty(key.TrimStart('.'), BindingFlags.Public | BindingFlags.Instance)?.GetValue(environment)?.ToString();
        }
    }

    /// <summary>The app's configuration: the Affirm environment follows the app's own one.</summary>
    public static partial class ConfigurationManager
    {
        public static AppSettingsValues AppSettings { get; } = new AppSettingsValues();

        public class AppSettingsValues
        {
            public AffirmEnvironment AffirmEnvironment => AppConfig.Environment is ProdEnvironment ? AffirmEnvironment.Production : AffirmEnvironment.Sandbox;
        }
    }

    /// <summary>Values of the running app the shop screens hand to the Affirm pages.</summary>
    public static partial class Constants
    {
        public static string RuntimeEnvironment => AppConfig.Environment?.EnvironmentName;

        public static string AffirmMerchantCode => Theme.EnvironmentSettingValue(".AffirmMerchantCode");
    }

    /// <summary>The state of the shopper's session the shop screens read.</summary>
    public static partial class SettingsStateManager
    {
        public static CountrySettings SessionCountrySettings { get; } = new CountrySettings();

        /// <summary>The country the app sells in: its prices are in US dollars.</summary>
        public class CountrySettings
        {
            public string CurrencyCode => "USD";
        }
    }

    public static class ShopBrowseViewExtensions
    {
        /// <summary>Pins the view to all four edges of the parent and returns the constraints.</summary>
        public static NSLayoutConstraint[] FillInParent(this UIView view, UIView parent)
        {
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            var constraints = new[]
            {
                view.TopAnchor.ConstraintEqualTo(parent.TopAnchor),
                view.BottomAnchor.ConstraintEqualTo(parent.BottomAnchor),
                view.LeadingAnchor.ConstraintEqualTo(parent.LeadingAnchor),
                view.TrailingAnchor.ConstraintEqualTo(parent.TrailingAnchor),
            };
            NSLayoutConstraint.ActivateConstraints(constraints);
            return constraints;
        }
    }

    /// <summary>A page that tells of a failure: the message given, or the app's general one.</summary>
    public class ErrorViewController : UIViewController
    {
        private readonly string _message;

        public ErrorViewController(string message)
        {
            _message = message;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            var label = new UILabel
            {
                Text = string.IsNullOrEmpty(_message) ? Strings.Unknown_Error : _message,
                Lines = 0,
                TextAlignment = UITextAlignment.Center,
            };
            View.AddSubview(label);
            label.FillInParent(View);
        }
    }
}
