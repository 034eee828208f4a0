/*
 * Abstract generic store cell base that limits TViewModel to BaseStoreCellViewModel; its
 * ApplyBindings only calls the BaseTableViewCell version.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseStoreTableViewCell<TViewModel>
        : BaseTableViewCell
        where TViewModel : BaseStoreCellViewModel
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }
    }
}
