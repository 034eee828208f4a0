/*
 * Abstract store cell base that adds nothing beyond BaseStoreTableViewCell; ApplyBindings only
 * calls the base.
 */
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseMyStoreTableViewCell<TViewModel>
        : BaseStoreTableViewCell<TViewModel>
        where TViewModel : BaseStoreCellViewModel
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }
    }
}
