/*
 * Builds the scrollable treatment plan screen for a pool's water test and handles the actions
 * offered on it. Each time the view appears, InitViewAsync picks the pool and plan from the test
 * flow parameter, the server or the local store. It then fills the list with either one
 * empty-state cell or the full plan with its header, steps and footer cells. The pool and plan it
 * loads stay in fields, which the PDF, step-toggle and detail handlers read later. Other handlers
 * add a prescription's products to the cart, save step completion locally, and close the flow with
 * its follow-up prompts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO;
using Xamarin.Essentials;
using Strings = Ralmevik.Core.Tools.Strings;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    /// <summary>
    /// Screen model whose list cells come from the loaded plan, with commands for closing, store
    /// locator, new test and PDF.
    /// </summary>
    public class TreatmentPlanViewModel : BaseListViewModel<TreatmentPlanParameter>
    {
        /// <summary>
        /// Shared water test state: it supplies the guest's pool, and DoCloseAsync clears it when
        /// the flow closes.
        /// </summary>
        IModelState<WaterTestState> _waterTestState;
        /// <summary>
        /// Set in Prepare; null until then, which the flow check below treats as not in the flow.
        /// </summary>
        TreatmentPlanParameter _parameter;

        /// <summary>
        /// Both set by InitViewAsync and read later by DoViewPdf, OnStepToggled and GoToDetails, so
        /// those handlers see whatever the last load found.
        /// </summary>
        PoolProfile _currentPool;
        WaterTreatmentPlan _treatmentPlan;

        IMvxAsyncCommand _closeCommand;
        /// <summary>
        /// Each command is created on first access and then reused; the constructor touches
        /// DoWaterTest and StoreLocatorCommand while building the empty-state cells.
        /// </summary>
        public IMvxAsyncCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(DoCloseAsync));

        IMvxAsyncCommand _storeLocatorCommand;
        public IMvxAsyncCommand StoreLocatorCommand => _storeLocatorCommand ?? (_storeLocatorCommand = new MvxAsyncCommand(ShowStoreLocator));

        IMvxAsyncCommand _doWaterTest;
        public IMvxAsyncCommand DoWaterTest => _doWaterTest ?? (_doWaterTest = new MvxAsyncCommand(StartWaterTest));

        IMvxAsyncCommand _viewPdfCommand;
        public IMvxAsyncCommand ViewPdfCommand => _viewPdfCommand ?? (_viewPdfCommand = new MvxAsyncCommand(DoViewPdf));

        readonly TreatmentPlanStore _treatmentPlanStore;
        readonly TreatmentStepStore _treatmentStepStore;

        /// <summary>
        /// Empty-state cells built once and reused across reloads instead of being rebuilt on each
        /// appearance.
        /// </summary>
        readonly BaseCellViewModel _noWaterTestEmptyStateCell;
        readonly BaseCellViewModel _balancedWaterEmptyStateCell;

        #region State
        AddToCartDialogViewModel CreateInfoDialogViewModel() => new AddToCartDialogViewModel(NavigationService, AnalyticsService);
        /// <summary>
        /// Dialog shown after a successful add to cart; created on first use and the same instance
        /// reused afterwards.
        /// </summary>
        readonly Lazy<AddToCartDialogViewModel> _addToCartDialogViewModelLazy;

        bool _shouldShowBackButton;
        public bool IsShownWithinWaterTestFlow => _parameter?.IsShownWithinWaterTestFlow ?? false;
        public bool ShouldShowBackButton
        {
            get => _shouldShowBackButton;
            set => SetProperty(ref _shouldShowBackButton, value);
        }

        /// <summary>
        /// Starts true; DoCloseAsync takes its pop-to-pool-profile route only when this is false
        /// and the user is a guest.
        /// </summary>
        private bool IsPoolProfileSupportedForWaterTesting = true;
        #endregion

        public TreatmentPlanViewModel(
            IAggregatedServices aggregatesServices,
            TreatmentPlanStore treatmentPlanStore,
            TreatmentStepStore treatmentStepStore,
            IModelState<WaterTestState> waterTestState) : base(aggregatesServices)
        {
            ViewTitle = Strings.Treatment_Plan;
            _waterTestState = waterTestState;
            _treatmentPlanStore = treatmentPlanStore;
            _treatmentStepStore = treatmentStepStore;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;

            // The no-test cell's button starts a water test; the balanced-water cell's button
            // opens the store locator.
            _noWaterTestEmptyStateCell = new TreatmentPlanEmptyStateViewModel(Strings._You_Haven_t_Tested_Your_Water_Yet_, Strings.We_don_t_have_any_water_test_data_for_your_pool__Once_you_input_your_test_results__your_treatment_plan_will_appear_here_if_your_water_is_out_of_balance, "img_poolwhisperer", Strings.Test_Water, string.Empty, DoWaterTest);
            _balancedWaterEmptyStateCell = new TreatmentPlanEmptyStateViewModel(Strings.Pool_Whisperer, Strings.Balanced_Water, "img_poolwhisperer", Strings.Store_Locator, Strings.Balanced_Water_Button_Description, StoreLocatorCommand);
            _addToCartDialogViewModelLazy = new Lazy<AddToCartDialogViewModel>(CreateInfoDialogViewModel);
        }

        /// <summary>
        /// Runs before the view appears, so InitViewAsync can rely on the stored parameter.
        /// </summary>
        public override void Prepare(TreatmentPlanParameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Reloads the whole list on every appearance, so completed steps and a newly finished test
        /// show when the user comes back.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await InitViewAsync();
        }

        public Task InitViewAsync()
        {
            // Cells collect here and are assigned to ListItems only at the end; each early return
            // instead replaces the list with a single empty-state cell.
            var items = new MvxObservableCollection<BaseCellViewModel>();

            async Task Work()
            {
                var poolProfileStateState = _waterTestState.State;
                var isUserLoggedIn = SessionProvider.IsUserLoggedIn;
                // Inside the test flow the plan is the tested pool's, held in the water test state;
                // otherwise logged-in owners use their default pool from the server, and guests the
                // pool held in the state, which may itself be null.
                _currentPool = isUserLoggedIn && !IsShownWithinWaterTestFlow ? await HomeService.GetDefaultPoolProfileAsync() : poolProfileStateState?.PoolProfile;

                // In the flow the plan comes from the parameter with no server call; logged-in
                // users fetch it for their default pool; guests read the locally stored plans.
                if (IsShownWithinWaterTestFlow)
                {
                    _treatmentPlan = _parameter.TreatmentPlan;
                }
                else if (isUserLoggedIn)
                {
                    // A logged-in user with no default pool has nothing to test, so only the
                    // no-test cell is shown.
                    if (_currentPool == null)
                    {
                        ListItems = new ObservableCollection<BaseCellViewModel>{
                            _noWaterTestEmptyStateCell
                        };

                        return;
                    }

                    _treatmentPlan = await WaterTestService.GetTreatmentPlanAsync(_currentPool.Id);
                }
                else
                {
                    // Guests get the first stored plan, and the pool attached to that plan
                    // replaces the pool taken from the state.
                    var plans = await _treatmentPlanStore.GetAllAsync();
                    _treatmentPlan = plans?.FirstOrDefault();
                    _currentPool = _treatmentPlan?.PoolProfile;
                }

                // No plan could be found for this pool or user, so this shows the "no longer
                // available" message with a test button.
                if (_treatmentPlan == null)
                {
                    ListItems = new ObservableCollection<BaseCellViewModel>{
                        new TreatmentPlanEmptyStateViewModel(
                            Strings.TreatmentPlanNoLongerAvailable,
                            Strings.PleaseTestWater,
                            "img_poolwhisperer",
                            Strings.Test_Water,
                            string.Empty,
                            DoWaterTest)
                    };
                    return;
                }

                // A plan with no prescriptions is treated the same as having no test data.
                if (_treatmentPlan?.Prescriptions.IsNullOrEmpty() ?? true)
                {
                    ListItems = new ObservableCollection<BaseCellViewModel>{
                        _noWaterTestEmptyStateCell
                    };
                    return;
                }

                // If every prescription has blank text, e.g. two prescriptions whose text is only
                // whitespace, the water counts as balanced and only that cell is shown.
                if (_treatmentPlan.Prescriptions.TrueForAll(p => string.IsNullOrWhiteSpace(p.PrescriptionText)))
                {
                    ListItems = new ObservableCollection<BaseCellViewModel>{
                        _balancedWaterEmptyStateCell
                    };
                    return;
                }

                // Guests who just tested see an account prompt as the first cell.
                if (IsShownWithinWaterTestFlow && !SessionProvider.IsUserLoggedIn)
                {
                    items.Insert(0, new MessageButtonCellViewModel(Strings.Create_Account, Strings.Create_an_account_to_save_your_pool_profile_for_faster_pool_testing_, true,
                        new MvxAsyncCommand(CreateAccountAsync))
                    {
                        BackgroundColor = Colors.White
                    });
                }

                items.Add(new WaterTestQualityScoreCellViewModel(Strings.Water_Test_Quality_Score, _treatmentPlan.WaterTestScore));
                items.Add(new PlainTextCellViewModel(Strings.Tap_to_view_label)
                {
                    BackgroundColor = Colors.LightGrayBackgroundColor,
                    Alignment = TextAlignment.Center
                });
                items.Add(new MessageCellViewModel(Strings.Treatment_Plan_Warning));

                // Overwrites the plan's own list, so later handlers see only steps with text,
                // ordered by priority. For example, priorities 3, 1, 2 with step 2 blank become 1,
                // 3.
                _treatmentPlan.Prescriptions = _treatmentPlan.Prescriptions
                    .Where(p => !string.IsNullOrWhiteSpace(p.PrescriptionText))
                    .OrderBy(tp => tp.PrescriptionPriority)
                    .ToList();

                // Completion comes from the local step store, matched by the plan's ResultsId and
                // the step's priority as text (priority 2 becomes "2"). This must match the id
                // OnStepToggled writes.
                var existingStates = await _treatmentStepStore.GetAllAsync();
                var stepResults = existingStates.Where(s => s.TreatmentPlanId == _treatmentPlan.ResultsId);
                foreach (var step in _treatmentPlan.Prescriptions)
                {
                    // A step with no stored record starts as not completed.
                    var isCompleted = stepResults.FirstOrDefault(s => s.StepId.Equals(step.PrescriptionPriority.ToString(), System.StringComparison.InvariantCulture))?.IsCompleted ?? false;
                    items.Add(new TreatmentCellViewModel(step, isCompleted, OnStepToggled, GoToDetails, AddFirstAvailableItemToCartAsync));
                }

                // The PDF cell is shown only to logged-in users.
                if (SessionProvider.IsUserLoggedIn)
                {
                    items.Add(new TreatmentPlanPdfCellViewModel(DoViewPdf));
                }

                items.Add(new NeedHelpCellViewModel(Strings.Need_Help_Subtext, StoreLocatorCommand, ButtonStyle.Secondary)
                {
                    BackgroundColor = Colors.White,
                });

                items.Add(new ButtonCellViewModel(Strings.Done, CloseCommand, ButtonStyle.Primary));
                items.Add(new PlainTextCellViewModel(Strings.Legal_Disclaimer)
                {
                    TextColor = Colors.WarmGrey,
                });
                ListItems = items;
            }

            // The returned task covers the whole load, so ViewAppearing awaits it.
            return GetFromApi(Work);
        }

        /// <summary>
        /// Adds to the cart the first product of the prescription that succeeds, trying products in
        /// order. If none succeeds, an alert naming the prescription is shown and nothing else
        /// happens.
        /// </summary>
        Task AddFirstAvailableItemToCartAsync(Prescription prescription)
        {
            async Task Work()
            {
                // Products sold only in store are skipped, and links are deduplicated so each
                // product is fetched once.
                var products = prescription.Products.Where(p => !p.IsInStoreOnly()).Select(p => p.Link).Distinct().ToList();

                List<Product> listedProducts = await ShopService.GetProductsAsync(products);

                List<ProductItem> convertedProducts = listedProducts.Select(x => ProductItem.FromProduct(x, 1)).ToList();

                // A guest session is started when none exists, before any basket call is made.
                if (!SessionProvider.HasSession)
                {
                    await AuthenticationService.LoginGuestAsync();
                }

                Basket cart = null;
                var anySuccess = false;

                foreach (var pItem in listedProducts)
                {
                    cart = await AddItemToCartAsync(pItem);

                    if (cart == null)
                    {
                        continue;
                    }

                    anySuccess = true;
                    break;
                }

                if (!anySuccess)
                {
                    await UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.ItemRemoved,
                        Message = $"{Strings.TPProductsNotAdded}{System.Environment.NewLine}{System.Environment.NewLine}{prescription.PrescriptionTitle}"
                    });
                    return;
                }

                TrackAddToCartEvent();

                Vibration.Vibrate(500);
                // Badge count is the sum of quantities in the returned basket, e.g. two lines of
                // quantity 1 and 3 give 4.
                CartItemCount = cart?.ProductItems?.Sum(x => (int)x.Quantity) ?? 0;

                await NavigationService.ChangePresentation(new ShowDialogPresentationHint(_addToCartDialogViewModelLazy.Value));
            }

            // The click is tracked as soon as it is tapped, whether or not an item is then added.
            TrackEvent("Click", AnalyticsHelper.AddToCartTp);
            return GetFromApi(Work);
        }

        /// <summary>
        /// Returns the updated basket, or null if the product could not be added. A product with
        /// variants tries each orderable variant in turn, loading its details and adding it. The
        /// first success is returned; if variant A throws and B works, B's basket is returned. A
        /// product without variants is added directly.
        /// </summary>
        async Task<Basket> AddItemToCartAsync(Product product)
        {
            Basket cart = null;

            if (product.Variants?.Any() == true)
            {
                var orderableVariants = product.GetOrderableVariants();

                if (!orderableVariants.Any())
                {
                    // Returns null when variants exist but none can be ordered.
                    return default;
                }

                foreach (var variant in orderableVariants)
                {
                    try
                    {
                        product = await ShopService.GetProductDetailsByIdAsync(variant);
                        cart = await BasketService.AddItemToBasketAsync(ProductItem.FromProduct(product, 1));

                        return cart;
                    }
                    catch (System.Exception)
                    {
                        // An error on one variant moves on to the next one instead of ending the
                        // attempt.
                        continue;
                    }
                }
            }
            else
            {
                try
                {
                    cart = await BasketService.AddItemToBasketAsync(ProductItem.FromProduct(product, 1));
                }
                catch (System.Exception)
                {
                }
            }
            return cart;
        }

        Task DoViewPdf()
        {
            // The PDF needs both a pool id and a loaded plan, so without either this does nothing.
            if (_currentPool == null || _treatmentPlan == null)
            {
                return Task.CompletedTask;
            }

            // Tracked only when both values exist, so the early exit above records no event.
            TrackEvent("Click", AnalyticsHelper.DownloadTpPdf);
            async Task Work()
            {
                // Asks for the PDF by pool id and plan ResultsId, then opens the result in the
                // browser.
                var pdf = await WaterTestService.GetTreatmentPlanPdfAsync(_currentPool.Id, _treatmentPlan.ResultsId);

                await PlatformService.OpenFileInBrowserAsync(pdf);
            }

            return GetFromApi(Work);
        }

        /// <summary>
        /// Saves a step's completion locally under the same plan-and-priority id that InitViewAsync
        /// reads. It creates the record on first toggle and relies on _treatmentPlan already being
        /// loaded.
        /// </summary>
        async Task OnStepToggled(Prescription treatment, bool completed)
        {
            var step = await _treatmentStepStore.GetById(WaterTreatmentStep.GetId(_treatmentPlan.ResultsId, treatment.PrescriptionPriority.ToString()));
            if (step == null)
            {
                step = new WaterTreatmentStep(_treatmentPlan.ResultsId, treatment.PrescriptionPriority.ToString());
            }
            step.IsCompleted = completed;
            await _treatmentStepStore.UpsertAsync(step);
        }

        /// <summary>
        /// Closes the plan screen. Guests in the flow are first offered to create an account; if
        /// they accept, the screen stays and the water test state is kept. Otherwise the state is
        /// cleared, a review prompt is requested for the flow, and the voice shortcut offer may be
        /// shown once before the modal closes.
        /// </summary>
        async Task DoCloseAsync()
        {
            // Home cache is cleared first so the home screen reloads after any of the routes
            // below.
            HomeService.InvalidateHomeCache();
            if (!IsPoolProfileSupportedForWaterTesting && !SessionProvider.IsUserLoggedIn)
            {
                //There is a issue with the iphone 6 were it navigates to the homepage incase the native backbutton hasnt been disabled properly
                //Inorder to not close out the register account view by mistake, its navigation has been altered.
                await NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(WaterTestingCreatePoolProfileViewModel)));
                return;
            }

            if (!SessionProvider.IsUserLoggedIn && IsShownWithinWaterTestFlow)
            {
                var isSave = await UserDialogs.ConfirmAsync(Strings.Guest_Treatment_Plan_Close_Alert, Strings.Create_Account, Strings.Yes, Strings.No);
                if (isSave)
                {
                    await CreateAccountAsync();
                    return;
                }
            }

            _waterTestState.State = null;

            if (IsShownWithinWaterTestFlow)
            {
                Messenger.Publish(new ShowReviewPromptMessage(this));
            }

            // The flag is set before the user answers, so the offer appears at most once.
            // Accepting goes to assistant settings instead of closing the modal.
            if (!Settings.HasPromptedVoiceShortcut && !_parameter.IsShownFromAsistantWaterTestFlow)
            {
                var isIos = DeviceInfo.Platform == DevicePlatform.iOS;
                var voiceMessage = isIos ? Strings.SiriMessage : Strings.GoogleAsistantMessage;
                var voiceTitle = isIos ? Strings.SiriTitle : Strings.GoogleAsistantTitle;

                Settings.HasPromptedVoiceShortcut = true;
                if (await UserDialogs.ConfirmAsync(voiceMessage, voiceTitle))
                {
                    await NavigationService.Navigate<AssistantSettingsViewModel>();
                    return;
                }
            }

            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        /// <summary>
        /// Opens account creation for the water test flow; used by the account prompt cell and by
        /// the close dialog.
        /// </summary>
        Task CreateAccountAsync() => NavigationService.Navigate(typeof(WaterTestCreateAccountViewModel));

        /// <summary>
        /// Closes the modal before switching to the store locator tab.
        /// </summary>
        async Task ShowStoreLocator()
        {
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            await NavigationService.Navigate<StoreLocatorTabViewModel>();
        }

        Task StartWaterTest()
        {
            TrackEvent("Click", AnalyticsHelper.StartWaterTestEvent);
            // The start-test click is tracked before navigating to the test input screen.
            return NavigationService.Navigate<WaterTestInputViewModel>();
        }

        /// <summary>
        /// Opens the step's detail screen with the selected prescription and the current pool.
        /// </summary>
        Task GoToDetails(Prescription prescription)
        {
            TrackEvent("Click", AnalyticsHelper.TreatmentPlanDetailEvent);
            var param = new TreatmentDetailParameter
            {
                Prescription = prescription,
                PoolProfile = _currentPool
            };
            return NavigationService.Navigate<TreatmentDetailParameter>(typeof(TreatmentPlanDetailViewModel), param);
        }
    }
}
