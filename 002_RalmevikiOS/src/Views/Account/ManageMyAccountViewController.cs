using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Account management list; all behaviour comes from the base list controller. Its link rows
    /// are icon cards, its button rows (find a store, sign out) button cells and its store card a
    /// store cell.
    /// </summary>
    public class ManageMyAccountViewController : BaseListViewController<ManageMyAccountViewModel>
    {
        public override System.Collections.Generic.IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.TextRightArrowCellViewModel, Ralmevik.iOS.Views.Cells.IconCardTableViewCell>();
                yield return new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.TextCenterCellViewModel, Ralmevik.iOS.Views.Cells.CenterButtonTableViewCell>();
                yield return new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.LabelButtonCellViewModel, Ralmevik.iOS.Views.Cells.TitleButtonTableViewCell>();
                yield return new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.StoreDetailHeaderCellViewModel, Ralmevik.iOS.Views.Cells.StoreTableViewCell>();
            }
        }

        public ManageMyAccountViewController()
        {

        }
    }
}
