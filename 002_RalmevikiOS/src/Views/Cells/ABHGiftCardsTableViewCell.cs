/*
 * Table cell that shows one line of text. ApplyBindings runs the base binding step first. It then
 * binds the ABHCreditsExpriryLabel outlet's Text to the view model's ABHTitleText.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.LoyalityPoints;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ABHGiftCardsTableViewCell")]
    public class ABHGiftCardsTableViewCell : BaseTableViewCell
    {
        static ABHGiftCardsTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ABHGiftCardsTableViewCell, ABHGiftCardsCellViewModel>();
            set.Bind(ABHCreditsExpriryLabel).For(v => v.Text).To(vm => vm.ABHTitleText);
            set.Apply();
        }

        [Outlet]
        UILabel ABHCreditsExpriryLabel { get; set; }

        /// <summary>
        /// Disposes the label outlet and clears the reference. The null check means a repeated call
        /// finds nothing left to dispose.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ABHCreditsExpriryLabel != null)
            {
                ABHCreditsExpriryLabel.Dispose();
                ABHCreditsExpriryLabel = null;
            }
        }
    }
}
