// Stand-in for MvvmCross.Platforms.Ios.Binding.Views (bindable views, cells, table and collection
// sources, the refresh control), written from the iOS app's callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using CoreGraphics;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Attributes;
using MvvmCross.Views;
using ObjCRuntime;
using UIKit;

namespace MvvmCross.Platforms.Ios.Binding.Views
{
    /// <summary>A view that holds a binding context: its data context is what its bindings read.</summary>
    public interface IMvxBindable : IMvxBindingContextOwner, IMvxDataConsumer
    {
    }

    public class MvxView : UIView, IMvxBindable
    {
        public MvxView()
        {
        }

        public MvxView(CGRect frame) : base(frame)
        {
        }

        public MvxView(NativeHandle handle) : base(handle)
        {
        }

        public MvxView(IntPtr handle) : this(new NativeHandle(handle))
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        [MvxSetToNullAfterBinding]
        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    public class MvxTableViewCell : UITableViewCell, IMvxBindable
    {
        public MvxTableViewCell()
        {
        }

        public MvxTableViewCell(CGRect frame) : base(frame)
        {
        }

        public MvxTableViewCell(UITableViewCellStyle style, string reuseIdentifier) : base(style, reuseIdentifier)
        {
        }

        public MvxTableViewCell(NativeHandle handle) : base(handle)
        {
        }

        public MvxTableViewCell(IntPtr handle) : this(new NativeHandle(handle))
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxTaskBasedBindingContext();

        [MvxSetToNullAfterBinding]
        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Unlike MvxTableViewCell above and the library's collection cell, this stub has no Dispose
    /// override, so disposing the cell leaves its bindings in place rather than clearing them.
    /// </summary>
    public class MvxCollectionViewCell : UICollectionViewCell, IMvxBindable
    {
        public MvxCollectionViewCell()
        {
        }

        public MvxCollectionViewCell(CGRect frame) : base(frame)
        {
        }

        public MvxCollectionViewCell(NativeHandle handle) : base(handle)
        {
        }

        public MvxCollectionViewCell(IntPtr handle) : this(new NativeHandle(handle))
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxTaskBasedBindingContext();

        [MvxSetToNullAfterBinding]
        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    /// <summary>A header or footer view with a binding context.</summary>
    public class MvxTableViewHeaderFooterView : UITableViewHeaderFooterView, IMvxBindable
    {
        public MvxTableViewHeaderFooterView()
        {
        }

        public MvxTableViewHeaderFooterView(NativeHandle handle) : base(handle)
        {
        }

        public MvxTableViewHeaderFooterView(IntPtr handle) : this(new NativeHandle(handle))
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxTaskBasedBindingContext();

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    /// <summary>Keeps the item list of a source and tells the source when the list changes.</summary>
    internal sealed class MvxItemsHolder
    {
        private IEnumerable _itemsSource;
        private readonly Action _changed;

        public MvxItemsHolder(Action changed)
        {
            _changed = changed;
        }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value))
                    return;
                if (_itemsSource is INotifyCollectionChanged oldCollection)
                    oldCollection.CollectionChanged -= OnCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection)
                    newCollection.CollectionChanged += OnCollectionChanged;
                _changed();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (MainLoop.IsMainThread)
                _changed();
            else
                MainLoop.Post(_changed);
        }

        public int Count => _itemsSource == null ? 0 : _itemsSource is ICollection c ? c.Count : _itemsSource.Cast<object>().Count();

        public object ElementAt(int index)
        {
            if (_itemsSource == null || index < 0)
                return null;
            if (_itemsSource is IList list)
                return index < list.Count ? list[index] : null;
            return _itemsSource.Cast<object>().Skip(index).FirstOrDefault();
        }
    }

    /// <summary>
    /// A table source over a bound list: one section, a row per item, each cell given its item
    /// as data context; selecting a row sets SelectedItem and runs SelectionChangedCommand.
    /// </summary>
    public class MvxTableViewSource : UITableViewSource
    {
        private readonly MvxItemsHolder _items;
        private object _selectedItem;

        public MvxTableViewSource(UITableView tableView)
        {
            TableView = tableView;
            _items = new MvxItemsHolder(ReloadTableData);
        }

        public MvxTableViewSource(IntPtr handle) : base(new NativeHandle(handle))
        {
            _items = new MvxItemsHolder(ReloadTableData);
        }

        protected UITableView TableView { get; }

        public bool DeselectAutomatically { get; set; }

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            get => _items.ItemsSource;
            set => _items.ItemsSource = value;
        }

        public ICommand SelectionChangedCommand { get; set; }

        public ICommand AccessoryTappedCommand { get; set; }

        public event EventHandler SelectedItemChanged;

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (ReferenceEquals(_selectedItem, value))
                    return;
                _selectedItem = value;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Every new ItemsSource and every collection change ends here and reloads the whole table.
        /// The library's source can instead animate inserted, removed and replaced rows when
        /// UseAnimations is set; this stub has no such option.
        /// </summary>
        public virtual void ReloadTableData()
        {
            TableView?.ReloadData();
        }

        protected virtual object GetItemAt(NSIndexPath indexPath) => _items.ElementAt((int)indexPath.Row);

        /// <summary>The cell for an item: dequeued with the identifier the source was given (a subclass chooses otherwise).</summary>
        protected virtual UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
            => tableView.DequeueReusableCell(CellIdentifier ?? "MvxTableViewCell");

        /// <summary>
        /// The library's MvxTableViewSource is abstract and leaves making cells to subclasses. In
        /// this stub the base source is concrete: with no identifier it dequeues under the literal
        /// name MvxTableViewCell, and UIKit answers that dequeue with null when no cell is
        /// registered or queued under the name.
        /// </summary>
        protected virtual string CellIdentifier => null;

