/*
 * Shows a list of product cells built from search hits for one store, and forwards a tap to the
 * tapped cell's own selection handler. The navigation-service constructor sets up the lists. The
 * search-hit constructor chains to it and then calls addItems, which wraps each hit in a
 * ProductCellViewModel. Each new cell is appended both to a plain List and to the observable
 * collection the view binds to. ListItems and Products both refer to that same observable
 * collection, so items added later appear without reassigning anything.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells;

public class ProductCollectionCellViewModel : BaseCellViewModel {
    private readonly IMvxNavigationService _navigationService;

    /// <summary>
    /// True only when the device idiom is Phone. It gates the IsHorizontalScroll setter.
    /// </summary>
    private static bool IsPhone => Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Phone;

    /// <summary>
    /// Created on the first read of ItemSelectedCommand and reused after that. An item that does
    /// not implement IHandleSelection, or has a null OnCellSelected, yields a completed task.
    /// </summary>
    private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;

    /// <summary>
    /// Opens what the selected item opens (a product item opens its detail page).
    /// </summary>
    public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(
        item => (item as IHandleSelection)?.OnCellSelected?.Invoke() ?? Task.CompletedTask));

    /// <summary>
    /// Assignments are kept only on phones. On any other idiom, setting true is ignored and the
    /// value stays at its default of false.
    /// </summary>
    public bool IsHorizontalScroll {
        private get { return _isHorizontalScroll; }
        set { if (IsPhone) { _isHorizontalScroll = value; } }
    }

    private ObservableCollection<BaseCellViewModel> _listItemsStore;

    /// <summary>
    /// Private property over _listItemsStore. addItems and Products both go through it.
    /// </summary>
    private ObservableCollection<BaseCellViewModel> _listItems {
        get { return _listItemsStore; }
        set { _listItemsStore = value; }
    }

    /// <summary>
    /// The constructor assigns it the same instance as _listItems, so cells appended by addItems
    /// show up in whatever the view bound here.
    /// </summary>
    public ObservableCollection<BaseCellViewModel> ListItems { private get; set; }

    /// <summary>The product items shown (the list addItems fills).</summary>
    public ObservableCollection<BaseCellViewModel> Products => _listItems;

    /// <summary>
    /// Same instance as ItemSelectedCommand, created lazily on whichever is read first.
    /// </summary>
    public IMvxAsyncCommand<BaseCellViewModel> ProductSelectedCommand => ItemSelectedCommand;

    /// <summary>A featured list is drawn with tighter spacing; nothing marks a list featured yet.</summary>
    public bool IsFeatured { get; set; }

    /// <summary>
    /// Receives every cell addItems creates, in the same order as _listItems.
    /// </summary>
    private List<BaseCellViewModel> savedListItems;

    private bool _isHorizontalScroll;

    /// <summary>
    /// Chaining to the other constructor first matters: it creates both lists, and without it
    /// addItems would touch null collections.
    /// </summary>
    public ProductCollectionCellViewModel(List<ProductSearchHit> listItems, IMvxNavigationService navigationService, Store store)
        : this(navigationService) {
        addItems(listItems, store);
    }

    /// <summary>
    /// A null list returns with no change, and an empty list adds nothing. Calls append rather than
    /// replace, and nothing is de-duplicated. For example, three hits followed by two more leave
    /// five cells in each list, all tied to the given store.
    /// </summary>
    public void addItems(List<ProductSearchHit> productSearchHits, Store store) {
        if (productSearchHits == null)
            return;
        foreach (var productSearchHit in productSearchHits) {
            var item = new ProductCellViewModel(_navigationService, productSearchHit, store);
            savedListItems.Add(item);
            _listItems.Add(item);
        }
    }

    /// <summary>
    /// Must run before any addItems call. It creates savedListItems and _listItems and points
    /// ListItems at the same collection.
    /// </summary>
    public ProductCollectionCellViewModel(IMvxNavigationService navigationService) {
        _navigationService = navigationService;
        savedListItems = new List<BaseCellViewModel>();
        _listItems = new ObservableCollection<BaseCellViewModel>();
        ListItems = _listItems;
    }
}
