using System.Collections.Generic;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views;

public class LegalAndTermsViewController : BaseListViewController<LegalAndTermsViewModel>
{
    public LegalAndTermsViewController() { }

    /// <summary>
    /// The model type is the generic ContentCellModel, shown here with the hyperlink text cell.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<TextWithHyperlinkCell, ContentCellModel>()
    };
}
