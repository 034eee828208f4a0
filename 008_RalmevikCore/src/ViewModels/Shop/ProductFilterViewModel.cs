/*
 * Runs a product filter screen. Prepare stores a FilterParameter, and Initialize builds a list of
 * cells from it: a total count, an optional sort section, a price section and one multi-select
 * section per other refinement. Every selection change calls UpdateFilterAsync. It reads the
 * current sort, price and refinement choices out of the cells into a FilterModel, asks ShopService
 * for filtered results, and rebuilds the list while keeping open sections open. The Done command
 * hands the last FilterModel to the parameter's callback and closes the screen. Prepare must run
 * before Initialize, because Initialize reads _parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ProductFilterViewModel : BaseListViewModel<FilterParameter, bool>
    {
        private FilterParameter _parameter;
        private string _anchorButtonTitle;
        private ButtonStyle _anchorButtonStyle;
        private IMvxAsyncCommand _anchorButtonCommand;
        private IMvxAsyncCommand _clearAllComand;
        private readonly MvxInteraction<ExpandCellArgs> _expandCellAnimation = new MvxInteraction<ExpandCellArgs>();
        /// <summary>
        /// Stays null until the first UpdateFilterAsync. After that it holds the most recent set of
        /// choices, which ApplyFilter reports.
        /// </summary>
        private FilterModel _filterResult;

        public override bool HandleSelection
        {
            get { return true; }
        }

        public bool LimitResultsToMyStore { get; set; }
        public Store MyStore { get; private set; }
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation => _expandCellAnimation;

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        public ButtonStyle AnchorButtonStyle
        {
            get => _anchorButtonStyle;
            set => SetProperty(ref _anchorButtonStyle, value);
        }

        /// <summary>
        /// Created on first access and reused on later accesses; Done runs ApplyFilter.
        /// </summary>
        public IMvxAsyncCommand AnchorButtonCommand
            => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(ApplyFilter));

        /// <summary>The reset button's title: it clears all filters.</summary>
        public string ResetButtonTitle => Tools.Strings.ClearAll;

        public IMvxAsyncCommand ClearAllComand
            => _clearAllComand ??= new MvxAsyncCommand(ClearAllFilters);

        public ProductFilterViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.Filter;
            AnchorButtonTitle = Strings.Done;
        }

        /// <summary>
        /// Builds the first list from the data passed in Prepare. No expanded list is passed, so
        /// every section starts collapsed.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await PopulateList(_parameter.InitialTotalItems,
                _parameter.SortOptions,
                _parameter.SelectedSortOption,
                _parameter.SelectedRefinements,
                _parameter.Refinements);
        }

        /// <summary>
        /// Invokes the callback even when _filterResult is still null, meaning nothing was changed.
        /// The close result is true only if at least one update built a filter.
        /// </summary>
        public Task ApplyFilter()
        {
            _parameter.Callback.Invoke(_filterResult);
            return NavigationService.Close(this, _filterResult != null);
        }

        /// <summary>
        /// Deselects every selection cell inside each expandable section, then recomputes the
        /// filter. GetSort will select the first sort option again, because no sort option is left
        /// selected.
        /// </summary>
        public Task ClearAllFilters()
        {
            var expandableFilterCellViewModels = ListItems.OfType<ExpandableFilterCellViewModel>().ToList();
            expandableFilterCellViewModels.ForEach(x =>
            {
                var refinementSelectionCells = x.ListItems.OfType<SelectionCellViewModel>().ToList();
                refinementSelectionCells.ForEach(y => { y.SetSelected(false); });
            });
            return UpdateFilterAsync();
        }

        public Task StoreStockChanged(bool selected)
        {
            LimitResultsToMyStore = selected;
            return UpdateFilterAsync();
        }

        /// <summary>
        /// Passes the current store id, or an empty string when no store is set, to the store
        /// locator. A null result means the user changed nothing, so the store and the filter are
        /// left as they were. The analytics event is sent in both cases, with "changed" set to
        /// match.
        /// </summary>
        private async Task<Store> DoChangeMyStore()
        {
            var selectedStoreId = MyStore != null ? MyStore.Id : String.Empty;
            var storeAvailability = await NavigationService
                .Navigate<SelectMyStoreLocatorViewModel, string, Store>(selectedStoreId);

            var storeWasChanged = storeAvailability != null;
            if (storeWasChanged)
            {
                MyStore = storeAvailability;
                _parameter.MyStore = MyStore;
                await UpdateFilterAsync();
            }

            var analyticsParams = AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.ShopStoreSelectorCta);
            AnalyticsHelper.SetParameter(analyticsParams, "store_id", storeAvailability?.Id);
            AnalyticsHelper.SetParameter(analyticsParams, "changed", storeWasChanged);
            AnalyticsHelper.SetParameter(analyticsParams, "referer", AnalyticsHelper.GetHumanReadableName(this));
            AnalyticsHelper.Send(analyticsParams);
            return storeAvailability;
        }

        /// <summary>
        /// Replaces ListItems with a fresh set of cells. Sections that were open before (the
        /// expanded argument) come back open: sort and price are matched by cell type, refinements
        /// by AttributeId.
        /// </summary>
        private async Task PopulateList(
            int total,
            List<ProductSearchSortingOption> SortOptions,
            ProductSearchSortingOption SelectedSortOption,
            Dictionary<string,
                string> SelectedRefinements,
            List<ProductSearchRefinement> Refinements,
            List<ExpandableFilterCellViewModel> expanded = null)
        {
            // This must run before ListItems is replaced, because IndexOf looks in the old
            // collection. For example, if the old sort cell sat at index 1 and was open, this
            // gives [1].
            var expandedIndexes = expanded?.Select(x => ListItems.IndexOf(x)).ToArray();
            
            var cells = new List<BaseCellViewModel>();
            cells.Add(item: new TotalProductsCellViewModel(total));

            if (SortOptions?.Any() == true)
            {
                var isExpanded = expanded?.OfType<SingleSelectExpandableSortCellViewModel>().FirstOrDefault() != null;
                cells.Add(new SingleSelectExpandableSortCellViewModel(SortOptions,
                                                                      SelectedSortOption,
                                                                      UpdateFilterAsync)
                {
                    IsExpanded = isExpanded
                });
            }

            if (Refinements?.Any() == true)
            {
                foreach (var refinement in Refinements)
                {
                    // The price refinement is recognised by its label, ignoring case. Every other
                    // refinement becomes a multi-select section.
                    if (refinement.Label.Equals("price", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ProductSearchRefinementValue initialPriceValue = null;
                        // Preselects the price value whose Value equals the selected "price"
                        // entry, ignoring case. With no entry or no match, no price is
                        // preselected.
                        if (SelectedRefinements?.ContainsKey("price") == true)
                        {
                            initialPriceValue = refinement.Values.FirstOrDefault(x =>
                                x.Value.Equals(SelectedRefinements["price"], StringComparison.InvariantCultureIgnoreCase));
                        }

                        var isExpanded = expanded?.OfType<SingleSelectExpandablePriceCellViewModel>().FirstOrDefault() != null;
                        // A price refinement with no values gets no cell.
                        if (refinement.Values != null && refinement.Values.Any())
                        {
                            cells.Add(new SingleSelectExpandablePriceCellViewModel(refinement,
                                                                                   initialPriceValue,
                                                                                   UpdateFilterAsync)
                            {
                                IsExpanded = isExpanded
                            });
                        }
                    }
                    else
                    {
                        var isExpanded = expanded?.OfType<MultiSelectExpandableRefinementCellViewModel>()
                            .FirstOrDefault(x => x.Option.AttributeId == refinement.AttributeId) != null;
                        // A refinement with no values gets no cell, so it is left out of the list
                        // and of later filter requests.
                        if (refinement.Values != null && refinement.Values.Any())
                        {
                            cells.Add(new MultiSelectExpandableRefinementCellViewModel(refinement,
                                                                                       SelectedRefinements,
                                                                                       UpdateFilterAsync)
                            {
                                IsExpanded = isExpanded
                            });
                        }
                    }
                }
            }

            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(cells);
            // Asks the view to reload the rows that were open, using the old indexes, so they show
            // their restored expanded state.
            if (expandedIndexes != null && expandedIndexes.Any())
            {
                reloadRequest.Raise(new ReloadRowsArgs(expandedIndexes));
            }
        }

        /// <summary>
        /// Maps each attribute id to the values selected in its multi-select section. For example,
        /// red and blue selected under attribute "color" give {"color": ["red", "blue"]}.
        /// Attributes with nothing selected are left out.
        /// </summary>
        private Dictionary<string, List<string>> GetRefineDictionary()
        {
            var refine = new Dictionary<string, List<string>>();
            ListItems.OfType<MultiSelectExpandableRefinementCellViewModel>().ToList().ForEach(x =>
            {
                x.ListItems.OfType<RefinementSelectionCellViewModel>().ToList().ForEach(y =>
                {
                    if (!y.Selected) return;
                    if (refine.ContainsKey(x.Option.AttributeId))
                    {
                        refine[x.Option.AttributeId].Add(y.RefinementValue.Value);
                    }
                    else
                    {
                        refine[x.Option.AttributeId] = new List<string> {y.RefinementValue.Value};
                    }
                });
            });

            // The category (cgid) is not shown as a cell. It is copied from the original parameter
            // so that every request stays within the same category.
            if (_parameter.SelectedRefinements?.TryGetValue("cgid", out var value) == true)
            {
                refine["cgid"] = new List<string> {value};
            }

            // A selected price is added under "price" as a single value. With no price selected,
            // the key is left out.
            var price = GetPrice();
            if (!string.IsNullOrEmpty(price))
            {
                refine["price"] = new List<string> {price};
            }

            return refine;
        }

        /// <summary>
        /// Returns null when there is no sort section. When no option is selected, it selects the
        /// first one and returns its id, so a request always carries a sort once the section
        /// exists. The call to First expects the section to hold at least one option.
        /// </summary>
        private string GetSort()
        {
            var options = ListItems.OfType<SingleSelectExpandableSortCellViewModel>()
                .FirstOrDefault()?.ListItems.OfType<SortSelectionCellViewModel>();
            if (options == null) return null;

            var selectionCellViewModel = options.Where(x => x.Selected).FirstOrDefault();
            if (selectionCellViewModel == null)
            {
                selectionCellViewModel = options.First();
                selectionCellViewModel.SetSelected(true);
            }

            return selectionCellViewModel?.Option?.Id;
        }

        /// <summary>
        /// Returns null when there is no price section or no price value is selected.
        /// </summary>
        private string GetPrice()
        {
            var option = ListItems.OfType<SingleSelectExpandablePriceCellViewModel>().FirstOrDefault()?
                .ListItems.OfType<PriceSelectionCellViewModel>()?
                .Where(x => x.Selected).FirstOrDefault();

            return option?.Option?.Value;
        }

        /// <summary>
        /// _filterResult is built from the cells before the request starts, so ApplyFilter sees the
        /// newest choices even if the request has not finished.
        /// </summary>
        private Task UpdateFilterAsync()
        {
            _filterResult = new FilterModel
                {SelectedSortOption = GetSort(), 
                    SelectedRefinements = GetRefineDictionary(),
                    Query = _parameter.Query};
            return GetFromApi(async () =>
            {
                var result = await ShopService.FilterProductsAsync(_parameter.Query,
                    _filterResult.SelectedSortOption,
                    _filterResult.SelectedRefinements);
                // The open sections are collected after the response arrives, from the list as it
                // is now, and passed on so that PopulateList can reopen them.
                var expanded = ListItems
                    .OfType<ExpandableFilterCellViewModel>()
                    .Where(x => x.IsExpanded)
                    .ToList();

                // The selected sort option is found by matching SelectedSortingOption against each
                // option's Id, ignoring case. If nothing matches, null is passed and the sort cell
                // gets no preselection.
                await PopulateList(result.Total, result.SortingOptions,
                    result.SortingOptions.FirstOrDefault(
                        x => x.Id.Equals(result.SelectedSortingOption,
                            StringComparison.InvariantCultureIgnoreCase)),
                    result.SelectedRefinements, result.Refinements, expanded);
            });
        }

        /// <summary>
        /// The returned task completes only when the view calls the completion callback, so
        /// awaiting a selection waits for the expand or collapse animation. The cell's
        /// HandleExpand, its current IsExpanded and its index are passed to the view.
        /// </summary>
        private Task ToggleDescriptionCell(ExpandableFilterCellViewModel viewModel)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();
            var index = ListItems.IndexOf(viewModel);
            _expandCellAnimation.Raise(new ExpandCellArgs(viewModel.HandleExpand, () =>
            {
                taskCompletionSource.TrySetResult(true);
            }, viewModel.IsExpanded, index));
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Must be called before Initialize. MyStore starts as the store given in the parameter.
        /// </summary>
        public override void Prepare(FilterParameter parameter)
        {
            _parameter = parameter;
            MyStore = parameter.MyStore;
        }

        /// <summary>
        /// Tapping an expandable section header toggles that section. Any other cell goes to the
        /// base list's selection handling.
        /// </summary>
        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is ExpandableFilterCellViewModel viewModel)
            {
                return ToggleDescriptionCell(viewModel);
            }

            return base.ItemSelectedAsync(item);
        }
    }
}
