/*
 * Shows one reported problem and its date in a collection view cell, filling two designer labels
 * from a ReportedProblemsCellViewModel through MvvmCross bindings declared in ApplyBindings. The
 * date is bound straight to its label. The problem text instead goes through the write-only
 * ProblemString property, so every update also marks the cell for a new layout pass.
 */
using System;

using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Views.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, and the cell's
    /// interface file must use the same name for its outlets to connect.
    /// </summary>
    [Register("ReportedProblemsCollectionViewCell")]
    public class ReportedProblemsCollectionViewCell : BaseCollectionViewCell
    {
        /// <summary>
        /// This property is write-only, so bindings can set it but nothing can read it back.
        /// SetNeedsLayout follows the text change so the label is laid out again with its new text
        /// on the next layout pass.
        /// </summary>
        public String ProblemString
        {
            set
            {
                Problems.Text = value;
                SetNeedsLayout();
            }
        }

        static ReportedProblemsCollectionViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ReportedProblemsCollectionViewCell, Ralmevik.Core.ViewModels.Cells.ReportedProblemsCellViewModel>();
            // The binding targets the ProblemString property, not the Problems label. This routes
            // every change through the setter above, so the layout refresh happens as well.
            set.Bind(this).For(nameof(ProblemString)).To(vm => vm.Problems);
            set.Bind(Date).To(vm => vm.Date);
            // The bindings declared on the set only reach the views once Apply runs.
            set.Apply();
        }

        private void SetLabelAttributedString()
        {
            var attributedString = new NSMutableAttributedString(Date.Text);

            var colour = UIColor.FromName("textPrimary");

            attributedString.AddAttribute(UIStringAttributeKey.BackgroundColor, UIColor.Clear, new NSRange(0, 20));
            attributedString.AddAttribute(UIStringAttributeKey.ForegroundColor, colour, new NSRange(0, 20));
            attributedString.AddAttribute(UIStringAttributeKey.StrikethroughStyle, NSNumber.FromNInt((nint)NSUnderlineStyle.Single), new NSRange(0, 20));
            attributedString.AddAttribute(UIStringAttributeKey.StrikethroughColor, colour, new NSRange(0, 20));
            attributedString.AddAttribute(UIStringAttributeKey.Font, UIFont.BoldSystemFontOfSize(15.0f), new NSRange(0, 20));

            Date.AttributedText = attributedString;
        }

        #region Designer Outlets

        /// <summary>
        /// The Outlet attribute lets the interface file connect these labels to the cell when it
        /// loads. The property names must match the connections there.
        /// </summary>
        [Outlet]
        UILabel Date { get; set; }

        [Outlet]
        UILabel Problems { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
