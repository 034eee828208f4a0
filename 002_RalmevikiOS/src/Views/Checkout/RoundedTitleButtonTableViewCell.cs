/*
 * Row with a title label and a button, both styled from color strings on the view model.
 * ApplyBindings sets the root's background and tint, and the button's background, tint, title,
 * command and visibility. It also binds the title's HTML-formatted text and color and the
 * separator's visibility. CornerRadius is write-only and writes straight to the button's layer.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Checkout;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.Views.Cells;
using RoundedCornerButtonViewModel = Ralmevik.Core.ViewModels.Cells.RoundedTitleButtonCellViewModel;

namespace Ralmevik.iOS.Views.Checkout
{
    [Register("RoundedTitleButtonTableViewCell")]
    public class RoundedTitleButtonTableViewCell : BaseTableViewCell
    {
        static RoundedTitleButtonTableViewCell()
        {
        }

        /// <summary>
        /// Write-only: assigning 8, for example, sets Button.Layer.CornerRadius to 8 points. There
        /// is no getter, so a binding can only push values into it.
        /// </summary>
        public int CornerRadius
        {
            set { Button.Layer.CornerRadius = value; }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<RoundedTitleButtonTableViewCell, RoundedCornerButtonViewModel>();
            set.Bind(Root).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Root).For(v => v.TintColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Button).For(v => v.BackgroundColor).To(vm => vm.ButtonBackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            // ButtonColor drives both the title label's text color and the button's tint, so the
            // two always match.
            set.Bind(Title).For(v => v.TextColor).To(vm => vm.ButtonColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Title).For(v => v.AttributedText).To(vm => vm.Title).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            set.Bind(Button).For(v => v.TintColor).To(vm => vm.ButtonColor).WithConversion(StringToUIColorValueConverter.Instance);
            // ButtonHidden passes through InverseBoolWithConvertion before it reaches the button's
            // Hidden property.
            set.Bind(Button).For(v => v.Hidden).To(vm => vm.ButtonHidden).WithConversion(InverseBoolWithConvertion.Instance);
            // The button shows its title and runs the row's command; the separator follows the row.
            set.Bind(Button).For(v => v.BindTitle()).To(vm => vm.ButtonTitle);
            set.Bind(Button).To(vm => vm.ButtonCommand);
            // BindVisible is the opposite sense of Hidden: ShowSeperator true shows the separator
            // and false hides it.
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

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so a repeated call disposes
        /// nothing.
        /// </summary>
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
