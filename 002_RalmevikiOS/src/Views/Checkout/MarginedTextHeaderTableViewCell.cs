using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Table cell for a single header label whose text and colors all come from
    /// MarginedTextHeaderCellViewModel.
    /// </summary>
    [Register("MarginedTextHeaderTableViewCell")]
    public class MarginedTextHeaderTableViewCell : BaseTableViewCell
    {
        static MarginedTextHeaderTableViewCell()
        {
        }

        /// <summary>
        /// There is no Setup override, so the label keeps the font it was given in the layout file.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<MarginedTextHeaderTableViewCell, MarginedTextHeaderCellViewModel>();
            set.Bind(TextHeaderLabel).For(v => v.Text).To(vm => vm.HeaderText);
            set.Bind(TextHeaderLabel).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion(new MvxNativeColorValueConverter());
            set.Bind(TextHeaderLabel).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(new MvxNativeColorValueConverter());
            set.Apply();
        }

        [Outlet]
        UILabel TextHeaderLabel { get; set; }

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
