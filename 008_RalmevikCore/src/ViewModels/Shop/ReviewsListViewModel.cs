/*
 * Shows a product's reviews as a summary header followed by paged review rows. Each time the view
 * appears, InitView fetches the rating bottom line and a first page of reviews together. It then
 * builds a new paginated collection over this view model, whose LoadPageAsync fetches each page by
 * product id. The product id comes from Prepare and is used for every request.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Yotpo;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ReviewsListViewModel : BaseListViewModel<string>, IPaginatedListViewModel<Review>
    {
        string _productId;
        public BaseCellViewModel LoadMoreCellViewModel { get; private set; } = new LoadMoreCellViewModel();
        public BaseCellViewModel ErrorCellViewModel = new EmptyStateCellViewModel(Strings.Oops_Server, Strings.Something_Went_Wrong, "img_emptypool");

        public ReviewsListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Reviews;
        }

        public BaseCellViewModel NoDataCellViewModel { get; private set; }

        public Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<Review> response) =>
            Task.FromResult(new List<BaseCellViewModel>(response.Items.Select(x => new ReviewCellViewModel(x)).ToList()));

        /// <summary>
        /// The service takes the page size before the page number, the same order InitView uses.
        /// </summary>
        public Task<IPaginationInfo<Review>> LoadPageAsync(int pageNumber, int pageSize) =>
            ShopService.GetProductReviewsAsync(_productId, pageSize, pageNumber);

        public void OnFetchError(Exception e, int requestedPage)
        {
            // Only a failure on the first page swaps the list for the error cell. Failures on
            // later pages keep the reviews already shown.
            if (requestedPage == 1)
            {
                ListItems = new ObservableCollection<BaseCellViewModel> { ErrorCellViewModel };
            }
        }

        public override void Prepare(string parameter)
        {
            _productId = parameter;
        }

        /// <summary>
        /// Runs on every appearance, so returning to this view fetches everything again and
        /// replaces the list.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            await InitView();
        }

        private Task InitView()
        {
            TableBackgroundColor = Constants.Colors.White;
            return GetFromApi(async () =>
            {
                // Both requests start before either is awaited, so they run at the same time. If
                // either one fails, the await below throws before ListItems changes.
                var bottomlineTask = ShopService.GetExpandedProductReviewsBottomlineAsync(_productId);
                var reviewsTask = ShopService.GetProductReviewsAsync(_productId, 10, 1);

                await Task.WhenAll(bottomlineTask, reviewsTask);

                var items = new PaginatedObservableCollection<Review>(this, 10, 1, true);

                //add bottomline summary
                var bottomline = await bottomlineTask;
                // The summary header is always the first row, and the review rows follow it.
                items.Add(new ReviewsSummaryHeaderCellViewModel(bottomline));
                // With no reviews the list is replaced by this row: the summary alone.
                NoDataCellViewModel = new ReviewsSummaryHeaderCellViewModel(bottomline);

                // ListItems is assigned only after this load finishes, so the view goes straight
                // to a list with the header and the first reviews.
                await items.LoadMoreAsync();

                ListItems = items;
            });
        }
    }
}