        public override nint RowsInSection(UITableView tableview, nint section) => _items.Count;

        public override nint NumberOfSections(UITableView tableView) => 1;

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var item = GetItemAt(indexPath);
            var cell = GetOrCreateCellFor(tableView, indexPath, item);
            if (cell is IMvxDataConsumer bindable)
                bindable.DataContext = item;
            return cell;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            if (DeselectAutomatically)
                tableView.DeselectRow(indexPath, true);

            var item = GetItemAt(indexPath);
            var command = SelectionChangedCommand;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
            SelectedItem = item;
        }

        public override void AccessoryButtonTapped(UITableView tableView, NSIndexPath indexPath)
        {
            var item = GetItemAt(indexPath);
            if (AccessoryTappedCommand != null && AccessoryTappedCommand.CanExecute(item))
                AccessoryTappedCommand.Execute(item);
        }
    }

    /// <summary>Every row is one cell type, made from a nib or a class and dequeued by one identifier.</summary>
    public class MvxSimpleTableViewSource : MvxTableViewSource
    {
        private readonly string _cellIdentifier;

        public MvxSimpleTableViewSource(UITableView tableView, string nibName, string cellIdentifier = null, NSBundle bundle = null)
            : base(tableView)
        {
            _cellIdentifier = string.IsNullOrEmpty(cellIdentifier) ? nibName : cellIdentifier;
            tableView.RegisterNibForCellReuse(UINib.FromName(nibName, bundle ?? NSBundle.MainBundle), _cellIdentifier);
        }

        public MvxSimpleTableViewSource(UITableView tableView, Type cellType, string cellIdentifier = null)
            : base(tableView)
        {
            _cellIdentifier = string.IsNullOrEmpty(cellIdentifier) ? cellType.Name : cellIdentifier;
            tableView.RegisterClassForCellReuse(cellType, _cellIdentifier);
        }

        protected override string CellIdentifier => _cellIdentifier;

        protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
            => tableView.DequeueReusableCell(_cellIdentifier, indexPath);
    }

    /// <summary>Rows are plain cells showing each item's text.</summary>
    public class MvxStandardTableViewSource : MvxTableViewSource
    {
        private const string CellId = "MvxStandardTableViewCell";

        public MvxStandardTableViewSource(UITableView tableView) : base(tableView)
        {
        }

        /// <summary>
        /// This stub writes the item's ToString text straight into the cell's label. The library's
        /// standard source instead makes bindable standard cells whose text comes from bindings
        /// against the item.
        /// </summary>
        protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
        {
            var cell = tableView.DequeueReusableCell(CellId) ?? new UITableViewCell(UITableViewCellStyle.Default, CellId);
            if (cell.TextLabel != null)
                cell.TextLabel.Text = item?.ToString();
            return cell;
        }
    }

    /// <summary>
    /// A collection source over a bound list: one section, an item cell per item (dequeued with
    /// the identifier given), each cell given its item as data context; selecting an item runs
    /// SelectionChangedCommand.
    /// </summary>
    public class MvxCollectionViewSource : UICollectionViewSource
    {
        private readonly MvxItemsHolder _items;
        private object _selectedItem;

        protected MvxCollectionViewSource()
        {
            _items = new MvxItemsHolder(ReloadData);
        }

        public MvxCollectionViewSource(UICollectionView collectionView)
        {
            CollectionView = collectionView;
            _items = new MvxItemsHolder(ReloadData);
        }

        public MvxCollectionViewSource(UICollectionView collectionView, NSString defaultCellIdentifier)
            : this(collectionView)
        {
            DefaultCellIdentifier = defaultCellIdentifier;
        }

        protected UICollectionView CollectionView { get; set; }

        protected NSString DefaultCellIdentifier { get; }

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            get => _items.ItemsSource;
            set => _items.ItemsSource = value;
        }

        public ICommand SelectionChangedCommand { get; set; }

        public event EventHandler SelectedItemChanged;

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (ReferenceEquals(_selectedItem, value))
                    return;
                _selectedItem = value;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void ReloadData()
        {
            CollectionView?.ReloadData();
        }

        protected virtual object GetItemAt(NSIndexPath indexPath) => _items.ElementAt((int)indexPath.Row);

        protected virtual UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object item)
            => (UICollectionViewCell)collectionView.DequeueReusableCell(DefaultCellIdentifier, indexPath);

        public override nint NumberOfSections(UICollectionView collectionView) => 1;

        public override nint GetItemsCount(UICollectionView collectionView, nint section) => _items.Count;

        public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
        {
            var item = GetItemAt(indexPath);
            var cell = GetOrCreateCellFor(collectionView, indexPath, item);
            if (cell is IMvxDataConsumer bindable)
                bindable.DataContext = item;
            return cell;
        }

        public override void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath)
        {
            var item = GetItemAt(indexPath);
            var command = SelectionChangedCommand;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
            SelectedItem = item;
        }
    }
}

namespace MvvmCross.Platforms.Ios.Views
{
    /// <summary>A pull-to-refresh control: pulling runs RefreshCommand; IsRefreshing shows or ends the spinner.</summary>
    public class MvxUIRefreshControl : UIRefreshControl
    {
        private bool _isRefreshing;

        public MvxUIRefreshControl()
        {
            ValueChanged += (sender, args) =>
            {
                var command = RefreshCommand;
                if (command != null && command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public string Message
        {
            get => AttributedTitle?.Value;
            set => AttributedTitle = new NSAttributedString(value ?? string.Empty);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                if (value)
                    BeginRefreshing();
                else
                    EndRefreshing();
            }
        }

        public ICommand RefreshCommand { get; set; }
    }
}
