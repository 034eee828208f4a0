/*
 * A modal list of place predictions that returns the chosen one to the screen that opened it.
 * Prepare stores the predictions, each appearance rebuilds one suggestion cell for each
 * prediction, and selecting a cell closes the screen with that prediction as its result. Closing
 * through CloseCommand returns null, which the store search treats as a cancelled choice.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Google;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public class LocationSuggestionsViewModel : BaseListViewModel<List<Prediction>, Prediction>
    {
        private IMvxCommand _closeCommand;

        private List<Prediction> _suggestions;

        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(HandleCloseCommand));

        /// <summary>
        /// Tells the base list that this view model handles item taps itself, through
        /// ItemSelectedAsync.
        /// </summary>
        public override bool HandleSelection => true;

        public LocationSuggestionsViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
            ViewTitle = Strings.Did_you_mean;
        }

        public override void Prepare(List<Prediction> parameter)
        {
            // Kept for ViewAppearing, which builds cells from this list each time the screen
            // appears.
            _suggestions = parameter;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            var cells = new ObservableCollection<BaseCellViewModel>();
            foreach (var suggestion in _suggestions)
            {
                cells.Add(new LocationSuggestionCellViewModel(suggestion));
            }

            ListItems = cells;
        }

        private void HandleCloseCommand()
        {
            // A null result lets the caller tell a dismissal apart from a selection.
            NavigationService.Close(this, null);
        }

        public override async Task ItemSelectedAsync(BaseCellViewModel item)
        {
            await base.ItemSelectedAsync(item);
            var prediction = item as LocationSuggestionCellViewModel;
            // The selected cell's prediction becomes the navigation result awaited by the store
            // search.
            await NavigationService.Close(this, prediction.Prediction);
        }
    }
}
