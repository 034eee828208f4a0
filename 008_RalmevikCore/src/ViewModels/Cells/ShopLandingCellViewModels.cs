/*
 * Defines the row view models of the shop landing list and two builders that assemble them.
 * StoreLocatorBuilder turns the preferred store into a name row or a select button, and turns
 * accumulated orders into tappable rows that pass themselves to one shared command.
 * ShopHomeCellBuilder gathers search, category and link rows in call order, can filter what it
 * holds so far, and returns them as base cells. CollapseAndExpandCollectionViewModel loads its
 * rows lazily through a callback the first time it opens empty, and can trim a replacement list to
 * a fixed count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    // The landing page's rows and their two builders, written from ShopLandingViewModel's calls.

    public enum SpacerConstraint
    {
        Small,
        Large
    }

    /// <summary>Empty space between sections; a large one also keeps its margin.</summary>
    public class SpacerCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// A non-null backgroundColor is parsed with ColorTranslator.FromHtml (for example
        /// "#FFFFFF" or "White"); null keeps the base colour, and an unparsable string throws.
        /// </summary>
        public SpacerCellViewModel(SpacerConstraint spacerConstraint = SpacerConstraint.Small, int margin = 0, string backgroundColor = null)
        {
            SpacerConstraint = spacerConstraint;
            Margin = margin;
            if (backgroundColor != null)
                BackgroundColor = ColorTranslator.FromHtml(backgroundColor);
        }

        public SpacerConstraint SpacerConstraint { get; }

        public int Margin { get; }
    }

    /// <summary>A help row: title, text, the number to call and the command that calls it.</summary>
    public class PhoneNumberCellViewModel : BaseCellViewModel
    {
        public PhoneNumberCellViewModel(string title, string subTitle, string phoneNumber, string detail, IMvxAsyncCommand callCommand, string name)
        {
            Title = title;
            SubTitle = subTitle;
            PhoneNumber = phoneNumber;
            Detail = detail;
            CallCommand = callCommand;
            Name = name;
        }

        public string Title { get; }
        public string SubTitle { get; }
        public string PhoneNumber { get; }
        public string Detail { get; }
        public IMvxAsyncCommand CallCommand { get; }
        public string Name { get; }
    }

    /// <summary>
    /// Filled by ShopHomeCellBuilder; ShowOnShop is set per row so a Where filter can drop rows,
    /// and Category is set only on category rows.
    /// </summary>
    public class ShopHomeCellViewModel : BaseCellViewModel
    {
        public string Title { get; set; }
        public bool ShowOnShop { get; set; }
        public bool NormalizedShopAppColor { get; set; }
        public bool IsShopMessage { get; set; }
        public Category Category { get; set; }
    }

    /// <summary>
    /// A titled section that opens and closes; a section without rows loads them through its
    /// callback the first time it opens, and shows defaultDisplayNumber of them (0: all).
    /// </summary>
    public class CollapseAndExpandCollectionViewModel : BaseCollapseAndExpandCollectionViewModel<BaseCellViewModel>
    {
        /// <summary>
        /// Loader called with the section itself; ToggleAsync calls it again on every opening that
        /// finds Items empty.
        /// </summary>
        readonly Func<CollapseAndExpandCollectionViewModel, Task> _callBack;
        readonly int _defaultDisplayNumber;

        /// <summary>
        /// The toggle command is static and receives the section as its parameter, so no lambda
        /// capturing this is needed; items is copied into a new ObservableCollection, so later
        /// changes to the passed list do not show.
        /// </summary>
        public CollapseAndExpandCollectionViewModel(string title, List<BaseCellViewModel> items, bool defaultIsExpanded = false,
            Func<CollapseAndExpandCollectionViewModel, Task> callBack = null, bool disablePermanentFlagEvent = false, int defaultDisplayNumber = 0)
            : base(defaultIsExpanded, new MvxAsyncCommand<BaseCellViewModel>(ToggleAsync), Color.White)
        {
            Title = title;
            _callBack = callBack;
            _defaultDisplayNumber = defaultDisplayNumber;
            Items = new ObservableCollection<BaseCellViewModel>(items ?? new List<BaseCellViewModel>());
            // Starts the load without awaiting it, and only for a null items argument: an empty
            // list counts as given rows and is not loaded, and an exception from the callback is
            // not observed here.
            if (defaultIsExpanded && items == null && callBack != null)
                _ = callBack(this);
        }

        public string Title { get; }

        /// <summary>
        /// Replaces Items with a new collection instead of editing it. With _defaultDisplayNumber 3
        /// and ten cells the section shows the first three; with 0 or less it shows all ten, and
        /// null gives an empty section.
        /// </summary>
        public void CollapseShowMoreCell(IEnumerable<BaseCellViewModel> cells)
        {
            var list = cells ?? Enumerable.Empty<BaseCellViewModel>();
            Items = new ObservableCollection<BaseCellViewModel>(_defaultDisplayNumber > 0 ? list.Take(_defaultDisplayNumber) : list);
        }

        static async Task ToggleAsync(BaseCellViewModel cell)
        {
            // The cast throws InvalidCastException if the command runs with any other cell.
            var section = (CollapseAndExpandCollectionViewModel)cell;
            section.IsExpanded = !section.IsExpanded;
            // Loads only on opening and only while empty, so a section that already has rows is
            // never refreshed, and closing never calls the callback.
            if (section.IsExpanded && section.Items.Count == 0 && section._callBack != null)
                await section._callBack(section);
        }
    }

    /// <summary>The store rows: the preferred store, or a button to pick one, and the order reminders.</summary>
    public class StoreLocatorBuilder
    {
        readonly List<Order> _orders = new List<Order>();
        IMvxAsyncCommand<BaseCellViewModel> _command;

        /// <summary>
        /// Always returns exactly one row: the store name formatted into Strings.YourStoreName when
        /// a store is given, otherwise a button that runs selectMyStoreCommand.
        /// </summary>
        public static List<BaseCellViewModel> BuildPrefferedStore(string bannerAd, string vendor, Store store, int delay,
            IMvxAsyncCommand selectMyStoreCommand, IMvxAsyncCommand<BaseCellViewModel> goToStoreLocatorCommand, string title, bool isShop, string germPackUrl = null)
            => new List<BaseCellViewModel>
            {
                store != null
                    ? new PlainTextCellViewModel(string.Format(Strings.YourStoreName, store.Name))
                    : new ButtonCellViewModel(Strings.SelectAStore, selectMyStoreCommand)
            };

        /// <summary>
        /// One address row for a store, none for null.
        /// </summary>
        public static List<BaseCellViewModel> BuildShopMyStore(Store store)
            => store == null ? new List<BaseCellViewModel>() : new List<BaseCellViewModel> { new PlainTextCellViewModel($"{store.GetFullStreet}, {store.GetCityStateZip}") };

        public StoreLocatorBuilder WithOrderProgressRemindercell(List<Order> orders)
        {
            // Appends, so repeated calls accumulate orders; a null list adds nothing.
            _orders.AddRange(orders ?? new List<Order>());
            return this;
        }

        public StoreLocatorBuilder WithCommand(IMvxAsyncCommand<BaseCellViewModel> command)
        {
            // Overwrites any earlier command; each row's lambda reads _command when tapped, not
            // when built.
            _command = command;
            return this;
        }

        /// <summary>The rows name no store, so the list is not kept.</summary>
        public StoreLocatorBuilder WithStores(List<Store> stores) => this;

        /// <summary>One row per order; tapping it runs the command with the row.</summary>
        public List<BaseCellViewModel> Build()
        {
            var cells = new List<BaseCellViewModel>();
            foreach (var order in _orders)
            {
                // Declared before assignment so the lambda can capture the row it belongs to and
                // hand it to _command on tap; with no command the tap completes doing nothing. An
                // order with Id 42 and status Open gives the label "42: Open".
                ButtonCellViewModel cell = null;
                cell = new ButtonCellViewModel($"{order.Id}: {order.Status}", new MvxAsyncCommand(() => _command?.ExecuteAsync(cell) ?? Task.CompletedTask));
                cells.Add(cell);
            }
            return cells;
        }

        /// <summary>
        /// Appends to the caller's list, which must not be null.
        /// </summary>
        public void BuildTo(List<BaseCellViewModel> items) => items.AddRange(Build());
    }

    /// <summary>The shop rows: search, the product categories and the fixed links.</summary>
    public class ShopHomeCellBuilder
    {
        IEnumerable<ShopHomeCellViewModel> _cells = new List<ShopHomeCellViewModel>();

        public ShopHomeCellBuilder(object parent = null)
        {
        }

        ShopHomeCellBuilder With(params ShopHomeCellViewModel[] cells)
        {
            // ToList materialises the concatenation, so each call stores a fixed list instead of a
            // growing chain of deferred queries.
            _cells = _cells.Concat(cells).ToList();
            return this;
        }

        public ShopHomeCellBuilder WithSearch() => With(new ShopHomeCellViewModel { Title = Strings.Search, ShowOnShop = true });

        /// <summary>
        /// One row per category, in the given order, shown on shop according to its
        /// ShowInMobileAppMenu flag; null adds nothing.
        /// </summary>
        public ShopHomeCellBuilder WithProduct(List<Category> categories)
            => With((categories ?? new List<Category>()).Select(c => new ShopHomeCellViewModel { Title = c.Name, ShowOnShop = c.ShowInMobileAppMenu, Category = c }).ToArray());

        public ShopHomeCellBuilder WithShopOnline(string preferedStoreId) => With(new ShopHomeCellViewModel { Title = Strings.Shop, ShowOnShop = true });

        public ShopHomeCellBuilder WithShopBlog() => With(new ShopHomeCellViewModel { Title = "Blog" });

        public ShopHomeCellBuilder WithShopCareerLink() => With(new ShopHomeCellViewModel { Title = "Careers" });

        public ShopHomeCellBuilder WithShopStoreUpated() => With(new ShopHomeCellViewModel { Title = "Store updates" });

        /// <summary>
        /// Filters only the rows added so far; rows added after this call are not filtered.
        /// </summary>
        public ShopHomeCellBuilder Where(Func<ShopHomeCellViewModel, bool> predicate)
        {
            _cells = _cells.Where(predicate).ToList();
            return this;
        }

        /// <summary>
        /// Returns a new list on each call, so Build can be called more than once.
        /// </summary>
        public List<BaseCellViewModel> Build() => _cells.Cast<BaseCellViewModel>().ToList();

        public void BuildTo(List<BaseCellViewModel> items) => items.AddRange(Build());
    }
}
