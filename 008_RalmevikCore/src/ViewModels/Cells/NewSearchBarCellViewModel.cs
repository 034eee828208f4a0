/*
 * Backs a search bar header whose title, image and two visibility flags notify bound views when
 * set. The search-bar and back-button commands are created on first read around OnSearchBarCommand
 * and OnBackButtonCommand. The view-cart command is whichever one the constructor received.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class NewSearchBarCellViewModel : BaseCellViewModel
{
    string _title;
    bool _backArrowVisible;
    bool _searchImageVisible;
    string _imageSource;
    IMvxCommand _searchBarCommand;
    IMvxCommand _onBackButtonClickCommand;
    IMvxAsyncCommand _viewCartCommand;
    private Func<Task> OnBackButtonClicked { get; set; }
    /// <summary>
    /// Callers may replace the tap handler after construction but cannot read it back.
    /// </summary>
    public Func<Task> OnSearchBarTapped { private get; set; }

    public string Title
    {
        get => _title;
        set { _title = value; RaisePropertyChanged(() => Title); }
    }

    public bool BackArrowVisible
    {
        get => _backArrowVisible;
        set { _backArrowVisible = value; RaisePropertyChanged(() => BackArrowVisible); }
    }

    public bool SearchImageVisible
    {
        get => _searchImageVisible;
        set { _searchImageVisible = value; RaisePropertyChanged(() => SearchImageVisible); }
    }

    public string ImageSource
    {
        get => _imageSource;
        set { _imageSource = value; RaisePropertyChanged(() => ImageSource); }
    }

    public IMvxCommand SearchBarCommand => _searchBarCommand ?? (_searchBarCommand = new MvxCommand(OnSearchBarCommand));

    public IMvxAsyncCommand ViewCartCommand => _viewCartCommand ?? (_viewCartCommand = new MvxAsyncCommand(async () => await OnViewCartCommand()));

    public IMvxCommand OnBackButtonClickCommand => _onBackButtonClickCommand ?? (_onBackButtonClickCommand = new MvxCommand(OnBackButtonCommand));

    public NewSearchBarCellViewModel(string Searchtitle, Func<Task> onSearchBarTapped,
        Func<Task> onBackButtonClicked, string image, IMvxAsyncCommand viewCartIconCommand)
    {
        OnBackButtonClicked = onBackButtonClicked;
        OnSearchBarTapped = onSearchBarTapped;
        Title = Searchtitle;
        ImageSource = image;
        // Assigning the backing field makes ViewCartCommand return the caller's command; only a
        // null argument lets the getter build its own around OnViewCartCommand.
        _viewCartCommand = viewCartIconCommand;
    }
}
