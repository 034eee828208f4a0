/*
 * Base for shop screens that search products and show a chosen pickup store. Tapping the search
 * bar opens the product search screen and awaits a suggestion. The suggestion's type decides which
 * of three abstract handlers runs, and subclasses supply those handlers. The store button opens
 * the my-store picker with the current store id; a non-null result becomes SelectedStore, and the
 * data is reloaded. BindStoreName and SetStoreAsync keep SelectedStore in line with the store id
 * that SessionProvider returns.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Converters;
using System;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Models;
using MvvmCross.ViewModels;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Shop
{
    public abstract class BaseProductSearchViewModel : BaseListViewModel
    {
        private IMvxCommand _onEditingStartedCommand;
        protected Store _selectedStore;

        public IMvxCommand OnEditingStartedCommand
        {
            // The command is created on first read and kept in the field, so every binding gets
            // the same instance.
            get { return _onEditingStartedCommand ?? (_onEditingStartedCommand = new MvxAsyncCommand(OnSearchBarTapped)); }
        }

        protected Store SelectedStore
        {
            get => _selectedStore;
            set
            {
                // SelectedStoreName and ChangeButtonText are computed from SelectedStore, so they
                // are raised here by hand to keep bound labels current.
                SetProperty(ref _selectedStore, value);
                RaisePropertyChanged(nameof(SelectedStoreName));
                RaisePropertyChanged(nameof(ChangeButtonText));
            }
        }

        /// <summary>
        /// With a store, its name (empty if null) fills the YourStoreName template; without one,
        /// the InStoreAvailability text is shown.
        /// </summary>
        public string SelectedStoreName => SelectedStore != null
                                            ? string.Format(Strings.YourStoreName, SelectedStore?.Name ?? string.Empty)
                                            : Strings.InStoreAvailability;

        public string ChangeButtonText => SelectedStore != null ? Strings.Change : Strings.SelectAStore;

        public IMvxAsyncCommand SelectStoreCommand { get; }

        protected BaseProductSearchViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            SelectStoreCommand = new MvxAsyncCommand(SelectStoreAsync);
        }

        private async Task SelectStoreAsync()
        {
            TrackEvent("Click", AnalyticsHelper.ShopStoreSelectorCta);

            // The bundle is built before navigation and sent at the end even when the picker
            // returns null, so a cancelled pick still sends it without store parameters.
            var bundle = AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.ShopStoreSelectorCta);

            // Passes the current store id, or an empty string when none is set, and awaits the
            // Store the picker closes with; null means it closed without a choice.
            var newStore = await NavigationService.Navigate<SelectMyStoreLocatorViewModel, string, Store>(SelectedStore?.Id ?? string.Empty);
            if (newStore != null)
            {
                AnalyticsHelper.SetParameter(bundle, "store_id", newStore.Id);
                // Read before SelectedStore is overwritten, so "changed" is true only when an
                // earlier store was replaced.
                AnalyticsHelper.SetParameter(bundle, "changed", SelectedStore != null);
                AnalyticsHelper.SetParameter(bundle, "referer", AnalyticsHelper.GetHumanReadableName(this));

                this.SelectedStore = newStore;

                // Runs after the assignment so the reload sees the new store.
                await ReloadDataAsync();
            }

            AnalyticsHelper.Send(bundle);
        }

        private async Task OnSearchBarTapped()
        {
            // Awaits the SearchSuggestion the search screen closes with; null means it was
            // dismissed without a choice.
            var result = await NavigationService.Navigate<SearchSuggestion>(typeof(ProductSearchViewModel));

            if (result == null)
            {
                return;
            }

            // Category passes the suggestion's Id, while Brand and Text pass its Name; any other
            // type does nothing.
            switch (result.SuggestionType)
            {
                case SearchSuggestionEnum.Category:
                    await OnCategorySuggestionSelected(result.Id);
                    break;
                case SearchSuggestionEnum.Brand:
                    await OnBrandSuggestionSelected(result.Name);
                    break;
                case SearchSuggestionEnum.Text:
                    await OnTextSuggestionSelected(result.Name);
                    break;
            }
        }

        protected abstract Task OnCategorySuggestionSelected(string categoryId);
        protected abstract Task OnTextSuggestionSelected(string query);
        protected abstract Task OnBrandSuggestionSelected(string brandName);


        protected async Task BindStoreName()
        {
            // Ids are compared ignoring case, so a stored "abc" and a current "ABC" count as equal
            // and no fetch happens. With no SelectedStore, Equals(null) is false, so the store is
            // fetched.
            if (!SessionProvider.GetMyStoreId().Equals(SelectedStore?.Id, System.StringComparison.CurrentCultureIgnoreCase))
            {
                await SetStoreAsync();
            }
        }

        protected Task SetStoreAsync()
        {
            // Runs without a loading indicator; an empty or null stored id clears the selection
            // instead of calling the service.
            return GetFromApi(async () =>
            {
                string myStoreId = SessionProvider.GetMyStoreId();
                if (!string.IsNullOrEmpty(myStoreId))
                {
                    this.SelectedStore = (await StoreLocatorService.GetStoreAsync(myStoreId));
                }
                else
                {
                    this.SelectedStore = null;
                }

            }, showLoadingIndicator: false);
        }
    }
}
