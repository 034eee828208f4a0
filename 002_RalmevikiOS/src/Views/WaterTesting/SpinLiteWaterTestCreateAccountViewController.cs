/*
 * Full-screen modal account creation form for the water test. LoadView lays a transparent button
 * over the whole view. Tapping it opens a selection popup for the view model's DropDownList and
 * disables the button until the popup returns. ApplyBindings also watches the view model: a new
 * DropDownList reloads the table, and a new AddressRef scrolls row 2 of section 0 to the top. A
 * close request with true asks whether to abandon the registration and closes only if the user
 * chooses to leave.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using System.Collections.Generic;
using System.Threading.Tasks;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public class SpinLiteWaterTestCreateAccountViewController : BaseListViewController<SpinLiteWaterTestCreateAccountViewModel>
    {
        /// <summary>
        /// Created in LoadView. ApplyBindings attaches its tap handler, so the button must exist by
        /// then.
        /// </summary>
        private UIButton _anchorButton;
        public SpinLiteWaterTestCreateAccountViewController()
        {
        }

        /// <summary>
        /// Row view model types for the form, each paired with its cell. Repeated pairs name the
        /// same cell.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<CaptionedHeaderCellViewModel, CaptionedHeaderCell>();
                yield return new CellMapping<DropDownCellViewModel, DropDownTableViewCell>();
                yield return new CellMapping<EntryCellViewModel, EntryTableViewCell>();
                yield return new CellMapping<PasswordEntryCellViewModel, PasswordEntryTableViewCell>();
                yield return new CellMapping<CreateAccountHeaderCellViewModel, CreateAccountHeaderTableViewCell>();
                yield return new CellMapping<ToggleCellViewModel,ToggleTableViewCell>();
                yield return new CellMapping<AforeHeadingCellViewModel, AforeHeadingCell>();
                yield return new CellMapping<AforeSubheadingCellViewModel, AforeSubheadingCell>();
                yield return new CellMapping<ToggleCellViewModel, ToggleTableViewCell>();
                yield return new CellMapping<PasswordRequirementCellViewModel, PasswordRequirementTableViewCell>();
                yield return new CellMapping<ToggleCellViewModel, ToggleTableViewCell>();
                yield return new CellMapping<ToggleCellViewModel, ToggleTableViewCell>();
                yield return new CellMapping<PrivacyPolicyCellViewModel, PrivacyPolicyTableViewCell>();
                yield return new CellMapping<MessageCellViewModel, MessageTableViewCell>();
                yield return new CellMapping<CreateAccountHeaderCellViewModel, CreateAccountHeaderTableViewCell>();
                yield return new CellMapping<PrivacyPolicyCellViewModel, PrivacyPolicyTableViewCell>();
            }
        }

        public override void LoadView()
        {
            base.LoadView();

            // The 1 by 1 frame is only a starting size. With autoresizing turned off, the
            // constraints from StretchLayout decide the final frame.
            _anchorButton = new UIButton(new CGRect(0, 0, 1, 1))
            {
                BackgroundColor = UIColor.Clear,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            View.AddSubview(_anchorButton);
            _anchorButton.StretchLayout(parentView: View);

            // Both states use clear colours, so the full-size button stays invisible even while
            // pressed.
            _anchorButton.SetBackgroundColor(UIColor.Clear, forState: UIControlState.Normal);
            _anchorButton.SetBackgroundColor(UIColor.Clear.ColorWithAlpha(0.90f), forState: UIControlState.Highlighted);
        }
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            _anchorButton.TouchUpInside += async (sender, args) =>
            {
                // The button stays disabled while the popup is open, so repeated taps cannot open
                // a second popup.
                _anchorButton.Enabled = false;
                await this.ShowSelectionPopupAndWaitForSelection(ViewModel.DropDownList);
                _anchorButton.Enabled = true;
            };

            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.DropDownList))
                {
                    // A new DropDownList reloads every row so the cells pick up the changed list.
                    TableView.ReloadData();
                }

                if (args.PropertyName == nameof(ViewModel.AddressRef))
                {
                    // Waits 1 ms on a thread-pool task, then scrolls on the main thread as UIKit
                    // requires. Section 0 must have at least three rows for index 2 to exist.
                    _ = new TaskFactory().StartNew(async () =>
                    {
                        await Task.Delay(1);
                        InvokeOnMainThread(() => TableView.ScrollToRow(NSIndexPath.FromRowSection(2, 0), UITableViewScrollPosition.Top, true));
                    });
                }
            };

            // Handle back navigation event with custom logic
            ViewModel.CloseRequested += (sender, e) =>
            {
                // A close request carrying false does nothing here.
                if(e)
                {
                    var installRequest = new MvvmCross.ViewModels.MvxMessageBoxRequest
                    {
                        Title = TextHelper.getLocalizedText("INTERFACE_TEXT_WATER_TEST_ABANDON_NEW_POOL_REGISTRATION_TEXT"),
                        Message = TextHelper.getLocalizedText("PENDING_AFORE_REGISTRY_EXIT"),
                        PositiveButtonText = TextHelper.getLocalizedText("INTERFACE_TEXT_BACK_TO_EDITING"),
                        NegativeButtonText = TextHelper.getLocalizedText("INTERFACE_TEXT_WATER_TEST_ABANDON_NEW_POOL_REGISTRATION_TEXT"),
                    };

                    // The dialog is shown from a started task. The handler itself returns at once.
                    _ = new TaskFactory().StartNew(async () =>
                    {
                        await Task.Delay(1);
                        // The positive button keeps editing; the negative one accepts leaving.
                        ViewModel.AcceptBackNavigation = !await this.ShowMessageBoxAndWaitForSelection(installRequest);
                        // Example: choosing "back to editing" returns true, so
                        // AcceptBackNavigation is false and the form stays. Choosing abandon
                        // returns false, so it is true and CloseVC runs.
                        if(ViewModel.AcceptBackNavigation) ViewModel.CloseVC();

                    });
                }
            };
        }
        
    }
}
