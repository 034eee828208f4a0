using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Table cell for a rounded button with a title, bound to RoundedTitleButtonCellViewModel.
    /// </summary>
    [Register("RoundedTitleButtonTableViewCell")]
    public class RoundedTitleButtonTableViewCell : BaseTableViewCell
    {
        static RoundedTitleButtonTableViewCell()
        {
        }

        /// <summary>
        /// Write-only setter that goes straight to the button layer; it does not set ClipsToBounds,
        /// so subviews may still draw past the corners.
        /// </summary>
        public int CornerRadius
        {
            set { Button.Layer.CornerRadius = value; }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<RoundedTitleButtonTableViewCell, RoundedTitleButtonCellViewModel>();
            set.Bind(Root).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(new MvxNativeColorValueConverter());
            set.Bind(Title).For(v => v.Text).To(vm => vm.Title);
            set.Bind(Button).For(v => v.BindTitle()).To(vm => vm.ButtonTitle);
            set.Bind(Button).To(vm => vm.ButtonCommand);
            set.Bind(Seperator).For(v => v.BindVisible()).To(vm => vm.ShowSeperator);
            set.Apply();
        }

        [Outlet]
        UIButton Button { get; set; }

        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UIView Seperator { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (Button != null)
            {
                Button.Dispose();
                Button = null;
            }

            if (Root != null)
            {
                Root.Dispose();
                Root = null;
            }

            if (Seperator != null)
            {
                Seperator.Dispose();
                Seperator = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
