using Ralmevik.Core.ViewModels.Subscriptions.Cells.Deliver;
using Ralmevik.iOS.Constants;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionDeliverOneTimeTableViewCell : Ralmevik.iOS.Views.Base.BaseSubscriptionDeliverTableViewCell
    {
    }
}
