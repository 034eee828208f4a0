/*
 * Collects one water test from thirteen numeric input cells and writes the valid values into a
 * shared WaterTestState held by IModelState. Initialize resets that state and builds the cells
 * once, so it must run before ViewAppearing. ViewAppearing rebuilds the list each time the view
 * shows. For a logged-in user it puts a pool-profile dropdown first and picks a starting profile,
 * and changing the dropdown reloads the chosen profile into the state. The Next command clears the
 * state, validates only non-blank cells and copies their parsed values. When all of them pass, it
 * navigates to login, profile creation or the summary, depending on the session and the profile.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Services;
using Strings = Ralmevik.Core.Tools.Strings;
using WaterTestType = Ralmevik.DTO.Constants.WaterTestType;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestInputViewModel : BaseListViewModel
    {
        // -------------------------------------------
        #region Fields

        private readonly IModelState<WaterTestState> _waterTestState;
        /// <summary>
        /// One cell per chemical. Next finds the state property for a value by comparing each
        /// tested cell with these references, so the objects placed into ListItems must be these
        /// same instances.
        /// </summary>
        private WaterTestingInputCellViewModel _phInputCell;
        private WaterTestingInputCellViewModel _facInputCell;
        private WaterTestingInputCellViewModel _alkInputCell;
        private WaterTestingInputCellViewModel _cyaInputCell;
        private WaterTestingInputCellViewModel _tacInputCell;
        private WaterTestingInputCellViewModel _chInputCell;
        private WaterTestingInputCellViewModel _tdsInputCell;
        private WaterTestingInputCellViewModel _poInputCell;
        private WaterTestingInputCellViewModel _ironInputCell;
        private WaterTestingInputCellViewModel _copperInputCell;
        private WaterTestingInputCellViewModel _saltInputCell;
        private WaterTestingInputCellViewModel _bromineInputCell;
        private WaterTestingInputCellViewModel _biguanidesInputCell;

        /// <summary>
        /// Both commands are created on first access and reused after that.
        /// </summary>
        private IMvxAsyncCommand _nextButtonClickedCommand;
        private IMvxAsyncCommand _closeCommand;
        private bool _showErrorMessage;
        private string _validationErrorMessage;

        private DropDownCellViewModel _poolProfileDropDown;
        /// <summary>
        /// Holds only profiles with a name, in the same order the dropdown lists them, so a
        /// dropdown SelectedIndex indexes straight into this list.
        /// </summary>
        private List<PoolProfile> _profiles;
        /// <summary>
        /// Token for the weak SelectedIndex subscription, kept so ViewDestroy can dispose it.
        /// </summary>
        private IDisposable _profileChangedSubscription;
        #endregion
        // -------------------------------------------
        #region Properties

        public IMvxAsyncCommand NextButtonClickedCommand => _nextButtonClickedCommand ?? (_nextButtonClickedCommand = new MvxAsyncCommand(OnNextButtonClickedAsync));

        public IMvxAsyncCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(DoCloseAsync));

        /// <summary>
        /// True only after Next was pressed with every input cell blank.
        /// </summary>
        public bool ShowErrorMessage
        {
            get => _showErrorMessage;
            set
            {
                SetProperty(ref _showErrorMessage, value);
            }
        }

        public string ValidationErrorMessage
        {
            get => _validationErrorMessage;
            set
            {
                SetProperty(ref _validationErrorMessage, value);
            }
        }
        /// <summary>
        /// A single space, used as the validation message whenever at least one value was entered.
        /// </summary>
        private readonly string _blankErrorMessage = " ";

        #endregion
        // -------------------------------------------

        public WaterTestInputViewModel(IAggregatedServices aggregatesServices,
            IModelState<WaterTestState> waterTestState)
            : base(aggregatesServices)
        {
            ViewTitle = Strings.Water_Test;
            _waterTestState = waterTestState;
        }

        // -------------------------------------------
        #region Lifecycle

        public override async Task Initialize()
        {
            await base.Initialize();
            // A new state on each initialization, so readings or a profile from an earlier test
            // start out absent.
            _waterTestState.State = new WaterTestState()
;
            // Every cell uses a decimal keyboard with a Next action. The exception is biguanides,
            // the last cell in list order, which uses Done.
            _phInputCell = new WaterTestingInputCellViewModel(WaterTestType.pH)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _facInputCell = new WaterTestingInputCellViewModel(WaterTestType.FreeAvailableChlorine)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _alkInputCell = new WaterTestingInputCellViewModel(WaterTestType.Alkalinity) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _cyaInputCell = new WaterTestingInputCellViewModel(WaterTestType.CyanuricAcid) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _tacInputCell = new WaterTestingInputCellViewModel(WaterTestType.AvailableChlorine) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _chInputCell = new WaterTestingInputCellViewModel(WaterTestType.CalciumHardness) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _poInputCell = new WaterTestingInputCellViewModel(WaterTestType.Phosphates) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _ironInputCell = new WaterTestingInputCellViewModel(WaterTestType.Iron) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _copperInputCell = new WaterTestingInputCellViewModel(WaterTestType.Copper) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _tdsInputCell = new WaterTestingInputCellViewModel(WaterTestType.DissolvedSolids) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _saltInputCell = new WaterTestingInputCellViewModel(WaterTestType.Salt) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _bromineInputCell = new WaterTestingInputCellViewModel(WaterTestType.Bromine) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
            };
            _biguanidesInputCell = new WaterTestingInputCellViewModel(WaterTestType.Biguanides) 
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Done,
            };
        }
        
        /// <summary>
        /// Declared async void because it overrides a synchronous lifecycle method. The whole list
        /// is rebuilt inside GetFromApi every time the view appears.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await GetFromApi(
            async () =>
            {
                var state = _waterTestState.State;

                var items = new List<BaseCellViewModel>();
                // Guests get no dropdown, and the state's PoolProfile is left as it is.
                if (SessionProvider.IsUserLoggedIn)
                {
                    _profiles = await PoolProfileService.GetPoolProfileListAsync();
                    // If the service returns null, the null-conditional call yields null and the
                    // list falls back to empty, so the steps below never see null.
                    _profiles = _profiles?.SanitizeAndLogPoolProfileErrors(Logger, SessionProvider.Session.Customer.Email, SessionProvider.Session.Customer.CRelateCustomerID) ?? new List<PoolProfile>();
                    // Unnamed profiles are dropped because the dropdown shows names. Building both
                    // from this one filtered list keeps dropdown and list indexes aligned.
                    _profiles = _profiles.Where(x => !string.IsNullOrEmpty(x.PoolName)).ToList();

                    if (_profiles?.Any() == true)
                    {
                        // The default profile is used as the starting selection. If it is null,
                        // the dropdown and the state's PoolProfile fall back to the first listed profile.
                        state.PoolProfile = await HomeService.GetDefaultPoolProfileAsync()
                            ?? await PoolProfileService.GetPoolProfileAsync(_profiles.First().Id);
                        // The initial selection is the state's profile name, else the first
                        // profile's name, else empty. For example, a default profile named "Back
                        // Yard" is preselected by that name.
                        _poolProfileDropDown = DropDownCellViewModel.RequiredDropdown(Strings.Pool, _profiles.Select(x => x.PoolName), state?.PoolProfile?.PoolName ?? _profiles?.FirstOrDefault()?.PoolName ?? string.Empty);
                        // Any SelectedIndex change runs OnPoolProfileChanged.
                        _profileChangedSubscription = _poolProfileDropDown.WeakSubscribe(() => _poolProfileDropDown.SelectedIndex, OnPoolProfileChanged);
                        items.Add(_poolProfileDropDown);
                    }
                }
                // Instruction text placed above the inputs; Next skips it because it is not an
                // input cell.
                items.Add(new PlainTextCellViewModel(Strings.Using_a_strip_or_water_test_kit) { Alignment = TextAlignment.Center, TextColor = Colors.DarkGrey });
                items.Add(_phInputCell);
                items.Add(_facInputCell);
                items.Add(_alkInputCell);
                items.Add(_cyaInputCell);
                items.Add(_tacInputCell);
                items.Add(_chInputCell);
                items.Add(_poInputCell);
                items.Add(_ironInputCell);
                items.Add(_copperInputCell);
                items.Add(_tdsInputCell);
                items.Add(_saltInputCell);
                items.Add(_bromineInputCell);
                items.Add(_biguanidesInputCell);

                // Assigning a new collection, rather than adding to the old one, keeps repeated
                // appearances from duplicating cells.
                ListItems = new ObservableCollection<BaseCellViewModel>(items);
            }, true);
        }

        /// <summary>
        /// Fetches the full profile for the selected index and stores it in the state, which
        /// HandleValidationPassed later checks to choose between the summary and profile creation.
        /// </summary>
        private async void OnPoolProfileChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TrackEvent("Click", AnalyticsHelper.WaterTestSelectPool);
            await GetFromApi(
                async () =>
                {
                    var profile = await PoolProfileService.GetPoolProfileAsync((_profiles[_poolProfileDropDown.SelectedIndex].Id));
                    _waterTestState.State.PoolProfile = profile;
                }, true);
        }
        #endregion
        // -------------------------------------------
        #region Private methods

        private async Task OnNextButtonClickedAsync()
        {
            // Filtering by type skips the dropdown and the instruction text.
            var inputCells = ListItems.OfType<WaterTestingInputCellViewModel>();
            var waterTest = _waterTestState.State;
            // This query is lazy, so Any, the loop and the final Count each evaluate it again
            // against the cells' current values.
            var testedChemicals = inputCells.Where(p => !string.IsNullOrWhiteSpace(p.Value));
            var hasTestedAnChemical = testedChemicals?.Any() ?? false;

            int validatedChemicalsCount = 0;

            // Clear runs on every press, before any value is copied, even when every cell is
            // blank.
            waterTest.Clear();

            if (hasTestedAnChemical) // validate only if user has actually saved at least one chemical value
            {
                foreach (var chemical in testedChemicals)
                {
                    //validation
                    chemical.Validate();
                    // Counts cells that pass, for the all-valid check at the end.
                    if (!chemical.IsInvalid)
                    {
                        validatedChemicalsCount++;
                    }

                    if (!chemical.IsInvalid)
                    {
                        if (chemical == _phInputCell)
                        {
                            // pH goes through decimal rounding to one place with the default
                            // midpoint-to-even rule. For example, "7.25" becomes 7.2 and "7.35"
                            // becomes 7.4, which is then stored as float.
                            var phRound = Math.Round(decimal.Parse(_phInputCell.Value), 1);
                            waterTest.Ph = (float)phRound;
                        }
                        if (chemical == _facInputCell)
                        {
                            // Free chlorine, alkalinity, cyanuric acid, total chlorine, iron,
                            // copper, bromine and biguanides are stored as parsed, without
                            // rounding.
                            waterTest.FreeAvailableChlorine = float.Parse(_facInputCell.Value);
                        }
                        if (chemical == _alkInputCell)
                        {
                            waterTest.TotalAlkalinity = float.Parse(_alkInputCell.Value);
                        }
                        if (chemical == _cyaInputCell)
                        {
                            waterTest.CyanuricAcid = float.Parse(_cyaInputCell.Value);
                        }
                        if (chemical == _tacInputCell)
                        {
                            waterTest.TotalAvailableChlorine = float.Parse(_tacInputCell.Value);
                        }
                        if (chemical == _chInputCell)
                        {
                            // Calcium hardness, dissolved solids, phosphates and salt are rounded
                            // up to whole numbers. For example, "250.2" becomes 251.
                            waterTest.CalciumHardness = (float)Math.Ceiling(float.Parse(_chInputCell.Value));
                        }
                        if (chemical == _tdsInputCell)
                        {
                            waterTest.TotalDissolvedSolids = (float)Math.Ceiling(float.Parse(_tdsInputCell.Value));
                        }
                        if (chemical == _poInputCell)
                        {
                            waterTest.Phosphates = (float)Math.Ceiling(float.Parse(_poInputCell.Value));
                        }
                        if (chemical == _ironInputCell)
                        {
                            waterTest.Iron = float.Parse(_ironInputCell.Value);
                        }
                        if (chemical == _copperInputCell)
                        {
                            waterTest.Copper = float.Parse(_copperInputCell.Value);
                        }
                        if (chemical == _saltInputCell)
                        {
                            waterTest.Salt = (float)Math.Ceiling(float.Parse(_saltInputCell.Value));
                        }
                        if (chemical == _bromineInputCell)
                        {
                            waterTest.Bromine = float.Parse(_bromineInputCell.Value);
                        }
                        if (chemical == _biguanidesInputCell)
                        {
                            waterTest.Biguanides = float.Parse(_biguanidesInputCell.Value);
                        }
                    }
                }
            }

            // Blank cells are never validated, so any message left from an earlier press is
            // cleared here.
            var blankValues = inputCells.Where(p => string.IsNullOrWhiteSpace(p.Value));
            foreach (var chemical in blankValues)
            {
                chemical.ClearValidationMessage();
            }

            // The shared message is shown only when nothing was entered at all; per-cell problems
            // are left to each cell's own validation message.
            ShowErrorMessage = !hasTestedAnChemical;
            ValidationErrorMessage = hasTestedAnChemical ? _blankErrorMessage : Strings.Please_enter_a_value_for_at_least_one_chemical;

            // Moves on only if at least one cell has a value and every non-blank cell passed. For
            // example, three entries with one invalid gives 2 of 3, and the screen stays put.
            if (hasTestedAnChemical && validatedChemicalsCount == testedChemicals.Count())
            {
                await HandleValidationPassed();
            }
            else
            {
                // A new collection holding the same cells is assigned, so the list is set again
                // and the cells appear with their updated validation state.
                var temp = new MvvmCross.ViewModels.MvxObservableCollection<BaseCellViewModel>(ListItems);
                ListItems = temp;
            }
        }

        /// <summary>
        /// Chooses the next screen: login for guests, profile creation for a logged-in user with no
        /// profile in the state, otherwise the summary.
        /// </summary>
        private Task HandleValidationPassed()
        {
            var waterTest = _waterTestState.State;
            bool hasNoPoolId = SessionProvider.IsUserLoggedIn && waterTest.PoolProfile is null;

            if (!SessionProvider.IsUserLoggedIn)
            {
                return NavigationService.Navigate<WaterTestLoginViewModel>();
            }
            else if (hasNoPoolId)
            {
                return NavigationService.Navigate<WaterTestingCreatePoolProfileViewModel>();
            }

            // The WaterTestInput context is passed to the summary as the NavigationContext.
            return NavigationService.Navigate<WaterTestSummaryViewModel, NavigationContext>(NavigationContext.WaterTestInput);
        }

        /// <summary>
        /// Closes the modal presentation instead of navigating back; it is virtual so subclasses
        /// can change it.
        /// </summary>
        protected virtual Task DoCloseAsync()
        {
            return NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        #endregion

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Disposes the SelectedIndex subscription after the base teardown.
            _profileChangedSubscription?.Dispose();
        }
    }
}
