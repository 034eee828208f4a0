using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Points
{
    /// <summary>
    /// The pack-a-point page the order summary pushes over itself, on the summary's own view model
    /// (whose CategoryOptions name the category): it shows the category's name as its title. It is
    /// typed to the list view models' base so that it is no screen the navigation shows for them.
    /// </summary>
    [Register(nameof(PackAPointViewController))]
    public class PackAPointViewController : BaseViewController<BaseListViewModel>
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            Title = (ViewModel as OrderSummaryViewModel)?.CategoryOptions?.CategoryName;
        }
    }
}
