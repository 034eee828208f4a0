/*
 * Displays a single order-summary heading: the Title label follows the view model's Title property
 * once the binding set is applied in ApplyBindings.
 */
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Infrastructure;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;
public partial class OrderSummaryTitleTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
        var set = this.CreateBindingSet<OrderSummaryTitleTableViewCell, Core.ViewModels.Cells.OrderSummaryTitleCellViewModel>();
        set.Bind(Title).To(x => x.Title);
        set.Apply();
    }
}
