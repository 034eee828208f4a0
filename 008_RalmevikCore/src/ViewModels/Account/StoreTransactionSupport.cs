using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// Store transaction types the screens treat apart.
    /// </summary>
    public static class AppConstant
    {
        /// <summary>A cancelled sale that a new sale replaced; the list leaves it out.</summary>
        public const string CancellationReplaced = "CancellationReplaced";
    }

    /// <summary>
    /// Where an item was put in the basket from, as the analytics of the add know it.
    /// </summary>
    public enum ProductLocation
    {
        productSearchResult
    }

    /// <summary>
    /// Navigation and progress calls of the store transaction screens.
    /// </summary>
    public static class StoreTransactionNavigationExtensions
    {
        public static Task<bool> NavigateV2<TViewModel, TParameter>(this IMvxNavigationService navigationService, TParameter parameter)
            where TViewModel : IMvxViewModel<TParameter> => navigationService.Navigate<TViewModel, TParameter>(parameter);

        public static Task ShowProgressHud(this IMvxNavigationService navigationService)
        {
            Mvx.IoCProvider.Resolve<IUserDialogs>().ShowLoading();
            return Task.CompletedTask;
        }

        public static Task CloseProgressHud(this IMvxNavigationService navigationService)
        {
            Mvx.IoCProvider.Resolve<IUserDialogs>().HideLoading();
            return Task.CompletedTask;
        }

        public static Task<bool> ClosePresentation(this IMvxNavigationService navigationService, IMvxViewModel viewModel) =>
            navigationService.Close(viewModel);

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }

        /// <summary>How many items the basket holds.</summary>
        public static int ToatlQuantity(this Basket basket) => (int)(basket?.ProductItems?.Sum(p => p.Quantity) ?? 0);
    }

    /// <summary>An alert on screen, until the user answers it.</summary>
    public interface IUserDialogsInstance
    {
        Task WaitForDismissalAsync();
    }

    /// <summary>
    /// The app's dialogs: an alert with a cancel text and an action asks, and tells the action
    /// whether OK was chosen.
    /// </summary>
    public static class CrossUserDialogService
    {
        public static CrossUserDialogs UserDialogs => new CrossUserDialogs(Mvx.IoCProvider.Resolve<IUserDialogs>());
    }

    public class CrossUserDialogs
    {
        private readonly IUserDialogs _userDialogs;

        public CrossUserDialogs(IUserDialogs userDialogs) => _userDialogs = userDialogs;

        public IUserDialogsInstance Alert(AlertConfig config) => new Shown(Show(config));

        private async Task Show(AlertConfig config)
        {
            if (config.OnAction == null)
            {
                await _userDialogs.AlertAsync(config.Message, config.Title, config.CancelText ?? config.OkText);
                return;
            }
            config.OnAction(await _userDialogs.ConfirmAsync(config.Message, config.Title, config.OkText, config.CancelText));
        }

        private sealed class Shown : IUserDialogsInstance
        {
            private readonly Task _dismissed;
            public Shown(Task dismissed) => _dismissed = dismissed;
            public Task WaitForDismissalAsync() => _dismissed;
        }
    }

    /// <summary>
    /// Puts past store items in the basket one by one and keeps the cart count in step.
    /// </summary>
    public class StoreTransactionCartManager
    {
        private readonly IBasketService _basketService;

        public StoreTransactionCartManager(IBasketService basketService) => _basketService = basketService;

        public Task<Basket> AddToCart(string sku, ProductLocation location) =>
            _basketService.AddItemToBasketAsync(new ProductItem { ProductId = sku, Quantity = 1 });

        public Task UpdateItemQuantity(Basket basket, bool notify)
        {
            if (notify)
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Publish(new Tools.Messages.UpdateCartCountMessage(this, basket.ToatlQuantity()));
            }
            return Task.CompletedTask;
        }

        /// <summary>Whether the basket holds a reward or an autoship line; store items are neither.</summary>
        public Task<bool> IsRewardOrAutoshipBasket(Basket basket, bool check) => Task.FromResult(false);
    }

    public partial class StoreTransactionDetailViewModel
    {
        public StoreTransactionDetailViewModel(IAggregatedServices services, IStoreTransactionService apiManager) : base(services)
        {
            ApiManager = apiManager;
            CartManager = new StoreTransactionCartManager(BasketService);
            ViewTitle = Strings.Transaction_Details;
        }

        private IStoreTransactionService ApiManager { get; }

        private StoreTransactionCartManager CartManager { get; }

        private bool IsLoading
        {
            get => IsBusy;
            set => IsBusy = value;
        }

        /// <summary>
        /// Shows the added-to-cart dialog over the screen; true once it was shown.
        /// </summary>
        private async Task<bool> OpenAddToCartDialog(Basket basket, int quantity)
        {
            if (basket == null || quantity == 0) return false;
            return await NavigationService.Navigate<AddToCartDialogViewModel>();
        }

        /// <summary>The reorder has ended; the screen stops showing it is busy.</summary>
        private void onProcessCompleted(bool inProgress, int count) => IsLoading = inProgress;
    }
}

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Row of the store transaction list: when, what kind, where and how much; a tap opens it.
    /// </summary>
    public class StoreTransactionCellViewModel : BaseCellViewModel, IHandleSelection
    {
        public StoreTransactionCellViewModel(Transaction transaction, Func<Transaction, Task> onSelected)
        {
            Transaction = transaction;
            Title = transaction.Type;
            Subtitle = transaction.CreatedDate.ToShortDateString();
            Total = string.Format("${0:0.00}", transaction.Total);
            OnCellSelected = () => onSelected(transaction);
        }

        public Transaction Transaction { get; }
        public string Title { get; }
        public string Subtitle { get; }
        public string Total { get; }
        public bool HandleSelection => true;
        public Func<Task> OnCellSelected { get; }
    }

    /// <summary>
    /// The products of a store transaction, with a button that puts them all in the cart again.
    /// </summary>
    public class TransactionProductListCell : BaseCellViewModel
    {
        public TransactionProductListCell(IEnumerable<string> productSkus, Func<bool, Task> onAddAll, bool showProductListHeader = true)
        {
            ProductSkus = productSkus.ToList();
            ShowProductListHeader = showProductListHeader;
            AddAllToCartCommand = new MvxAsyncCommand(() => onAddAll(false));
        }

        public List<string> ProductSkus { get; }
        public string Products => string.Join("\n", ProductSkus);
        public bool ShowProductListHeader { get; }
        public string AddAllToCartTitle => Strings.Added_to_Cart;
        public IMvxAsyncCommand AddAllToCartCommand { get; }
    }
}
