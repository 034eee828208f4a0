/*
 * Shows member deals through the list base class. One mapping ties each
 * MemberDealListCellViewModel in the list to a MemberDealListTableViewCell, and ViewDidLoad labels
 * the table for accessibility.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.Core.ViewModels.Rewards.ItemViewModel;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells.Rewards;
using Newtonsoft.Json;
using UIKit;

namespace Ralmevik.iOS.Views.Rewards;

/// <summary>
/// Lists member deals as tiles.
/// </summary>
public class MemberDealListViewController : BaseListViewController<MemberDealListViewModel>
{
    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
    {
        new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.MemberDealListCellViewModel, Ralmevik.iOS.Views.Cells.MemberDealListTableViewCell>()
    };

    public MemberDealListViewController() { }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // VoiceOver reads this label, and UI tests can look the table up by it.
        TableView.AccessibilityLabel = "TableView";
    }
}
