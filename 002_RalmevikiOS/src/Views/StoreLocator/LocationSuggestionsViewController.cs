/*
 * Lists the places a location search found, one row per suggestion. The base list controller
 * builds the table and fills it from the view model. This controller only supplies the mapping
 * that draws each LocationSuggestionCellViewModel with a LocationSuggestionTableViewCell.
 */
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Core.ViewModels.Cells;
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
/// Suggestion list: one row a place the search found.
/// </summary>
public class LocationSuggestionsViewController : BaseListViewController<LocationSuggestionsViewModel>
{
    /// <summary>
    /// The view model lists one LocationSuggestionCellViewModel a suggestion.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
    {
        new CellMapping<LocationSuggestionCellViewModel, Ralmevik.iOS.Views.Cells.LocationSuggestionTableViewCell>()
    };
    /// <summary>
    /// The parameterless constructor lets the presenter create the controller in code.
    /// </summary>
    public LocationSuggestionsViewController() : base() { }

    /// <summary>
    /// Adds nothing to loading; all setup at this point is left to the base list controller.
    /// </summary>
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }
}
