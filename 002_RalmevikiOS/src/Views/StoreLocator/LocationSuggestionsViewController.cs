using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Tools.Helpers;
using System.Collections.Generic;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Views.Cells;
using Ralmevik.iOS.Tools.Views;
using Ralmevik.SAL.ClientFramework.Data.Location;
using Foundation;
using static System.Net.Mime.MediaTypeNames;
using Application = UIKit.UIApplication;
using UrlOptions = UIKit.UIApplicationOpenUrlOptions;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using Microsoft.Maui.Platform;
using Ralmevik.Core.Constants;
using static CoreFoundation.DispatchSource;

namespace Ralmevik.iOS.Views.StoreLocator;

/// <summary>
/// Suggestion list. Plain typeahead rows use an empty-string item type, while store rows use the
/// pickup store item type.
/// </summary>
public class LocationSuggestionsViewController : BaseListViewController<LocationSuggestionsViewModel>
{
    /// <summary>
    /// An item whose type is the empty string falls to the TypeaheadItem cell, so store items must
    /// always carry their own type.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
    {
        new CellMapping<TypeaheadItem>(string.Empty),
        new PickupStoreCellMapping(PickupStoreTypeaheadItem.ITEM_TYPE)
    };
    public LocationSuggestionsViewController() : base() { }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }
}
