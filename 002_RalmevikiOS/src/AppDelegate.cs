/*
 * The application delegate hands the push device token to Airship as a lowercase hex string and
 * makes itself the notification center's delegate before the base launch runs. Each notification
 * presented or answered first reschedules its maintenance reminder, then goes to Airship. On
 * activation the delegate catches up on reminders whose notifications fired unseen. BindingNames
 * holds the names for custom bindings and converters, each string equal to its member's name, and
 * the converter classes tie themselves to those names through their Name constants.
 */
using System;
using System.Drawing;
using System.Linq;
using Airship.Net;
using Foundation;
using MvvmCross.Converters;
using UIKit;
using UserNotifications;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
namespace Ralmevik.iOS;

[Register("AppDelegate")]
public class AppDelegate : MvvmCross.Platforms.Ios.Core.MvxApplicationDelegate<Setup, Core.App>, IUNUserNotificationCenterDelegate
{
    /// <summary>The notification posted when the app is opened through a URL (a deep link).</summary>
    public static readonly NSString NotificationOnOpenURL = new NSString(nameof(NotificationOnOpenURL));

    public override void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
    {
        // Each token byte becomes two lowercase hex digits, joined with no separator: bytes 0x0A
        // and 0xFF give "0aff".
        UAirship.PushManager.DeviceToken = string.Join(string.Empty, deviceToken.ToArray().Select(b => b.ToString("x2")));
    }

    public override void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
    {
        // A registration failure is only written to the console, so no token reaches Airship.
        Console.WriteLine($"Error. Failed to register device token with SNS: {error.Description}");
    }

    /// <summary>Local notifications (the maintenance reminders) are handed to this delegate when they fire.</summary>
    public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
    {
        // This is assigned before the base launch runs, so the delegate is already in place while
        // the app starts up.
        UNUserNotificationCenter.Current.Delegate = this;
        return base.FinishedLaunching(application, launchOptions);
    }

    void HandleDidLaunchFromLocalNotification(NSDictionary launchOptions)
    {
        var notification = launchOptions[UIApplication.LaunchOptionsLocalNotificationKey] as UILocalNotification;
    }

    private static void SetupAppearance()
    {
        UINavigationBar.Appearance.BarTintColor = Constant.RalmevikGeorgianOne;
        UINavigationBar.Appearance.TintColor = Constant.Yellow;
        // Both offsets are int.MinValue, which moves the back button's title as far as possible
        // left and up.
        UIBarButtonItem.Appearance.SetBackButtonTitlePositionAdjustment(new UIOffset { Horizontal = int.MinValue, Vertical = int.MinValue }, UIBarMetrics.Default);

        // FromName yields null when the custom font is not available. A regular 22-point system
        // font then stands in, so the title attributes always get a font.
        var otakuFont = UIFont.FromName(Constant.RalmevikSardaneOtaku, 22f) ?? UIFont.SystemFontOfSize(22f, UIFontWeight.Regular);
        UIBarButtonItem.Appearance.SetTitleTextAttributes(
            new UITextAttributes
            {
                TextColor = Constant.Yellow,
                Font = otakuFont
            },
            UIControlState.Normal);

        UINavigationBar.Appearance.SetTitleTextAttributes(
            new UITextAttributes
            {
                TextColor = Constant.Yellow,
                Font = otakuFont
            });
    }

