/*
 * Shows the products of a past store transaction and lets the user buy them again. Prepare keeps
 * the transaction, looks up its SKUs through ApiManager and builds a spacer, a product list cell
 * and a spacer. That cell's callback adds every order item to the cart through CartManager, then
 * moves to the shop tab and shows an alert. ButtonCommand takes a second route through ApiManager
 * and the add-to-cart dialog. Both routes check the transaction's Warning list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Commands;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Account
{
	public partial class StoreTransactionDetailViewModel : BaseListViewModel<Transaction>
	{
		private IMvxAsyncCommand _buttonCommand;
		private IMvxAsyncCommand _backCommand;

		private readonly Lazy<AddToCartDialogViewModel> _addToCartDialogViewModelLazy;

		private Transaction _transaction;

		public IMvxAsyncCommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new MvxAsyncCommand(async () =>
		{
			IUserDialogsInstance userDialogsInstance = null;
			// With warnings present nothing is added: the alert is shown, the progress hud is
			// hidden while it is up and shown again once it is dismissed.
			if (_transaction.Warning is not null && _transaction.Warning.Count > 0)
			{
				var text = AppText.addedtocart;
				var addTitle = AppText.Ok;
				userDialogsInstance = CrossUserDialogService.UserDialogs?.Alert(new AlertConfig
				{
					Title = text,
					CancelText = addTitle
				});
				NavigationService.CloseProgressHud();
				if(userDialogsInstance != null)
					await userDialogsInstance.WaitForDismissalAsync();
				NavigationService.ShowProgressHud();
			}
			else
			{
				Basket updatedBasket = null;

				updatedBasket = await ApiManager
					.AssociateBasketToCustomerWithAdHocReplacement(_transaction.OrderItemList);

				// OpenAddToCartDialog is given the basket and its total quantity; only a true
				// result leads to the view-basket alert.
				var success = await OpenAddToCartDialog(updatedBasket, updatedBasket.ToatlQuantity());

				if (success)
				{
					var text = AppText.addedtocart;
					var addTitle = AppText.ViewBasketTitle;
					userDialogsInstance = CrossUserDialogService.UserDialogs?.
						Alert(new AlertConfig()
						{
							Title = text,
							OkText = addTitle,
							CancelText = AppText.Cancel,
							OnAction = async (arg) =>
							{
								// arg is true for the OK choice, the view-basket button;
								// cancelling leaves the user on this screen.
								if (arg)
								{
									await NavigationService.CloseProgressHud();
									await NavigationService.Navigate<Checkout.CartViewModel>();
								}
							}
						});

				}
			}
		}));

		public IMvxAsyncCommand BackCommand => _backCommand ?? (_backCommand = new MvxAsyncCommand(async () =>
		{
			await NavigationService.ClosePresentation(this);
		}));
		
		public override async void Prepare(Transaction parameter)
		{
			_transaction = parameter;
			var listItem = new List<BaseCellViewModel>();
			// ListItems is assigned after this try, so on failure it gets whatever cells were
			// added before the exception; an empty or null OrderItemList yields an empty list.
			try
			{
				if (parameter.OrderItemList is not null && parameter.OrderItemList.Count > 0)
				{
					// Only the SKUs of these placeholder products are used, to query the API; the
					// list is replaced by the API's products below.
					var itemsWithNonNullSKU = parameter.OrderItemList
						.Where(x => x.Product_SKU is not null)
						.Select(item => new Tuple<ProductItem, Product>(null, new Product() { ProductSKU = item.Product_SKU }))
						.ToList();

					var items = await ApiManager
						.GetProductListProducts(itemsWithNonNullSKU.Select(item => item.Item2.ProductSKU).ToList());

					itemsWithNonNullSKU = items.Select(item => new Tuple<ProductItem, Product>(null, item)).ToList();

					var productsDict = itemsWithNonNullSKU.Select(item => item.Item2);

					// Keeps order items whose SKU matches a returned product with a non-null
					// brand; productsDict is a deferred query re-run for each item. Example: items
					// with SKUs A, B and null, and products A (brand set) and B (no brand), give
					// just A.
					var thisProductNonNullSKU = _transaction.OrderItemList
						.Where(x => productsDict.Any(p => p.cms_brand__c is not null && p.ProductSKU == x.Product_SKU))
						.SelectMany(item => new[]
						{
							new { ProductCode = item.Product_ProductCode, ProductSKU = item.Product_SKU }
						})
						.ToList();

					listItem.Add(new EmptyCellViewModel("header", 15));
					listItem.Add(new TransactionProductListCell(thisProductNonNullSKU.Select(item => item.ProductSKU), async (isAdh) =>
					{
						IsLoading = true;

						try
						{
							foreach (var item in _transaction.OrderItemList)
							{
								// The warning check sits inside the loop, so with any warning no
								// item is added, while the steps after the loop still run.
								if (_transaction.Warning is null || _transaction.Warning.Count == 0)
								{
									var updatedBasket = await CartManager.AddToCart(item.Product_SKU, ProductLocation.productSearchResult);

									await CartManager.UpdateItemQuantity(updatedBasket, true);
									// The second argument is false only for transactions of type
									// CancellationReplaced.
									await CartManager.IsRewardOrAutoshipBasket(updatedBasket, _transaction.Type != AppConstant.CancellationReplaced);
								}
							}
							onProcessCompleted(false, 0);
							await NavigationService.Navigate<Shop.ShopTabViewModel>();

							IUserDialogsInstance userDialogsInstance = null;

							userDialogsInstance = CrossUserDialogService.UserDialogs?.Alert(new AlertConfig
							{
								Title = AppText.newOrderGotCreated,
								OkText = AppText.Ok
							});

							// The dismissal task is started first, then the hud is swapped after
							// 400 ms; the task is then awaited until the alert is closed.
							var task = userDialogsInstance?.WaitForDismissalAsync() ?? Task.CompletedTask;
							await Task.Delay(400);
							NavigationService.CloseProgressHud();
							NavigationService.ShowProgressHud();
							await task;
							NavigationService.CloseProgressHud();
						}
						catch (Exception e)
						{
							await Utils.LogErrorAndReportToBugsnag(e);
						}
						finally
						{
							IsLoading = false;
						}
					}, showProductListHeader:false));
					listItem.Add(new EmptyCellViewModel("footer", 15));
				}
			}
			catch (Exception e)
			{
				await Utils.LogErrorAndReportToBugsnag(e);
			}

			ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(listItem);
		}
	}
}
