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
        // The title is passed through the Identity converter, so the label shows vm.Title as it
        // is.
        var set = this.CreateBindingSet<OrderSummaryTitleTableViewCell, OrderTitleCellViewModel>();
        set.BindTextTraditional(Title, Converters.Identity, x => x.Title);
        set.Apply();
    }
}
