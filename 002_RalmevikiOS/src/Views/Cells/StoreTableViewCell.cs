using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Enums;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Extensions.Extensions;
using Ralmevik.Extensions.iOS.Extensions;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding;
using System.Web;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class StoreTableViewCell : BaseMyStoreTableViewCell<StoreCellViewModel>
    {
    }
}
