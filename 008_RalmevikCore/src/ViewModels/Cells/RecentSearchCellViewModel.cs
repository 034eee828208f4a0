/*
 * A recent-search row that reuses the text-with-image cell for its title and image. Once it is
 * given a suggestion, it builds the command that reports that suggestion to the CellSelected
 * handler.
 */
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System;
    using System.Threading.Tasks;
    using Models;

    public class RecentSearchCellViewModel : PlainTextWithDetailsImageCellViewModel
    {
        public RecentSearchCellViewModel(string title, string image) : base(title, image, null)
        {
        }

        /// <summary>Runs with the row's suggestion when CellSelectionCommand runs.</summary>
        public Func<SearchSuggestion, Task> CellSelected { get; set; }

        public MvvmCross.Commands.IMvxAsyncCommand CellSelectionCommand { get; private set; }

        public SearchSuggestion SearchSuggestion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _searchSuggestion = value;
                // A null suggestion is stored but leaves CellSelectionCommand as it was, and the
                // command is null until a non-null suggestion has been set.
                if (value == null)
                {
                    return;
                }

                // Each non-null assignment replaces the command. The handler is read when the
                // command runs, so it may be attached after the suggestion, and with no handler
                // the command completes at once.
                CellSelectionCommand = new MvvmCross.Commands.MvxAsyncCommand(() =>
                {
                    Func<SearchSuggestion, Task> cellSelected = CellSelected;
                    if (cellSelected != null) return cellSelected.Invoke(this._searchSuggestion);
                    return Task.CompletedTask;
                });
            }
        }
        private SearchSuggestion _searchSuggestion = default(SearchSuggestion);
    }
}
