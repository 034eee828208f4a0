/*
 * Shows one applied gift card in a table view cell: issuer, balance, amount applied, a converted
 * expiration date, and a remove button wired to the view model's RemoveCommand. GiftCardTender is
 * only an alias for GiftCardDetailCellViewModel, which is the type the binding expressions read
 * from.
 */
using Foundation;
using UIKit;

using Ralmevik.Core.Constants;
using Ralmevik.Core.Model.Cart.CartSummary;
using Ralmevik.Core.Util;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using GiftCardTender = Ralmevik.Core.ViewModels.Cells.GiftCardDetailCellViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(GiftCardDetailTableViewCell))]
    public class GiftCardDetailTableViewCell : BaseTableViewCell
    {
        static GiftCardDetailTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<GiftCardDetailTableViewCell, GiftCardTender>();

            // The fallback text is looked up once, when ApplyBindings runs, using the key
            // "RemoveTitle" that nameof yields.
            set.Bind(Remove).For(v => v.BindTitle()).To(vm => vm.DeleteButtonContent.Title)
               .WithGetLocalizationFallback(this.GetLocalizedString(nameof(Resources.MyCartTermsCellResources.RemoveTitle)));
            // The remove button takes the gift card off the order.
            set.Bind(Remove).To(vm => vm.RemoveCommand);

            // The issuer, balance and applied amount are shown as the view model supplies them,
            // with no converter or formatting in the cell.
            set.Bind(CardIssuer).For(v => v.Text).To(vm => vm.CardIssuer);
            set.Bind(Balance).For(v => v.Text).To(vm => vm.Balance);
            set.Bind(Applied).For(v => v.Text).To(vm => vm.Applied);

            // The nested path reads ExpirationDate through GiftCardInfo, and the date passes
            // through GiftCardExpirationDateConverter before it reaches the label's text.
            set.Bind(ExpirationDate)
               .For(v => v.BindText())
               .To(vm => vm.GiftCardInfo.ExpirationDate)
               .WithConversion(new GiftCardExpirationDateConverter());

            set.Apply();
        }

        [Outlet]
        UILabel Applied { get; set; }

        [Outlet]
        UILabel Balance { get; set; }

        [Outlet]
        UILabel CardIssuer { get; set; }

        [Outlet]
        UILabel ExpirationDate { get; set; }

        [Outlet]
        UIButton Remove { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (Applied != null)
            {
                Applied.Dispose();
                Applied = null;
            }

            if (Balance != null)
            {
                Balance.Dispose();
                Balance = null;
            }

            if (CardIssuer != null)
            {
                CardIssuer.Dispose();
                CardIssuer = null;
            }

            if (ExpirationDate != null)
            {
                ExpirationDate.Dispose();
                ExpirationDate = null;
            }

            if (Remove != null)
            {
                Remove.Dispose();
                Remove = null;
            }
        }
    }
}
