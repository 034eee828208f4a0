// Stand-in for MvvmCross.DroidX.RecyclerView (a recycler view bound to a list of view models:
// adapter, view holders, item template selectors) and MvvmCross.DroidX (swipe-to-refresh bound
// to a command), written from the Android app's callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.DroidX.RecyclerView.Model;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    /// <summary>Picks the layout of each item: a view type per item, a layout per view type.</summary>
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }

        int GetItemViewType(object forItemObject);

        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>Every item in the one layout ItemTemplateId.</summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector()
        {
        }

        public MvxDefaultTemplateSelector(int itemTemplateId)
        {
            ItemTemplateId = itemTemplateId;
        }

        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object forItemObject) => 0;

        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}

namespace MvvmCross.DroidX.RecyclerView.Model
{
    public class MvxViewHolderBoundEventArgs : EventArgs
    {
        public MvxViewHolderBoundEventArgs(int itemPosition, object dataContext, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder)
        {
            ItemPosition = itemPosition;
            DataContext = dataContext;
            Holder = holder;
        }

        public int ItemPosition { get; }

        public object DataContext { get; }

        public AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder Holder { get; }
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        IMvxTemplateSelector ItemTemplateSelector { get; set; }

        ICommand ItemClick { get; set; }

        ICommand ItemLongClick { get; set; }

