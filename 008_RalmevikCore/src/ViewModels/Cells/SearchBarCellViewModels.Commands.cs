using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>The search bar row's taps run the handlers it was given.</summary>
    public partial class CustomSearchBarTableViewCellModel
    {
        private Task OnSearchClicked() => _onSearhBarTapped?.Invoke() ?? Task.CompletedTask;

        private Task OnBackClicked() => _onBackButtonClicked?.Invoke() ?? Task.CompletedTask;
    }

    /// <summary>The search bar row's taps run the handlers it was given.</summary>
    public partial class NewSearchBarCellViewModel
    {
        private void OnSearchBarCommand() => OnSearchBarTapped?.Invoke();

        /// <summary>Runs only when the row was given no cart command of its own: there is no cart to open then.</summary>
        private Task OnViewCartCommand() => Task.CompletedTask;

        private void OnBackButtonCommand() => OnBackButtonClicked?.Invoke();
    }
}
