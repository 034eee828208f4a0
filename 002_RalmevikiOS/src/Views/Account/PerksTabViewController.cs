/*
 * Presents the perks account as a tab, with the tab name and its off and on icons given by the
 * attribute, and lists its rows through the base list controller. Each mapping pairs a key with a
 * cell view model type and a nib. Five of the keys come from the core cell key constants: the
 * header, the perks summary, the personalized, how-to-earn and opt-in rows.
 */
using Foundation;
using Humanizer;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.DTO.Enums;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    [MvxTabPresentation(TabName = "Perks Account", TabIconName = "ic_perksaccount_off", TabSelectedIconName = "ic_perksaccount_on")]
    public class PerksTabViewController : BaseListViewController<PerksTabViewModel>
    {
        public PerksTabViewController()
        {
            
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<ManageMyAccountHeaderCellViewModel>(CoreConstants.CellKeys.ManageMyAccountHeaderCell, UINib.FromName(nameof(ManageMyAccountHeaderTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.PerksCellViewModel>(CoreConstants.CellKeys.MyPerksSummaryCell, UINib.FromName(nameof(Ralmevik.iOS.Views.Cells.PerksTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<MyPerksPersonalizedCellViewModel>(CoreConstants.CellKeys.MyPertsPersonalizedCell, UINib.FromName(nameof(MyPerksPersonalizedTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<MyPerksEarnHowToCellViewModel>(CoreConstants.CellKeys.MyPerksEarnHowToCell, UINib.FromName(nameof(MyPerksEarnHowToTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<MyPerksOptInCellViewModel>(CoreConstants.CellKeys.MyPerksOptInCell, UINib.FromName(nameof(MyPerksOptInTableViewCell), NSBundle.MainBundle));
                // Maps the header view model type and the header nib a second time, under a
                // literal key instead of a constant. Rows keyed this way get the same layout as
                // the account header row mapped first.
                yield return new CellMapping<ManageMyAccountHeaderCellViewModel>("MyPerksPoolCell", UINib.FromName(nameof(ManageMyAccountHeaderTableViewCell), NSBundle.MainBundle));
            }
        }
    }
}
