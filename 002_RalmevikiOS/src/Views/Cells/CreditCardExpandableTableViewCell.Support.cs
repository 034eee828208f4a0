// The converters the card cell names as its own nested types and the Expanded setter's two
// steps.
using System;
using CoreGraphics;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class CreditCardExpandableTableViewCell
    {
        /// <summary>Shows the view while the value is true (or a non-empty text); takes it out while not.</summary>
        public class BoolToGoneConverter : MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter
        {
        }

        /// <summary>Takes the view out while the value is true; shows it while false.</summary>
        public class BoolToInvertedGoneConverter : MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter
        {
        }

        /// <summary>Takes the view out while the value is true; shows it while false.</summary>
        public class InverseBoolToGoneConverter : MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter
        {
        }

        /// <summary>For Hidden: true while the value is false.</summary>
        public class BoolToInvertedVisibilityConverter : MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter
        {
        }

        /// <summary>The chevron turns up and the option list lays out again.</summary>
        private void ToggleExpanded()
        {
            Chevron.Transform = CGAffineTransform.MakeRotation((nfloat)Math.PI);
            OptionTable.ReloadData();
            LayoutIfNeeded();
        }

        /// <summary>The chevron turns back down.</summary>
        private void ToggleCollapsed()
        {
            Chevron.Transform = CGAffineTransform.MakeIdentity();
            LayoutIfNeeded();
        }
    }
}
