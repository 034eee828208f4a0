/*
 * Full-screen prompt asking the user to opt in to push notifications, with the app logo at the
 * left of the navigation bar. The title, subtitle and button title are bound from the view model,
 * and tapping the button runs OptInCommand. The bindings are applied inside base.ViewDidLoad.
 * After that, a title label at least 51 points tall makes ExpandTable receive the label, the image
 * and an offset.
 */
using CoreGraphics;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Reusable;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.Account;

[Register("PushNotificationPrimerViewController")]
[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class PushNotificationPrimerViewController : BaseViewController<PushNotificationPrimerViewModel>
{
    protected override bool ShowsRalmevikLogoOnNavigationBar => true;

    [Outlet]
    private UIImageView PrimerImageView { set; get; }

    [Outlet]
    private UIButton SubscribeButton { set; get; }

    [Outlet]
    private UILabel SubtitleLabel { set; get; }

    [Outlet]
    private UILabel TitleLabel { set; get; }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        var height = TitleLabel.Bounds.Height;

        if (height < 51) return;
        
        const int unclippedHeight = 100;
        // A label 120 points tall gives a difference of 20 and passes -20. One 80 points tall
        // gives -20 and passes 20. Below 51 points nothing is called.
        var difference = (int)(height - unclippedHeight);
            
        (-difference).ExpandTable(TitleLabel, PrimerImageView);
    }

    protected override void ApplyBindings()
	{
		base.ApplyBindings();
		
        var bindings = this.CreateBindingSet<PushNotificationPrimerViewController, PushNotificationPrimerViewModel>();

        bindings.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
        // Subtitle and SubscribeText are string paths, checked only when the binding resolves.
        bindings.Bind(SubtitleLabel).For(v => v.Text).To("Subtitle");
        bindings.Bind(SubscribeButton).For(v => v.BindTitle()).To("SubscribeText");
        bindings.Bind(SubscribeButton).For(v => v.BindTouchUpInside()).To(vm => vm.OptInCommand);

        bindings.Apply();
	}

	private void ReleaseDesignerOutlets ()
	{
	}
}
