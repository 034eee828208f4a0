/*
 * Backs an order-summary cell in checkout: two item lists, row visibility flags, a message and a
 * view-order button, with every settable property raising a change notification through
 * MutatePropertyChanged. Taps arrive through two commands that are created on first read. Each
 * command ignores input while Common.WereItemsAdded is true, handles only ProductViewModel items,
 * turns that product's horizontal scrolling off and hands control to a callback the owner passed
 * to the constructor. Whenever a view asks either command whether it can run, IsEnabled is queued
 * back to true on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Microsoft.Maui.ApplicationModel;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutOrderSummaryViewModel : BaseCellViewModel
    {

        private readonly IMvxNavigationService _navigationService;

        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        /// <summary>
        /// Created on first read and cached in the backing field, so every binding gets the same
        /// instance. Unlike the view-order command, this one does not turn the product's horizontal
        /// scrolling back on after the callback.
        /// </summary>
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand = _itemSelectedCommand ?? new MvxAsyncCommand<BaseCellViewModel>(
                async (itemObject) =>
                {
                    if (Common.WereItemsAdded) return;

                    if (itemObject is ProductViewModel product)
                    {
                        product.IsHorizontalScroll = false;

                        // Passes this summary cell, not the tapped product, to the owner's
                        // callback.
                        await _itemSelectionCallback(this);
                    }

                }, (x) => { MainThread.BeginInvokeOnMainThread(() => { IsEnabled = true; }); return true; });


        private IMvxAsyncCommand<BaseCellViewModel> _viewOrderButtonCommand;
        /// <summary>
        /// Same caching and guards as ItemSelectedCommand, but the callback takes no arguments.
        /// </summary>
        public IMvxAsyncCommand<BaseCellViewModel> ViewOrderButtonCommand => _viewOrderButtonCommand = _viewOrderButtonCommand ?? new MvxAsyncCommand<BaseCellViewModel>(
                async (itemObject) =>
                {
                    if (Common.WereItemsAdded) return;

                    if (itemObject is ProductViewModel product)
                    {
                        product.IsHorizontalScroll = false;
                        await _viewOrderButtonnCallback();
                        // Re-enabling is queued to the main thread from a started task that is not
                        // awaited, so it may run after scrolling is restored by the next
                        // statement, and after the command has returned.
                        _ = Task.Factory.StartNew(() => MainThread.BeginInvokeOnMainThread(() => { IsEnabled = true; }), TaskCreationOptions.DenyChildAttach).ConfigureAwait(false);
                        // Scrolling comes back only after the awaited callback finishes; if the
                        // callback throws, this is not reached and scrolling stays off.
                        product.IsHorizontalScroll = true;
                    }

                }, (x) => { MainThread.BeginInvokeOnMainThread(() => { IsEnabled = true; }); return true; });

        /// <summary>
        /// Receives the showProductList constructor argument; on item selection it is called with
        /// this cell.
        /// </summary>
        private readonly Func<CheckoutOrderSummaryViewModel, Task> _itemSelectionCallback;
        /// <summary>
        /// Receives navigateToOrderDetail and is awaited by ViewOrderButtonCommand.
        /// </summary>
        private readonly Func<Task> _viewOrderButtonnCallback;


        private bool _isHorizontalScroll;

        public bool IsHorizontalScroll
        {
            get => _isHorizontalScroll;
            set
            {
                _isHorizontalScroll = value;
                MutatePropertyChanged(() => IsHorizontalScroll);
            }
        }

        private bool _FirstRowVisibility;
        public bool FirstRowVisibility
        {
            get => _FirstRowVisibility;
            set
            {
                _FirstRowVisibility = value;
                MutatePropertyChanged(() => FirstRowVisibility);
            }
        }

        private ButtonStyle _applyButtonStyle;
        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set
            {
                _applyButtonStyle = value;
                MutatePropertyChanged(() => ApplyButtonStyle);
            }
        }


        private int _listItemsCount;
        public int ListItemsCount
        {

            get => _listItemsCount;

            set
            {
                _listItemsCount = value;
                MutatePropertyChanged(() => ListItemsCount);
            }
        }

        private ObservableCollection<BaseCellViewModel> _listItems { get; set; }
        public ObservableCollection<BaseCellViewModel> ListItems
        {

            get => _listItems;

            set
            {
                _listItems = value;
                MutatePropertyChanged(() => ListItems);
            }
        }

        private ObservableCollection<BaseCellViewModel> _listItems2 { get; set; }
        public ObservableCollection<BaseCellViewModel> ListItems2
        {

            get => _listItems2;

            set
            {
                _listItems2 = value;
                MutatePropertyChanged(() => ListItems2);
            }
        }

        private bool _secondRowVisibility;
        public bool SecondRowVisibility
        {
            get => _secondRowVisibility;
            set
            {
                _secondRowVisibility = value;
                MutatePropertyChanged(() => SecondRowVisibility);
            }
        }

        /// <summary>
        /// Set to true from the main thread each time either command's can-execute check runs.
        /// </summary>
        private bool _IsEnabled;
        public bool IsEnabled
        {
            get => _IsEnabled;
            set
            {
                _IsEnabled = value;
                MutatePropertyChanged(() => IsEnabled);
            }
        }

        public string ProductId { get; private set; }

        private bool isUserLoggedIN;

        private bool _ViewOrderButtonVisibility;

        public bool ViewOrderButtonVisibility
        {
            get => _ViewOrderButtonVisibility;
            set
            {
                _ViewOrderButtonVisibility = value;
                MutatePropertyChanged(() => ViewOrderButtonVisibility);
            }
        }

        private string _Message;

        public string Message
        {
            get => _Message;
            set
            {
                _Message = value;
                MutatePropertyChanged(() => Message);
            }
        }

        /// <summary>
        /// Keeps the two callbacks and the login flag.
        /// </summary>
        public CheckoutOrderSummaryViewModel(IMvxNavigationService navigationService,
            List<Product> productList,
            Func<CheckoutOrderSummaryViewModel, Task> showProductList,
            Func<Task> navigateToOrderDetail,
            bool isUserLogged)
        {
            _itemSelectionCallback = showProductList;
            _viewOrderButtonnCallback = navigateToOrderDetail;
            // Writes the field rather than the property, so no change notification is raised
            // during construction.
            _ViewOrderButtonVisibility = isUserLogged;
        }
    }
}
