/*
 * Header row whose label shows HeaderText. The label's text and background colors come from color
 * strings on the view model through StringToUIColorValueConverter. The base binding step runs
 * before the set is built.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.MetaResponses;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Checkout;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Views.Cells;
using MarginedTextHeaderViewModel = Ralmevik.Core.ViewModels.Cells.MarginedTextHeaderCellViewModel;

namespace Ralmevik.iOS.Views.Checkout
{
    [Register("MarginedTextHeaderTableViewCell")]
    public class MarginedTextHeaderTableViewCell : BaseTableViewCell
    {
        static MarginedTextHeaderTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<MarginedTextHeaderTableViewCell, MarginedTextHeaderViewModel>();
            set.Bind(TextHeaderLabel).For(v => v.Text).To(vm => vm.HeaderText);
            // The text and background colors are set on the label itself, not on the cell.
            set.Bind(TextHeaderLabel).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(TextHeaderLabel).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Apply();
        }

        [Outlet]
        UILabel TextHeaderLabel { get; set; }

        /// <summary>
        /// Disposes and clears the label outlet when set, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (TextHeaderLabel != null)
            {
                TextHeaderLabel.Dispose();
                TextHeaderLabel = null;
            }
        }
    }
}
