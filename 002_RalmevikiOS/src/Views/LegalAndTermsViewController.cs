using System.Collections.Generic;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views;

public class LegalAndTermsViewController : BaseListViewController<LegalAndTermsViewModel>
{
    public LegalAndTermsViewController() { }

    /// <summary>
    /// The link rows are Core's icon cards, shown here with the icon card cell; the banner and
    /// the version row use the cells named after them.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.IconCardCellViewModel, Ralmevik.iOS.Views.Cells.IconCardTableViewCell>()
    };
}
