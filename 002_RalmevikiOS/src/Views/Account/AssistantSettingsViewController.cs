/*
 * A list screen shown full-screen and modally inside a navigation controller. Its table uses
 * dropdown cells loaded from a nib, and a close button added to the bar on each appearance runs
 * the view model's CloseCommand. It also acts as the delegate for the Intents UI voice-shortcut
 * button and sheets. When the add button asks to present, it makes itself the sheet's delegate and
 * presents the sheet, and every finish, cancel, update or delete callback dismisses what is
 * presented. ShowLoader shows or hides the activity indicator and ignores calls made before the
 * outlet is connected.
 */
using IntentsUI;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using Ralmevik.iOS.View.Base;
using Foundation;
using Ralmevik.Core.ViewModels.Account;
using System.Collections.Generic;
using Intents;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.Views.Account;

[Register("AssistantSettingsViewController")]
[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class AssistantSettingsViewController : BaseListViewController<AssistantSettingsViewModel>, IINUIAddVoiceShortcutButtonDelegate, IINUIAddVoiceShortcutViewControllerDelegate, IINUIEditVoiceShortcutViewControllerDelegate
{
    public static string StartWaterTestActivityType;
    /// <summary>
    /// Overrides the base's table so that the list machinery drives the nib's AssistantTableView
    /// outlet.
    /// </summary>
    public override UITableView TableView => AssistantTableView;

    bool _showLoader = false;

    [Outlet]
    UIActivityIndicatorView activityIndicator { get; set; }

    [Outlet]
    UITableView AssistantTableView { get; set; }

    /// <summary>
    /// This mapping decides which cell type shows the row: Core lists the pool dropdown only.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        get
        {
                // Rows whose view model is a DropDownCellViewModel are keyed by that type's name
                // and built from the DropDownTableViewCell nib in the main bundle.
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.DropDownCellViewModel>(nameof(Ralmevik.Core.ViewModels.Cells.DropDownCellViewModel), UINib.FromName("DropDownTableViewCell", NSBundle.MainBundle));
        }
    }

    public override void ViewDidLoad()
	{
        base.ViewDidLoad();
	}

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);

        // The full-screen sheet is closed from its bar (after the base has set its items).
        AddNavigationBarItem(UIImage.FromBundle("ic_close"), ApplicationNavigationBarSide.Left, () => ViewModel.CloseCommand.Execute());
    }

    /// <summary>
    /// Called by the add-shortcut button. Setting the sheet's delegate to this controller is what
    /// routes DidFinish and DidCancel back here, so that the sheet gets dismissed.
    /// </summary>
    public void PresentAddVoiceShortcut(INUIAddVoiceShortcutViewController addVoiceShortcutViewController, INUIAddVoiceShortcutButton addVoiceShortcutButton)
    {
        addVoiceShortcutViewController.Delegate = this;
        PresentViewController(addVoiceShortcutViewController, true, null);
    }

    public void PresentEditVoiceShortcut(INUIEditVoiceShortcutViewController editVoiceShortcutViewController, INUIAddVoiceShortcutButton addVoiceShortcutButton)
    {
        // Required by interface, otherwise unused
    }

    #region INUIAddVoiceShortcutViewControllerDelegate
    /// <summary>
    /// Dismisses the sheet whether the shortcut was saved or error is set, because neither
    /// voiceShortcut nor error is inspected.
    /// </summary>
    public void DidFinish(INUIAddVoiceShortcutViewController controller, INVoiceShortcut voiceShortcut, NSError error)
    {
        DismissViewController(true, null);
    }

    public void DidCancel(INUIAddVoiceShortcutViewController controller)
    {
        DismissViewController(true, null);
    }
    #endregion INUIAddVoiceShortcutViewControllerDelegate

    #region INUIEditVoiceShortcutViewControllerDelegate
    public void DidUpdate(INUIEditVoiceShortcutViewController controller, INVoiceShortcut voiceShortcut, NSError error)
    {
        DismissViewController(true, null);
    }

    public void DidDelete(INUIEditVoiceShortcutViewController controller, NSUuid deletedVoiceShortcutIdentifier)
    {
        DismissViewController(true, null);
    }

    public void DidCancel(INUIEditVoiceShortcutViewController controller)
    {
        DismissViewController(true, null);
    }
    #endregion INUIEditVoiceShortcutViewControllerDelegate

    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }

    /// <summary>
    /// Write-only. If the activityIndicator outlet is not yet connected, the value is dropped
    /// rather than stored. Showing unhides the indicator before it starts animating, and hiding
    /// stops the animation before it hides.
    /// </summary>
    public bool ShowLoader
    {
        set
        {
            if (activityIndicator == null)
            {
                return;
            }

            if (value)
            {
                activityIndicator.Hidden = false;
                activityIndicator.StartAnimating();
            }
            else
            {
                activityIndicator.StopAnimating();
                activityIndicator.Hidden = true;
            }
        }
    }

    /// <summary>
    /// Disposes and nulls each outlet, and the null checks make a second call do nothing.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (activityIndicator != null)
        {
            activityIndicator.Dispose();
            activityIndicator = null;
        }

        if (AssistantTableView != null)
        {
            AssistantTableView.Dispose();
            AssistantTableView = null;
        }
    }
}
