/*
 * Base for list screens that supplies a table, fills it from the view model's ListItems through a
 * PolymorphicTableViewSource, and can scroll to a requested row. LoadView keeps a table a subclass
 * already provided or creates a plain one, styles it for self-sizing rows, and makes it the view.
 * ViewDidLoad applies the bindings through the base, then scrolls to ErrorIndex and registers each
 * cell mapping. IsBusy and ReloadCommand drive an optional pull-to-refresh control.
 * ItemSelectedCommand and ReloadRequest are bound on the source.
 */
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using UIKit;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;

namespace Ralmevik.iOS.View.Base
{
    public abstract partial class BaseListViewController<TViewModel> : BaseViewController<TViewModel>, IListViewDelegate where TViewModel : BaseListViewModel
    {
        /// <summary>
        /// Maps each model type to its mapping; the first mapping for a type is kept, and a later
        /// one is only logged.
        /// </summary>
        private readonly Dictionary<System.Type, ICellMapping> _cellViewModelMap = new();
        private MvxUIRefreshControl _refreshControl;

        private int _errorIndex;

        /// <summary>
        /// Write-only; each set scrolls at once if the row exists, and ViewDidLoad scrolls again
        /// once the view is up.
        /// </summary>
        public int ErrorIndex
        {
            set
            {
                _errorIndex = value;
                ScrollToErrorIndex();
            }
        }

        /// <summary>
        /// Only an estimate: rows size themselves, and this value guides scrolling before they are
        /// measured.
        /// </summary>
        protected virtual float EstimatedRowHeight => 140f;

        // A screen without mappings of its own shows each row by the cell named after its view
        // model (see PolymorphicTableViewSource).
        public virtual IEnumerable<ICellMapping> ViewModelMappings => System.Linq.Enumerable.Empty<ICellMapping>();

        protected BaseListViewController() { }
        protected BaseListViewController(nint handle) : base(handle) { }
        protected BaseListViewController(string nibName) : base(nibName) { }

        public override void LoadView()
        {
            base.LoadView();

            // Null unless a subclass set it or returns an outlet; in that case a plain table is
            // made and AppCell is registered under its own name.
            if (TableView == null)
            {
                TableView = new UITableView(CGRect.Empty, UITableViewStyle.Plain);
                TableView.RegisterClassForCellReuse(typeof(AppCell), nameof(AppCell));
            }

            TableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
            TableView.ShowsVerticalScrollIndicator = false;

            TableView.EstimatedRowHeight = EstimatedRowHeight;
            TableView.RowHeight = UITableView.AutomaticDimension;

            if (ShouldSupportRefreshControl)
            {
                _refreshControl = new MvxUIRefreshControl();
                TableView.AddSubview(_refreshControl);
            }

            // The table becomes the whole view, so a subclass that wants another root view must
            // set View again afterwards.
            View = TableView;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            ScrollToErrorIndex();

            foreach (var set in ViewModelMappings)
            {
                var cellType = set.CellType;

                // The reuse identifier is the cell type's full name.
                TableView.RegisterClassForCellReuse(cellType, cellType.ToString());

                if (!_cellViewModelMap.ContainsKey(set.ModelType))
                {
                    _cellViewModelMap.Add(set.ModelType, set);
                }
                else
                {
                    $"{nameof(_cellViewModelMap)} already contains cell and viewmodel pairing".Log();
                }
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var bindings = this.CreateBindingSet<BaseListViewController<TViewModel>, TViewModel>();

            bindings.Bind(_refreshControl).For(v => v.IsRefreshing).To(vm => vm.IsBusy);
            bindings.Bind(_refreshControl).For(v => v.RefreshCommand).To(vm => vm.ReloadCommand);

            // The rows: the view model's cells, each shown by the cell its mapping names.
            var source = new Ralmevik.iOS.DataSources.PolymorphicTableViewSource(TableView, this);
            TableView.Source = source;
            bindings.Bind(source).For(v => v.ItemsSource).To(vm => vm.ListItems);
            bindings.Bind(source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            bindings.Bind(source).For(nameof(source.ReloadRequest)).To(vm => vm.ReloadRequest);

            bindings.Apply();

            TableView.ClearCalculatedCacheSizeOnDataSet();
        }

        private void ScrollToErrorIndex()
        {
            if (TableView == null) return;

            // With 5 rows in section 0, index 4 scrolls while 5 or -1 does nothing; only section 0
            // is checked.
            if (_errorIndex < 0 || TableView.NumberOfSections() == 0 || _errorIndex >= TableView.NumberOfRowsInSection(0)) return;

            var index = NSIndexPath.FromRowSection(_errorIndex, 0);
            TableView.ScrollToRow(index, UITableViewScrollPosition.Top, false);
        }

        public virtual bool ShouldSupportRefreshControl { get; } = false;

        public virtual UITableView TableView { get; protected set; }
    }
}
