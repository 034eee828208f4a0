/*
 * Collection cell that lists warranty plan options as ProductWarrantyCellViewModel items. It
 * carries a login-prompt flag and a login command, built from the options, the user's login state
 * and that command. It also exposes protection-plan text and a command for selecting an item.
 */
using System.Collections.Generic;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

public class ProductWarrantiesCellViewModel : BaseCollectionCellViewModel<ProductWarrantyCellViewModel> {
    private bool _showLoginPrompt;
    private readonly IMvxAsyncCommand _loginCommand;
    public IMvxAsyncCommand LoginCommand { get; }

    /// <summary>
    /// Reads and writes _showLoginPrompt directly, with no other work in the setter.
    /// </summary>
    public bool ShowLoginPrompt {
        get => _showLoginPrompt;
        set { _showLoginPrompt = value; }
    }

    private IMvxCommand<ProductWarrantyCellViewModel> _itemSelectedCommand;

    public string ProtectionPlanText { get; }

    public IMvxCommand<ProductWarrantyCellViewModel> ItemSelectedCommand { get; }

    public ProductWarrantiesCellViewModel(List<Option> options, bool isUserLoggedIn, IMvxAsyncCommand loginCommand) {
    }

    /// <summary>
    /// Private handler that takes the chosen warranty cell.
    /// </summary>
    private void DoSelectItem(ProductWarrantyCellViewModel item) {
    }
}
