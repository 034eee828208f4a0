using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The shop's pages the membership terms link to.
    /// </summary>
    public enum PageKey
    {
        SUBSCRIPTION_PROGRAM,
        SUBSCRIPTION_SMS_TNC_FILE,
    }

    /// <summary>
    /// Where each of the shop's pages is, on the storefront of the environment the app runs in.
    /// </summary>
    public class AppLinks
    {
        public string GetAppLink(PageKey key)
        {
            var path = key == PageKey.SUBSCRIPTION_PROGRAM ? "subscription-program" : "subscription-agreement";
            return new Uri(global::Ralmevik.AppConfig.Environment.BaseSalesforceUrl, path).ToString();
        }
    }

    /// <summary>
    /// Runs what a terms page's "ralmevikapp://webview/call/Name/" link names: the public method
    /// Name, without arguments, of the target.
    /// </summary>
    public static class GenericMethodCli
    {
        public static object InvokeGenericMethod(string url, string caller, object target)
        {
            var name = url.TrimEnd('/').Substring(url.TrimEnd('/').LastIndexOf('/') + 1);
            var method = target?.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method == null)
                throw new MissingMethodException(target?.GetType().Name, name);
            return method.Invoke(target, null);
        }
    }

    /// <summary>
    /// The theme style a button is drawn in, named by its style id ("..._DarkButton" is drawn
    /// dark, any other light grey).
    /// </summary>
    public static class ButtonStyleIdExtensions
    {
        static readonly ConditionalWeakTable<RoundedCornerButton, string> _styleIds = new ConditionalWeakTable<RoundedCornerButton, string>();

        extension(RoundedCornerButton button)
        {
            public string StyleId
            {
                get => _styleIds.TryGetValue(button, out var styleId) ? styleId : null;
                set => _styleIds.AddOrUpdate(button, value);
            }

            public void ApplyThemingForStyleId(string styleId)
                => button.Style = styleId != null && styleId.EndsWith("DarkButton") ? ButtonStyle.Dark : ButtonStyle.LightGray;
        }
    }
}
