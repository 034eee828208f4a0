using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.iOS.Views;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Core.Enums;
using Ralmevik.iOS.ValueConverters.Visibility;
using Ralmevik.Http.Services;
using Ralmevik.Core.ViewModels.Subscriptions.LogIn;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionLoginHeaderTableViewCell : View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Shows the login message from the cell view model as a single text binding.
        /// </summary>
        CellBinder world => new CellBinder(this);

        protected override void ApplyBindings()
        {
            world.Bind(InfoLabel, "Text", nameof(Core.ViewModels.Cells.SubscriptionLoginHeaderCellViewModel.Info));
        }
    }
}
