/*
 * Shows the order confirmation list for the order given to Prepare, then uploads any water test
 * states stored on the device and either refreshes the token or sends a guest to account creation.
 * Prepare must run before ReloadDataAsync, because it sets _order, bpg and the reward text, and it
 * prepares the address and payment cells. ReloadDataAsync builds the cells in a fixed order: the
 * top alert, the estimated reward cell, one summary cell per product item, then the subscription
 * and important alerts. The continue and back commands do nothing unless RequestSession returns a
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Models;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.SAL;
using MvvmCross.Navigation;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public partial class CheckoutOrderConfirmationViewModel : BaseListViewModel<Tuple<string, Ralmevik.DTO.Salesforce.Order, bool>>
    {
        readonly IAggregatedServices _aggregatedServices;
        Ralmevik.DTO.Salesforce.Order _order;
        string _estimatedRewardValue;
        IMvxAsyncCommand? _buttonCommand;
        IMvxAsyncCommand? _backCommand;
        IMvxAsyncCommand? _showRewardInfoAlert;
        private IRootStore _rootStore;
        /// <summary>
        /// Set from the third tuple item in Prepare and passed unchanged into every product summary
        /// cell.
        /// </summary>
        bool bpg;

        public CheckoutOrderConfirmationViewModel(IAggregatedServices services) : base(services)
        {
            _aggregatedServices = services;
        }

        /// <inheritdoc />
        public IMvxAsyncCommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new MvxAsyncCommand(async () =>
        {
            // Without a session the command returns before setting IsBusy or reloading the basket.
            if (await RequestSession() == null)
                return;

            IsBusy = true;
            // The basket is reloaded before the store message is published, so listeners see the
            // current basket before the payment methods step opens.
            await BasketService.GetCurrentBasketAsync();

            Messenger.Publish(new Ralmevik.Core.Tools.Messages.BasketStoreMessage(this));
            await NavigationService.Navigate<CheckoutPaymentMethodsViewModel, Ralmevik.Core.Routing.Parameters.CheckoutPaymentMethodParameter>(new Ralmevik.Core.Routing.Parameters.CheckoutPaymentMethodParameter { CheckoutStep = CheckoutStep.PaymentMethod });
        }));

        private async Task ProcessPoolRegistration()
        {
            var session = await RequestSession();
            if (session != null)
            {
                // UploadLocalWaterTestState returns true on every path that completes, so this
                // branch runs whenever a session exists.
                bool localProfilesUploaded = await UploadLocalWaterTestState();

                if (localProfilesUploaded)
                {
                    //Refresh the session if the user was logged in, to drop any local state information
                    if (IsUserLoggedIn)
                        await AuthenticationService.RefreshTokenAsync();
                    else
                    {
                        // Guests with a session are sent to account creation after their local
                        // states are uploaded.
                        await NavigationService.Navigate<Ralmevik.Core.ViewModels.Account.CreateAccountViewModel>();
                    }
                }
            }


        }

        private async Task<bool> UploadLocalWaterTestState()
        {
            var localWaterTestStates = await _appSettings.GetLocalWaterTestStates();

            if (localWaterTestStates.Any())
            {
                foreach (var waterTestState in localWaterTestStates)
                {
                    // If an upload throws, the loop stops and the clear below is skipped, so the
                    // stored states remain on the device.
                    var poolProfile = await _aggregatedServices.UploadTestState(waterTestState);
                    int id = 0;

                    // A profile is flagged completed only when TestedBy parses as an int, for
                    // example "42"; otherwise the upload still counts but no flag is set.
                    if (int.TryParse(_appSettings.TestedBy, out id))
                        await _aggregatedServices.PoolProfileService.FlagProfileCompleted(poolProfile, id);
                }

                // Cleared only after every state has been uploaded.
                await _appSettings.LocalWaterTestStatesClear();
            }

            return true;
        }

        /// <summary>
        /// The property has only a setter. Setting false does nothing, and setting true waits
        /// synchronously on RequestSession and copies the customer id and session into app
        /// settings.
        /// </summary>
        bool isGuestUserRegistered
        {
            set
            {
                if (value)
                {
                    var registeredGuestUser = RequestSession().Result;

                    if (registeredGuestUser != null)
                    {
                        _appSettings.UserId = registeredGuestUser.Customer.CustomerId;
                        _appSettings.E2ESession = registeredGuestUser;
                    }
                }
            }
        }

        /// <inheritdoc />
        public IMvxAsyncCommand BackCommand => _backCommand ?? (_backCommand = new MvxAsyncCommand(async () =>
        {
            if (await RequestSession() == null)
                return;

            // The page closes only when a session exists.
            await NavigationService.Close(this);
        }));

        public IMvxAsyncCommand ShowRewardInfoAlert => _showRewardInfoAlert ?? (_showRewardInfoAlert = new MvxAsyncCommand(async () =>
        {
            var alertConfig = new AlertConfig()
                .SetMessage("On Order Value + Tax");

            await UserDialogs.AlertAsync(alertConfig);
        }));

        /// <inheritdoc />
        public override void Prepare(Tuple<string, Ralmevik.DTO.Salesforce.Order, bool> parameter)
        {
            _order = parameter.Item2;
            bpg = parameter.Item3;
            // The "N2" format gives two decimals with group separators, for example 1234.5 becomes
            // "1,234.50" under an en-US culture.
            _estimatedRewardValue = _appSettings.RewardDollars.ToString("N2");

            _addressCell.Prepare((name: _order.BillingAddress.FullName,
                 address: _order.BillingAddress.ToHumanReadableString(),
                 phone: _order.BillingAddress.Phone,
                 () =>
                 {
                     // The edit callback is a no-op for guests, while logged-in users open the
                     // shipping address step.
                     return !IsUserLoggedIn ? Task.CompletedTask : NavigationService.Navigate<ShippingViewModel, CheckoutStep, bool>(CheckoutStep.ShippingAddress);
                 }));

            _paymentCell.Prepare(_order.PaymentInstruments.ToPaymentMethodString());
        }

        /// <inheritdoc />
        protected override async Task ReloadDataAsync()
        {
            IsBusy = true;

            var result = new List<BaseCellViewModel>();
            result.Add(_topAlertCell);

            var products = await GetProducts();
            int index = 0;
            _order?.ProductItems?.ForEach(productItem =>
            {
                var cell = new OrderSummaryCellViewModel();
                List<string> waterTestKeys = new List<string>();
                string? productName = null;

                if (products != null)
                {
                    // A product name and water test keys are used only when both the product and
                    // its test group are found. Otherwise the cell falls back to ProductId, or to
                    // "" if that is null.
                    var product = products.FirstOrDefault(m => m.ProductId == productItem.ProductId);
                    var group = product == null ? null : TestGroups.FirstOrDefault(m => m.Test_Group_Id == product.TestGroupId);

                    if (group != null)
                    {
                        GroupKeys.TryGetValue(group.Key, out var keys);
                        if (keys != null)
                        {
                            foreach (var key in keys)
                            {
                                // Null keys are kept as empty strings, so the key count still
                                // matches the group.
                                waterTestKeys.Add(key.Key ?? "");
                            }
                        }

                        productName = product.Name;
                    }
                }

                var rewards = new List<(string? name, double? amount)>();
                if (productItem.Reward != null)
                {
                    productItem.Reward?.ForEach(reward =>
                    {
                        // A reward with a null Value still adds an entry, with both name and
                        // amount null.
                        rewards.Add((reward.Value?.RuleName, reward.Value?.PointsCreated));
                    });
                }

                cell.Prepare((name: productName ?? productItem.ProductId ?? "",
                price: productItem.BasePrice,
                quantity: productItem.Quantity,
                imageName: $"{productItem.ProductId}_{RemoteImageSize.List.ToRemoteString()}",
                 waterTestKeys,
                bpg,
                 rewards: rewards,
                 _appSettings.ProductCodes,
                 type: TestResultType.Confirmation));
                //If there can never be more than one product, because the app only allows a user to test one profile at a time.
                if (index == 0)
                {
                    result.Add(_estimatedRewardCell);
                    _estimatedRewardCell.Prepare(_estimatedRewardValue);
                }

                result.Add(cell);
                index++;
            });

            result.Add(_subscriptionAlertCell);
            result.Add(_importantAlertCell);

            // The whole collection is replaced, not updated in place.
            ListItems = result.ToObservableCollection();

            // Registration runs after the list has been assigned, so the confirmation content is
            // in place before any navigation to account creation.
            await ProcessPoolRegistration();

            if (IsUserLoggedIn)
            {
                // Only logged-in users have their cached profile query cleared.
                await PoolProfileService.ClearUserProfilesQueryCache();
            }

            IsBusy = false;
        }
    }
}
