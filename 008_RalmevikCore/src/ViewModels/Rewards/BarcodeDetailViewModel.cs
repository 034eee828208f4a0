/*
 * Drives a swipeable detail pager over either rewards or member deals, chosen once in Prepare by
 * the parameter's mode. Prepare builds one placeholder cell for every result the cache reports and
 * groups them into batches of ten. Cells whose data is already in the cache are filled at once.
 * When the visible index moves, OnIndexChanged finds that index's batch and, if the batch was
 * never loaded or its last load faulted, starts LoadBatchAsync, which fetches data through the
 * adapter and fills the batch's cells in place. The private adapter hides whether the items are
 * Reward or MemberDeal, so the paging and batching code is the same for both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Rewards
{
    public class BarcodeDetailViewModel : BaseSwipeListViewModel<BarcodeDetailParameter>
    {
        string _imagePath;
        public string ImagePath { get => _imagePath; set => SetProperty(ref _imagePath, value); }

        string _pagingLabel;
        public string PagingLabel { get => _pagingLabel; set => SetProperty(ref _pagingLabel, value); }

        Color _stripColor;
        public Color StripColor { get => _stripColor; set => SetProperty(ref _stripColor, value); }

        /// <summary>
        /// Ten cells per batch: index i lives in batch i / 10 at offset i % 10.
        /// </summary>
        readonly int _batchSize = 10;
        /// <summary>
        /// Kept in list order, so batch k holds list positions 10k to 10k+9.
        /// </summary>
        readonly List<Batch> _batches = new List<Batch>();
        /// <summary>
        /// Guards the check-then-set of a batch's load task.
        /// </summary>
        readonly object _locker = new object();

        IBarcodeDetailLoaderAdapter _adapter;

        public BarcodeDetailViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
        }

        public override void Prepare(BarcodeDetailParameter parameter)
        {
            // Rewards mode reads RewardsData and the other mode reads MemberDealsData; both are
            // treated as untyped pagination data from here on.
            var dataCache = parameter.IsRewardsMode ? parameter.RewardsData : (IPaginationInfo)parameter.MemberDealsData;

            if (parameter.IsRewardsMode)
            {
                ViewTitle = Strings.PerksRewards;

                _adapter = new BatchingLoaderAdapter<Reward>((cell, el) => cell.SetData(el), async (from, count) =>
                {
                    return await RewardsService.GetAllRewardsDataAsync(from, count);
                });

                ImagePath = "img_rewardsbox";
                StripColor = Constants.Colors.MediumPink;
            }
            else
            {
                ViewTitle = Strings.Member_Deals;
                _adapter = new BatchingLoaderAdapter<MemberDeal>((cell, el) => cell.SetData(el), async (from, count) =>
                {
                    return await RewardsService.GetAllMemberDealsDataAsync(from, count);
                });

                ImagePath = "img_memberdealtag";
                StripColor = Constants.Colors.Azure;
            }

            // A batch's load state is decided by its first item only. Example: TotalResults 25
            // with the first 10 items cached gives batches of 10, 10 and 5 cells, where batch 0
            // gets a completed task and batches 1 and 2 get null.
            List<BaseCellViewModel> batch = null;
            // With TotalResults 0 no batch is created and the pager list is empty.
            for (int i = 0; i < dataCache.TotalResults; i++)
            {
                var isLoaded = _adapter.IsItemLoaded(dataCache, i);
                if (i % _batchSize == 0)
                {
                    batch = new List<BaseCellViewModel>();
                    _batches.Add(new Batch(batch, isLoaded ? Task.CompletedTask : null));
                }

                var emptyCell = new RewardBarcodeDetailCellViewModel();
                // Unloaded cells stay blank until their batch loads.
                if (isLoaded)
                {
                    _adapter.SetCellData(emptyCell, dataCache, i);
                }

                batch.Add(emptyCell);
            }

            // Flattening the batches in order keeps a list index equal to batch * 10 + offset.
            ListItems = _batches.SelectMany(s => s.Cells).ToObservableCollection();

            GoToIndex(parameter.ItemIndex, animated: false);
        }

        void UpdateLabel(int index)
        {
            var currentItem = index + 1;
            // Shows a one-based position, e.g. index 2 in 25 items reads "3 of 25".
            PagingLabel = $"{currentItem} of {ListItems.Count}";
        }

        protected override void OnIndexChanged(int newIndx)
        {
            base.OnIndexChanged(newIndx);
            UpdateLabel(newIndx);

            // Example: index 23 falls in batch 2, which covers list positions 20 to 29.
            var batchIndex = newIndx / _batchSize;

            lock (_locker)
            {
                var batch = _batches.ElementAtOrDefault(batchIndex);
                var task = batch.LoadBatchTask;
                // A null task means the batch was never scheduled, and a faulted one is started
                // again. A running or completed task is left alone, so each batch is loaded at
                // most once unless it fails.
                if (task == null || task.IsFaulted)
                {
                    // This is the batch number, not a list position, and it is passed as the
                    // load's starting value.
                    var batchLoadIndex = newIndx / _batchSize;
                    batch.LoadBatchTask = LoadBatchAsync(batch.Cells, batchLoadIndex);
                    Logger.Debug(nameof(BarcodeDetailViewModel), $"Scheduling batch load at index: {newIndx}");
                }
            }
        }

        /// <summary>
        /// Fetches up to ten items for the batch and fills them into the batch's cells from offset
        /// 0, one for each of the response's PageTotal items. It runs without the loading
        /// indicator, so swiping is not blocked.
        /// </summary>
        Task LoadBatchAsync(List<BaseCellViewModel> batch, int fromIndex)
        {
            return GetFromApi(async () =>
            {
                var data = await _adapter.LoadBatchAsync(fromIndex, _batchSize);
                for (int i = 0; i < data.PageTotal; i++)
                {
                    var cell = batch.ElementAt(i) as RewardBarcodeDetailCellViewModel;
                    _adapter.SetCellData(cell, data, i);
                }
            }, showLoadingIndicator: false);
        }

        /// <summary>
        /// Lets the pager load and fill cells without knowing whether the items are rewards or
        /// member deals.
        /// </summary>
        interface IBarcodeDetailLoaderAdapter
        {
            bool IsItemLoaded(IPaginationInfo data, int indx);
            void SetCellData(RewardBarcodeDetailCellViewModel cell, IPaginationInfo data, int index);
            Task<IPaginationInfo> LoadBatchAsync(int fromIndex, int count);
        }

        /// <summary>
        /// The two delegates supply the per-type cell setter and the service call for a batch.
        /// </summary>
        class BatchingLoaderAdapter<T> : IBarcodeDetailLoaderAdapter where T : class
        {
            readonly Action<RewardBarcodeDetailCellViewModel, T> _setData;
            readonly Func<int, int, Task<IPaginationInfo>> _loadBatchAsync;

            public BatchingLoaderAdapter(Action<RewardBarcodeDetailCellViewModel, T> setData, Func<int, int, Task<IPaginationInfo>> loadBatchAsync)
            {
                _setData = setData;
                _loadBatchAsync = loadBatchAsync;
            }

            public bool IsItemLoaded(IPaginationInfo data, int indx)
            {
                // True only when the data is a page of this adapter's T and holds a non-null item
                // at that index; an index past the end yields null and so false.
                return data is IPaginationInfo<T> page && page.Items.ElementAtOrDefault(indx) != null;
            }

            public Task<IPaginationInfo> LoadBatchAsync(int fromIndex, int count)
            {
                return _loadBatchAsync(fromIndex, count);
            }

            public void SetCellData(RewardBarcodeDetailCellViewModel cell, IPaginationInfo data, int index)
            {
                // Data of another element type, or a missing item, leaves the cell unchanged.
                if (data is IPaginationInfo<T> page)
                {
                    var item = page.Items.ElementAtOrDefault(index);
                    if (item != null)
                    {
                        _setData(cell, item);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a batch's cells with its load task, which stays null until a load is scheduled.
        /// </summary>
        class Batch
        {
            public Batch(List<BaseCellViewModel> cells, Task loadBatchTask)
            {
                Cells = cells;
                LoadBatchTask = loadBatchTask;
            }

            public List<BaseCellViewModel> Cells { get; set; }

            public Task LoadBatchTask { get; set; }
        }
    }
}
