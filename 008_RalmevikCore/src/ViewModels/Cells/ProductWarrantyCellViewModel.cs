/*
 * Cell model for one warranty plan option, wrapping a Salesforce OptionValue. It adds selection,
 * login-prompt, secondary-text and free-perk visibility flags, a price held as a pair of strings,
 * and join-button and secondary text. The class is partial, so its members combine with any other
 * part at compile time.
 */
using System;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using DTO_Salesforce = Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class ProductWarrantyCellViewModel : BaseCellViewModel {
    /// <summary>
    /// Each of these fields backs one public property that reads and writes it directly:
    /// IsSelected, ShowLoginPrompt, IsSecondaryTextVisible, ShowFreePerkShows, PriceText and Plan.
    /// </summary>
    private bool _showLoginPrompt;
    private DTO_Salesforce.OptionValue _plan;
    private readonly IMvxAsyncCommand _loginCommand;
    private bool _isSelected;
    private bool _isSecondaryTextVisible;
    private bool _showFreePerkShows;
    private Tuple<string, string> _priceText;

    public string SecondaryText { get; }
    public string JoinButtonText { get; }
    public IMvxAsyncCommand LoginCommand { get; }
    public bool ShowLoginPrompt {
        get => _showLoginPrompt;
        set { _showLoginPrompt = value; }
    }

    public bool IsSelected {
        get => _isSelected;
        set { _isSelected = value; }
    }

    public bool IsSecondaryTextVisible {
        get => _isSecondaryTextVisible;
        set { _isSecondaryTextVisible = value; }
    }

    public bool ShowFreePerkShows {
        get => _showFreePerkShows;
        set { _showFreePerkShows = value; }
    }

    /// <summary>
    /// Holds two strings as Item1 and Item2. The setter stores the tuple as given, including null.
    /// </summary>
    public Tuple<string, string> PriceText {
        get => _priceText;
        set { _priceText = value; }
    }

    /// <summary>
    /// The setter is private, so only this class can replace the plan once it is set.
    /// </summary>
    public DTO_Salesforce.OptionValue Plan {
        get { return _plan; }
        private set { _plan = value; }
    }

    /// <summary>
    /// Takes the plan, the login command, whether the user is logged in, and the initial selection
    /// state.
    /// </summary>
    public ProductWarrantyCellViewModel(DTO_Salesforce.OptionValue plan, IMvxAsyncCommand loginCommand, bool isUserLoggedIn, bool isSelected) {

    }
}
