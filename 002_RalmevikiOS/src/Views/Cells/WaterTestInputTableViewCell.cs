/*
 * Table cell where the user enters one water test reading. A coloured strip and an abbreviation
 * identify the test; labels give its title, range, unit text and an optional note; and a text
 * field takes the value. Setup draws the rounded border and rounds the strip, then ApplyBindings
 * ties everything to WaterTestingInputCellViewModel. The error label's text and its visibility are
 * bound separately, to ErrorMessage and IsInvalid, so the message shows only while the view model
 * marks the entry invalid.
 */
using CoreAnimation;
using CoreGraphics;
using Prisatix.MAUI.Abstractions;
using Foundation;
using Ralmevik.Core.Enum;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.Validation;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.ViewModels;
using Ralmevik.iOS.Views.Base;
using MvvmCross.ViewModels;
using UIKit;
using static UIKit.UIControl;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestInputTableViewCell")]
    public class WaterTestInputTableViewCell : BaseEntryTableViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestInputTableViewCell()
        {
            System.Diagnostics.Debug.WriteLine("WaterTestInputTableViewCell registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            // The layer takes a CGColor, not a UIColor, so the converted colour is unwrapped here.
            BorderView.Layer.BorderColor = ColorUtil.HexToColor(ColorUtil.SilverChalice).CGColor;
            // A 1-point border with 8-point corners frames the entry area.
            BorderView.Layer.BorderWidth = 1;
            BorderView.Layer.CornerRadius = 8;
            // The small radius suits a thin strip; a 3-point-wide strip, for example, would get
            // fully round ends.
            StripView.Layer.CornerRadius = 1.5f;
            TestNote.TextColor = UIColor.FromHex(ColorDefaults.RolledStone);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestInputTableViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestingInputCellViewModel>();

            // When TestColor cannot be converted, the strip falls back to the Risk4 colour.
            set.Bind(StripView).For(c => c.BackgroundColor).To(vm => vm.TestColor).WithConversion(new BackgroundCodeRiskColorValueConverter(), UIColor.FromHex(ColorDefaults.Risk4));
            // The abbreviation, range, title and PPM labels are display-only and receive text
            // straight from the view model.
            set.Bind(TestAbbreviationLabel).For(l => l.Text).To(vm => vm.TestAbbreviation);
            // Visible on the stack view shows or hides the whole note container according to
            // ShowNote.
            set.Bind(TestNoteContainer).For("Visible").To(vm => vm.ShowNote);
            set.Bind(TestNote).For(l => l.Text).To(vm => vm.TestNote);
            set.Bind(TestRangeLabel).For(l => l.Text).To(vm => vm.TestRange);
            set.Bind(TestTitleLabel).For(l => l.Text).To(vm => vm.TestTypeText);
            set.Bind(PPMLabel).For(l => l.Text).To(vm => vm.PPMText);

            // This binding carries the text the user types back to Value.
            set.Bind(EntryTextField).For(l => l.Text).To(vm => vm.Value);
            // The accessibility label reuses the test type text, so VoiceOver says which test the
            // field is for.
            set.Bind(EntryTextField).For(l => l.AccessibilityLabel).To(vm => vm.TestTypeText);
            // HintText appears as the placeholder while the field is empty.
            set.Bind(EntryTextField).For(l => l.Placeholder).To(vm => vm.HintText);
            // A value outside the test's range shows the test's error message under the entry.
            set.Bind(ErrorLabel).For(l => l.Text).To(vm => vm.ErrorMessage);
            // Showing the error label depends only on IsInvalid, whatever ErrorMessage holds.
            set.Bind(ErrorLabel).For("Visible").To(vm => vm.IsInvalid);

            set.Apply();
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Disposes each outlet and clears it so a second call does nothing. TestTitleContainer
        /// is released but never bound here.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if(BorderView != null)
            {
                BorderView.Dispose();
                BorderView = null;
            }
            if(EntryTextField != null)
            {
                EntryTextField.Dispose();
                EntryTextField = null;
            }
            if(ErrorLabel != null)
            {
                ErrorLabel.Dispose();
                ErrorLabel = null;
            }
            if(PPMLabel != null)
            {
                PPMLabel.Dispose();
                PPMLabel = null;
            }
            if(StripView != null)
            {
                StripView.Dispose();
                StripView = null;
            }
            if(TestAbbreviationLabel != null)
            {
                TestAbbreviationLabel.Dispose();
                TestAbbreviationLabel = null;
            }
            if(TestNote != null)
            {
                TestNote.Dispose();
                TestNote = null;
            }
            if(TestNoteContainer != null)
            {
                TestNoteContainer.Dispose();
                TestNoteContainer = null;
            }
            if(TestRangeLabel != null)
            {
                TestRangeLabel.Dispose();
                TestRangeLabel = null;
            }
            if(TestTitleContainer != null)
            {
                TestTitleContainer.Dispose();
                TestTitleContainer = null;
            }
            if(TestTitleLabel != null)
            {
                TestTitleLabel.Dispose();
                TestTitleLabel = null;
            }
        }
        [Outlet]
        UILabel TestTitleLabel {get;set;}
        [Outlet]
        UIView TestTitleContainer {get;set;}
        [Outlet]
        UILabel TestRangeLabel {get;set;}
        [Outlet]
        UIStackView TestNoteContainer {get;set;}
        [Outlet]
        UILabel TestNote {get;set;}
        [Outlet]
        UILabel TestAbbreviationLabel {get;set;}
        [Outlet]
        UIView StripView {get;set;}
        [Outlet]
        UILabel PPMLabel {get;set;}
        [Outlet]
        UILabel ErrorLabel {get;set;}
        [Outlet]
        FormatTextField EntryTextField {get;set;}
        [Outlet]
        UIView BorderView {get;set;}
        #endregion
    }

}
