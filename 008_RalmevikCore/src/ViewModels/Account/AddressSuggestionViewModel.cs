/*
 * Lets the user pick an address from place predictions. Prepare shows the incoming address as one
 * suggestion without a PlaceId. Each search replaces the list with predictions limited to the
 * "address" type. Choosing a suggestion that has a PlaceId fetches the place details and closes
 * with them; otherwise it closes with the incoming address. CloseCommand also returns the incoming
 * address unchanged.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.DTO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.DTO.Google;
using Ralmevik.DTO.Salesforce;
using Strings = Ralmevik.Core.Tools.Strings;


namespace Ralmevik.Core.ViewModels.Account
{
    public class AddressSuggestionViewModel : BaseListViewModel<Address, Address>
    {
        private Address _parameter;

        private IMvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                _closeCommand = _closeCommand ?? new MvxCommand(HandleCloseCommand);
                return _closeCommand;
            }
        }

        public override bool HandleSelection => true;

        private IMvxCommand<string> _performSearchCommand;
        public IMvxCommand<string> PerformSearchCommand
        {
            get
            {
                _performSearchCommand = _performSearchCommand ?? new MvxAsyncCommand<string>(DoPerformSearchAsync);
                return _performSearchCommand;
            }
        }

        public AddressSuggestionViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
            ViewTitle = Strings.Address;
        }

        public override void Prepare(Address parameter)
        {
            _parameter = parameter;

            // A null parameter leaves the list empty until a search runs.
            if (_parameter is object)
                PopulateView(new[] { new Prediction
                {
                    Description = parameter.GetStreetCityStateZip()
                }});
        }

        private void HandleCloseCommand()
        {
            // The close task is not awaited here.
            NavigationService.Close(this, _parameter);
        }

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            return GetFromApi(async () =>
            {
                var cellModel = item as LocationSuggestionCellViewModel;
                var result = _parameter;

                // The suggestion built in Prepare has no PlaceId, so selecting it returns the
                // original address without a lookup.
                if(cellModel.Prediction.PlaceId is object)
                {
                    var prediction = cellModel.Prediction;
                    result = await GeolocationService.GetPlaceDetailsAsync(prediction.PlaceId);
                }

                await NavigationService.Close(this, result);
            });
        }

        private void PopulateView(IEnumerable<Prediction> predictions)
        {
            var viewModelList = new ObservableCollection<BaseCellViewModel>();
            foreach (var prediction in predictions)
            {
                viewModelList.Add(new LocationSuggestionCellViewModel(prediction));
            }

            ListItems = viewModelList;
        }

        private Task DoPerformSearchAsync(string searchQuery)
        {
            // An empty query leaves the current suggestions in place rather than clearing them.
            if (!string.IsNullOrEmpty(searchQuery))
            {
                return GetFromApi(async () =>
                {
                    var response = await GeolocationService.GetPlacePredictionsAsync(searchQuery, new[] { "address" });
                    PopulateView(response);
                }, false);
            }

            return Task.CompletedTask;
        }
    }
}
