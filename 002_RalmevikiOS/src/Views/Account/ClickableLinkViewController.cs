/*
 * A modal dialog whose message, apology text, button title and button command are bound from
 * ClickableLinkViewModel. A ClickableLabel carrying the support e-mail address is added in code. A
 * tap on that label checks whether the system can open a mailto: URL. If it can, the system mail
 * handler is asked to open it; if not, the messaging plugin composes a mail to the same address.
 * The controller's touch-end override is empty, so those touches stop at this controller.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Account;

[MvxModalDialogPresentation]
[Register (nameof(ClickableLinkViewController))]
public class ClickableLinkViewController : BaseViewController<ClickableLinkViewModel>
{
    // Hyperlink clickable label
    private ClickableLabel? _label;
    private UITapGestureRecognizer? tapRecognizer;
    /// <summary>
    /// The support address from the shared strings. Each mail path below uses this field, whatever
    /// address is passed in.
    /// </summary>
    string Email = Ralmevik.Core.Tools.Strings.Customer_Care_Email;

    [Outlet]
    UIView AlertiDialogView { get; set; }

    [Outlet]
    UILabel AlertMsg { get; set; }

    [Outlet]
    RoundedCornerButton OkButton { get; set; }

    [Outlet]
    UILabel SorryMsgLabel { get; set; }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ClickableLinkViewController, ClickableLinkViewModel>();
        set.Bind(AlertMsg).For(v => v.Text).To(vm => vm.Title);
        set.Bind(SorryMsgLabel).For(v => v.Text).To(vm => vm.SorryMsg);
        // SorryMsgVisibility is true when the text should show, so the converter inverts it to
        // drive Hidden.
        set.Bind(SorryMsgLabel).For(v => v.Hidden).To(vm => vm.SorryMsgVisibility).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
        // The title is bound by its name, and the untargeted Bind on the next line attaches the
        // button's default tap binding to ActionCommand.
        set.Bind(OkButton).For("Title").To(vm => vm.ActionTitle);
        set.Bind(OkButton).To(vm => vm.ActionCommand);
        set.Apply();
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // The support e-mail link sits in the dialog view.
        _label = new ClickableLabel();
        _label.Email = Email;
        AlertiDialogView.AddSubview(_label);
        // UILabel ignores touches by default, so interaction must be enabled for the tap
        // recognizer to fire.
        _label.UserInteractionEnabled = true;
        _label.Tag = 101;

        // Add tap gesture recognizer
        tapRecognizer = new UITapGestureRecognizer(HandleEmailTap);
        _label.AddGestureRecognizer(tapRecognizer);
    }

    private void HandleEmailTap()
    {
        OpenEmail(Email);
    }

    private void OpenEmail(string emailAddress)
    {
        var emailUrl = new NSUrl($"mailto:{emailAddress}");
        // Chooses the path. When mailto: can be opened, the system mail handler is used; otherwise
        // the messaging plugin sends through its own e-mail service.
        if (UIApplication.SharedApplication.CanOpenUrl(emailUrl))
        {
            OpenEmailClient(Email);
        }
        else
        {
            OnEmailTapped(Email);
        }
    }

    void OpenEmailClient(string email)
    {
        string mailto = "mailto:" + email;
        try
        {
            if (UIApplication.SharedApplication.CanOpenUrl(new NSUrl(mailto)))
            {
                // OpenUrl completes asynchronously. Its callback only writes to the console on
                // failure, and the user is not told.
                UIApplication.SharedApplication.OpenUrl(new NSUrl(mailto), new UIApplicationOpenUrlOptions(), (success) =>
                {
                    if (!success)
                    {
                        // Handle failure to open the email app
                        Console.WriteLine("Failed to open email app.");
                    }
                });
            }
        }
        catch (Exception)
        {

            throw;
        }
        
    }

    private void OnEmailTapped(string email)
    {
        // Builds a message addressed to the support address only, with no subject or body.
        var emailClient = Plugin.Messaging.CrossMessaging.Current.EmailMessenger;
        emailClient.SendEmail(new Plugin.Messaging.EmailMessageBuilder().To(email).Build());
    }

    /// <summary>
    /// Left empty and without a call to base, so touches that end on this controller's view are not
    /// passed further up the responder chain.
    /// </summary>
    public override void TouchesEnded(NSSet touches, UIEvent evt)
    {
    }

    public override void DidReceiveMemoryWarning()
    {
        base.DidReceiveMemoryWarning();
    }

    /// <summary>
    /// Disposes and nulls each outlet, and the null checks make repeated calls do nothing.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (AlertiDialogView != null)
        {
            AlertiDialogView.Dispose();
            AlertiDialogView = null;
        }

        if (AlertMsg != null)
        {
            AlertMsg.Dispose();
            AlertMsg = null;
        }

        if (OkButton != null)
        {
            OkButton.Dispose();
            OkButton = null;
        }

        if (SorryMsgLabel != null)
        {
            SorryMsgLabel.Dispose();
            SorryMsgLabel = null;
        }
    }
}