        object GetItem(int viewPosition);
    }

    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }

        ICommand Click { get; set; }

        ICommand LongClick { get; set; }
    }

    /// <summary>
    /// Shows the items of ItemsSource: each item gets a view inflated (with its bindings) from the
    /// layout the template selector picks, bound to the item; a collection change redraws the list;
    /// a tap on an item runs ItemClick with the item.
    /// </summary>
    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;
        private INotifyCollectionChanged _observed;
        private IMvxTemplateSelector _itemTemplateSelector;

        public MvxRecyclerAdapter()
            : this(MvxAndroidBindingContext.Current)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        public MvxRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public event Action<MvxViewHolderBoundEventArgs> MvxViewHolderBound;

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value))
                    return;
                if (_observed != null)
                    _observed.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                _observed = value as INotifyCollectionChanged;
                if (_observed != null)
                    _observed.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set
            {
                if (ReferenceEquals(_itemTemplateSelector, value))
                    return;
                _itemTemplateSelector = value;
                if (_itemsSource != null)
                    NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource.Count();

        public virtual object GetItem(int viewPosition)
        {
            if (_itemsSource == null || viewPosition < 0 || viewPosition >= ItemCount)
                return null;
            return _itemsSource.ElementAt(viewPosition);
        }

        public override int GetItemViewType(int position)
        {
            var item = GetItem(position);
            return ItemTemplateSelector?.GetItemViewType(item) ?? 0;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
                Id = viewType
            };
        }

        /// <summary>The item view of a view type, inflated with its bindings in the holder's binding context.</summary>
        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var layoutId = ItemTemplateSelector?.GetItemLayoutId(viewType) ?? 0;
            if (layoutId == 0)
                throw new InvalidOperationException("The recycler view has no item template for view type " + viewType);
            return bindingContext.BindingInflate(layoutId, parent, false);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var dataContext = GetItem(position);
            if (holder is IMvxRecyclerViewHolder viewHolder)
            {
                viewHolder.DataContext = dataContext;
                viewHolder.Click ??= ItemClick;
                viewHolder.LongClick ??= ItemLongClick;
            }
            OnMvxViewHolderBound(new MvxViewHolderBoundEventArgs(position, dataContext, holder));
        }

        protected virtual void OnMvxViewHolderBound(MvxViewHolderBoundEventArgs obj) => MvxViewHolderBound?.Invoke(obj);

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is IMvxRecyclerViewHolder viewHolder)
                viewHolder.DataContext = null;
            base.OnViewRecycled(holder);
        }

        /// <summary>
        /// Every collection change redraws the whole list through NotifyDataSetChanged in this
        /// stub, unlike MvvmCross's adapter, which sends item-range notifications for adds,
        /// removes, moves and replaces and only redraws everything on a reset.
        /// </summary>
        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    /// <summary>The view of one item, bound to the item; a tap runs Click with the item.</summary>
    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder, IMvxAndroidBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView)
        {
            BindingContext = context;
            itemView.Click += OnItemViewClick;
            itemView.LongClick += OnItemViewLongClick;
        }

        public MvxRecyclerViewHolder(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext?.DataContext;
            set
            {
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

        /// <summary>The view type the holder was made for.</summary>
        public int Id { get; set; }

        public ICommand Click { get; set; }

        public ICommand LongClick { get; set; }

        private void OnItemViewClick(object sender, EventArgs e) => Execute(Click);

        private void OnItemViewLongClick(object sender, EventArgs e) => Execute(LongClick);

        private void Execute(ICommand command)
        {
            var item = DataContext;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }
    }

    /// <summary>
    /// A recycler view whose adapter is an MvxRecyclerAdapter (made in the binding context being
    /// inflated, with the layout attribute MvxItemTemplate as its item layout); ItemsSource,
    /// ItemClick and the template selector pass to the adapter, and to a new adapter set later.
    /// </summary>
    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        private const string AppNs = "http://schemas.android.com/apk/res-auto";

        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0, new MvxRecyclerAdapter())
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle)
            : this(context, attrs, defStyle, new MvxRecyclerAdapter())
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            // Only the MvxItemTemplate layout attribute is read here, and every item gets that one
            // layout through a default selector, unlike MvvmCross, which also reads an
            // MvxTemplateSelector attribute to build a selector type named in the layout.
            var templateId = ItemTemplateIdOf(context, attrs);
            if (adapter != null)
            {
                adapter.ItemTemplateSelector ??= new MvxDefaultTemplateSelector(templateId);
                Adapter = adapter;
            }
            SetLayoutManager(new LinearLayoutManager(context));
        }

        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private static int ItemTemplateIdOf(Context context, IAttributeSet attrs)
        {
            var value = attrs?.GetAttributeValue(AppNs, "MvxItemTemplate");
            if (string.IsNullOrEmpty(value))
                return 0;
            var name = value.Substring(value.IndexOf('/') + 1);
            return context?.Resources?.GetIdentifier(name, "layout", context.PackageName) ?? 0;
        }

        /// <summary>The adapter; a new one takes over the items, commands and template selector of the old.</summary>
        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (ReferenceEquals(existing, value))
                    return;
                if (existing != null && value != null)
                {
                    value.ItemClick ??= existing.ItemClick;
                    value.ItemLongClick ??= existing.ItemLongClick;
                    value.ItemTemplateSelector ??= existing.ItemTemplateSelector;
                    if (value.ItemsSource == null && existing.ItemsSource != null)
                    {
                        var items = existing.ItemsSource;
                        existing.ItemsSource = null;
                        value.ItemsSource = items;
                    }
                }
                SetAdapter(value as AndroidX.RecyclerView.Widget.RecyclerView.Adapter);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set
            {
                if (Adapter != null)
                    Adapter.ItemsSource = value;
            }
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set
            {
                if (Adapter != null)
                    Adapter.ItemTemplateSelector = value;
            }
        }

        public int ItemTemplateId
        {
            get => ItemTemplateSelector?.ItemTemplateId ?? 0;
            set
            {
                if (ItemTemplateSelector != null)
                    ItemTemplateSelector.ItemTemplateId = value;
            }
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set
            {
                if (Adapter != null)
                    Adapter.ItemClick = value;
            }
        }

        public ICommand ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set
            {
                if (Adapter != null)
                    Adapter.ItemLongClick = value;
            }
        }
    }
}

namespace MvvmCross.DroidX
{
    /// <summary>
    /// A pull-to-refresh container: a pull (on the text device, a tap on it) raises Refresh and runs
    /// RefreshCommand; Refreshing shows that a refresh is going on.
    /// </summary>
    [Register("mvvmcross/droidx/MvxSwipeRefreshLayout")]
    public class MvxSwipeRefreshLayout : FrameLayout
    {
        private bool _refreshing;

        public MvxSwipeRefreshLayout(Context context)
            : base(context)
        {
            // A tap stands in for the pull gesture here because this stub derives from
            // FrameLayout, unlike MvvmCross's layout, which derives from SwipeRefreshLayout and
            // also draws a spinner while Refreshing is true.
            Click += (s, e) => OnRefresh();
        }

        public MvxSwipeRefreshLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Click += (s, e) => OnRefresh();
        }

        protected MvxSwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ICommand RefreshCommand { get; set; }

        public event EventHandler Refresh;

        public event EventHandler RefreshingChanged;

        public bool Refreshing
        {
            get => _refreshing;
            set
            {
                if (_refreshing == value)
                    return;
                _refreshing = value;
                RefreshingChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnRefresh()
        {
            Refresh?.Invoke(this, EventArgs.Empty);
            var command = RefreshCommand;
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }
    }
}