    [Export("userNotificationCenter:willPresentNotification:withCompletionHandler:")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1502:Avoid excessive complexity", Justification = "Needed due to Apple API design")]
    public void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
    {
        // A maintenance reminder's notification is one-shot: its next one is scheduled as it fires.
        _ = (MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.IPlatformService>() as Services.PlatformService)?.RescheduleReminder(notification.Request);
        // Airship picks the presentation options and calls the completion handler. The reschedule
        // task above is not awaited. Its as cast yields null when the registered platform service
        // is another type, and then no reminder is rescheduled.
        UAirship.PushManager.PresentationOptionsForNotification(notification, completionHandler);
    }

    [Export("userNotificationCenter:didReceiveNotificationResponse:withCompletionHandler:")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1502:Avoid excessive complexity", Justification = "Needed due to Apple API design")]
    public void DidReceiveNotificationResponse(UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
    {
        // A reminder the user opened from the system's list (it fired with the app in the
        // background) is scheduled again too.
        _ = (MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.IPlatformService>() as Services.PlatformService)?.RescheduleReminder(response.Notification.Request);
        // Airship handles the response and calls the completion handler after the same reschedule
        // call used in WillPresentNotification.
        UAirship.PushManager.DidReceiveNotificationResponse(response, completionHandler);
    }

    /// <summary>
    /// As the app starts or comes back to the front, the signed-in customer's reminders whose
    /// notification fired unseen (in the background or closed, so not handed to
    /// WillPresentNotification) and is no longer pending are scheduled again: from the date it
    /// was due when the system lists it as delivered, as a first date otherwise.
    /// </summary>
    public override async void OnActivated(UIApplication application)
    {
        base.OnActivated(application);
        var session = MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.ISessionProvider>();
        var platform = MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.IPlatformService>();
        // Nothing is rescheduled for a signed-out user or without authorized notifications.
        // Because of the short-circuit, the status is not even queried when no one is signed in.
        if (!session.IsUserLoggedIn || await platform.GetNotificationStatusAsync() != Core.Interfaces.NotificationStatus.Authorized)
            return;
        // Only the identifiers of pending requests are kept, for matching against reminder ids.
        var pending = (await UNUserNotificationCenter.Current.GetPendingNotificationRequestsAsync()).Select(r => r.Identifier).ToArray();
        var delivered = await UNUserNotificationCenter.Current.GetDeliveredNotificationsAsync();
        var reminders = await MvvmCross.Mvx.IoCProvider.Resolve<Core.Interfaces.IRootStore>().MaintenanceReminderStore.GetAllAsync();
        // A reminder is handled only when it belongs to the signed-in customer's email and no
        // pending request carries its id, so reminders that are still scheduled are left alone.
        foreach (var reminder in reminders.Where(r => r.UserId == session.Session.Customer.Email && !pending.Contains(r.Id)))
        {
            var fired = delivered.FirstOrDefault(n => n.Request.Identifier == reminder.Id);
            // Reminders are awaited one at a time. Here the platform service is cast directly to
            // PlatformService to reach RescheduleReminder.
            await (fired != null ? ((Services.PlatformService)platform).RescheduleReminder(fired.Request) : platform.ScheduleReminder(reminder));
        }
    }

    public override void WillEnterForeground(UIApplication application)
    {
    }

    public override void DidEnterBackground(UIApplication application)
    {
    }

    [Export("applicationWillTerminate:")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1502:Avoid excessive complexity", Justification = "Needed due to Apple API design")]
    public override void WillTerminate(UIApplication application)
    {
    }
}

/// <summary>
/// These are string names for custom bindings and converters. nameof makes each value equal its
/// member's name, so a rename changes both together. The const members, unlike the properties, can
/// be used in constant contexts such as attributes.
/// </summary>
public class BindingNames
{
    public const string ButtonBackground = nameof(ButtonBackground);
    public static string ButtonImage => nameof(ButtonImage);
    public const string Constant = nameof(Constant);
    public const string BrandAndProductName = nameof(BrandAndProductName);
    public const string Barcode = nameof(Barcode);
    public const string WaterTest = nameof(WaterTest);
    public const string InputType = nameof(InputType);
    public const string EnumHumanizer = nameof(EnumHumanizer);
    public const string ButtonUnderline = nameof(ButtonUnderline);
    public static string UIImageView => nameof(UIImageView);
    public static string ImagePath => nameof(ImagePath);

    //Button Bindings
    public static string ButtonTitle => nameof(ButtonTitle);
    public static string ButtonEnabledState => nameof(ButtonEnabledState);

    //View Bindings 
    public static string On => nameof(On);
    public static string Visibility => nameof(Visibility);
    public static string Alpha => nameof(Alpha);
    public static string InvertedVisibility => nameof(InvertedVisibility);
    public static string TouchUpInside => nameof(TouchUpInside);
    public static string NativeColor => nameof(NativeColor);

    //Label bindings
    public static string StrikedText => nameof(StrikedText);

    //Converter that helps change Image Name to UIImage 
    public static string ImageStringToBundle => nameof(ImageStringToBundle);
    public static string UIButtonImageStringToBundle => nameof(UIButtonImageStringToBundle);

    //Navigation Bindings 
    public static string NavigationItemRightButtonVisible => nameof(NavigationItemRightButtonVisible);
    public static string NavigationItemLeftButtonVisible => nameof(NavigationItemLeftButtonVisible);
    public static string NavigationItemBackButtonVisible => nameof(NavigationItemBackButtonVisible);
    public static string UIWebView => nameof(UIWebView);
    public static string FontStyle => nameof(FontStyle);
    public static string ReminderSubtitle => nameof(ReminderSubtitle);
    public static string OrderConfirmationSecondLine => nameof(OrderConfirmationSecondLine);
    public static string ShipmentMethodPrice => nameof(ShipmentMethodPrice);
    public static string SelectedDate => nameof(SelectedDate);
    public static string ProductDetails => nameof(ProductDetails);
    public static string WebViewHeight => nameof(WebViewHeight);
}

#region Value Converter

public class OrderConfirmationSecondLineConverter : MvxValueConverter<string, NSAttributedString>
{
    /// <summary>
    /// Taking the name through nameof of the BindingNames member keeps this converter's name and
    /// the binding name identical.
    /// </summary>
    public const string Name = nameof(BindingNames.OrderConfirmationSecondLine);
    private const string PrefixText = "Your order is complete and the order number is ";
}

public class ReminderSubtitleConverter : MvxValueConverter<string, NSAttributedString>
{
    public const string Name = nameof(BindingNames.ReminderSubtitle);
    private const string DETECT = "Depending on what type of filter";
}

public class ShipmentMethodPriceConverter : MvxValueConverter<string, NSAttributedString>
{
    public const string Name = nameof(BindingNames.ShipmentMethodPrice);
}

public class TextInputTypeToFormatConverter : MvxValueConverter<TextInputType, string>
{
    /// <summary>
    /// Unlike the other converters, this name is a plain literal and is not tied to a BindingNames
    /// member.
    /// </summary>
    public const string Name = "TextInputTypeToFormat";
}

#endregion
