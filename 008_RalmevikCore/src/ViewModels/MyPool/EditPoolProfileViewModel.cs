/*
 * Runs an editable form for one pool profile. It creates a new profile when no id is passed, or
 * edits an existing one. The first time the view appears, it loads the dropdown options and the
 * profile, then builds the cells that make up ListItems. Edited values stay in the cell view
 * models until save, when HydratePoolProfile copies them into the profile and maps display names
 * back to brand ids before the create or save call. The calculator screen returns the pool volume
 * through PoolVolumeMessage, and the suggestion screen returns the address as its navigation
 * result. Both write straight into the profile and its cell.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.SAL;

namespace Ralmevik.Core.ViewModels.MyPool
{
    /// <summary>
    /// View model for EditPoolProfile
    /// </summary>
    public class EditPoolProfileViewModel : BaseListViewModel<string>
    {
        /// <summary>
        /// App launch options; their brand lists fill every dropdown and are searched again on save
        /// to turn the selected names back into ids.
        /// </summary>
        private AppLaunch _dropDownOptions;
        private List<Brand> _poolSanitizers;
        private List<Brand> _poolSurfaces;
        /// <summary>
        /// The profile being edited and the object handed to the service on save; it is also shared
        /// with the calculator and address screens.
        /// </summary>
        private PoolProfile _poolProfile;
        /// <summary>
        /// Id received in Prepare; null or empty puts the screen in create mode.
        /// </summary>
        private string _poolProfileId;
        private EntryCellViewModel _poolNameEntry;
        private EntryCellViewModel _streetAddressEntry;
        private PoolTypeSelectionCellViewModel _poolTypeCell;
        private EntryNavigationCellViewModel _poolVolumeEntryCell;
        /// <summary>
        /// Each dropdown's Value holds the selected display name, not an id; HydratePoolProfile
        /// does the reverse mapping.
        /// </summary>
        private DropDownCellViewModel _poolSettingDropDown, _surfaceDropDown, _sanitizerDropDown, _cleanerDropDown,
            _pumpDropDown, _heaterDropDown, _filterDropDown, _lightsDropDown, _chlorinatorDropDown, _coverDropDown;
        /// <summary>
        /// Created only when the default-profile conditions in InitViewAsync hold, otherwise null,
        /// so save reads it through ?. and treats null as off.
        /// </summary>
        private ToggleCellViewModel _defaultToggle;
        private MvxAsyncCommand _showPoolVolumeCalculatorCommand, _anchorButtonCommand, _deleteProfileCommand;

        public MvxAsyncCommand ShowPoolVolumeCalculatorCommand
        {
            // Created on first access and cached in the field, so every binding gets the same
            // command instance.
            get { return _showPoolVolumeCalculatorCommand = _showPoolVolumeCalculatorCommand ?? new MvxAsyncCommand(ShowPoolVolumeCalculator); }
        }

        public MvxAsyncCommand AnchorButtonCommand
        {
            // Both the list's save button cell and the footer SaveButton run this command.
            get { return _anchorButtonCommand = _anchorButtonCommand ?? new MvxAsyncCommand(HandleSaveProfileAsync); }
        }

        public MvxAsyncCommand DeleteProfileCommand
        {
            get { return _deleteProfileCommand = _deleteProfileCommand ?? new MvxAsyncCommand(HandleDelete); }
        }

        // The footer buttons of the iOS editor: Cancel closes the screen, Save saves as the
        // list's own save button does.
        private MvxAsyncCommand _backButton;
        public string CancelButtonText => Strings.Cancel;
        public string SaveButtonText => Strings.Save_Profile;
        /// <summary>
        /// Closes without calling any service, so edits held only in the cells are dropped.
        /// </summary>
        public MvxAsyncCommand BackButton => _backButton = _backButton ?? new MvxAsyncCommand(() => NavigationService.Close(this));
        public MvxAsyncCommand SaveButton => AnchorButtonCommand;

        private readonly MvvmCross.ViewModels.MvxInteraction<ExpandCellArgs> _expandCellAnimationEvent = new MvvmCross.ViewModels.MvxInteraction<ExpandCellArgs>();
        public MvvmCross.ViewModels.IMvxInteraction<ExpandCellArgs> ExpandCellAnimationEvent => _expandCellAnimationEvent;


        /// <summary>
        /// Constructor
        /// </summary>
        public EditPoolProfileViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Pool_Profile;
            // A volume worked out on the calculator screen comes back as this message, handled by
            // OnPoolVolumeCalculated.
            Messenger.SubscribeOnlyOnce<PoolVolumeMessage>(this, OnPoolVolumeCalculated);
        }

        public override void Prepare(string parameter)
        {
            // Runs before ViewAppeared, so the create-or-edit decision is known before the form is
            // built.
            _poolProfileId = parameter;
        }
        public bool IsCreatPoolProfileMode => string.IsNullOrEmpty(_poolProfileId);

        bool _isInitialized;
        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // Returning from the calculator or the address screen raises ViewAppeared again; this
            // flag stops a rebuild that would throw away the user's edits. It is set only after
            // the load finishes.
            if (!_isInitialized)
            {
                await InitViewAsync();
                _isInitialized = true;
            }
        }

        protected virtual Task InitViewAsync()
        {
            // The whole load runs inside the base GetFromApi wrapper, and ListItems is set only at
            // its end.
            return GetFromApi(async () =>
            {
                var items = new List<BaseCellViewModel>();

                var hasMultipleProfiles = false;

                // Getting App Launch dropdown options from the API
                var dropDownOptions = await PoolProfileService.GetAppLaunchAsync();
                _dropDownOptions = dropDownOptions;
                _poolSurfaces = _dropDownOptions.PoolSurfaces;
                _poolSanitizers = _dropDownOptions.PoolSanitizers;

                // Only signed-in users are asked about multiple profiles; for anonymous users the
                // flag stays false, so the default toggle is never shown.
                if (SessionProvider.IsUserLoggedIn)
                {
                    var multipleProfilesResult = await PoolProfileService.HasMultiplePoolProfilesAsync();
                    hasMultipleProfiles = multipleProfilesResult;
                }

                // The ?? keeps a profile that is already loaded instead of fetching it again.
                _poolProfile = _poolProfile ?? await GetPoolProfileAsync();

                //Setup the block of text if the user is anonymous 
                if (!SessionProvider.IsUserLoggedIn)
                {
                    items.Add(new MessageCellViewModel(Strings.In_order_to_test_water));
                }

                _poolNameEntry = EntryCellViewModel.RequiredCell(Strings.Pool_Name, Strings.Pool_Name);
                _poolNameEntry.Value = _poolProfile?.PoolName;
                _poolNameEntry.KeyboardAction = KeyboardAction.Done;
                _poolNameEntry.InputType = TextInputType.CapSentences;


                // The type cell reports each choice through OnPoolTypeSelected.
                _poolTypeCell = new PoolTypeSelectionCellViewModel(_poolProfile.PoolType, OnPoolTypeSelected);
                _streetAddressEntry = EntryCellViewModel.RequiredCell(Strings.Address, Strings.Address);
                _streetAddressEntry.Value = _poolProfile?.PoolAddress?.GetStreetCityStateZip();
                _streetAddressEntry.KeyboardAction = KeyboardAction.Next;
                // Focusing the address field opens the suggestion screen instead of relying on
                // free typing.
                _streetAddressEntry.OnReceivedFocus = new MvxAsyncCommand(DoNavigateToAddressSuggestionAsync);

                //Get the pool volume in gallons
                var galons = _poolProfile.SizeInGallons;
                // The action button runs the calculator command, and the validator rejects values
                // that are not greater than zero. A stored volume of 15000 shows as "15000", while
                // 0 shows as empty text so the required check flags it.
                _poolVolumeEntryCell = new EntryNavigationCellViewModel(Strings.Pool_Volume, string.Empty, Strings.Pool_Volume_Error_Message, ShowPoolVolumeCalculatorCommand, true,
                        null, new EntryCellViewModel.NumberGreaterThanZeroValidator())
                {
                    InputType = TextInputType.Decimal,
                    KeyboardAction = KeyboardAction.Done,
                    ActionButtonImageSource = "ic_calculatevolume",
                    Value = galons > 0 ? galons.ToString("0.#") : string.Empty,
                    HintText = Strings.Gallons
                };

                // The profile stores a designation key and the dropdown shows the mapped text. The
                // key is matched ignoring case; with no match the default pair's null Value means
                // nothing is preselected.
                var dropdDownPoolSetting = string.Empty;
                if (!string.IsNullOrWhiteSpace(_poolProfile?.Designation))
                {
                    dropdDownPoolSetting = PoolProfileOptions.DesignationMapping
                        .FirstOrDefault(des => des.Key.Equals(_poolProfile?.Designation, StringComparison.InvariantCultureIgnoreCase)).Value;
                }

                _poolSettingDropDown = DropDownCellViewModel.RequiredDropdown(Strings.Pool_Setting, PoolProfileOptions.PoolSettings, dropdDownPoolSetting);
                // Stored brand ids are turned into names to preselect; an unknown or null id gives
                // null and so no selection.
                var poolLinerBrandName = _poolSurfaces.Find(o => o.BrandId == _poolProfile.Liner)?.BrandName;
                var sanitizationBrandName = _poolSanitizers.Find(o => o.BrandId == _poolProfile.Sanitization)?.BrandName;


                _surfaceDropDown = DropDownCellViewModel.RequiredDropdown(Strings.Surface, _poolSurfaces.Select(s => s.BrandName), poolLinerBrandName);
                _sanitizerDropDown = DropDownCellViewModel.RequiredDropdown(Strings.Sanitizer, _poolSanitizers.Select(s => s.BrandName), sanitizationBrandName);
                // Equipment dropdowns use the plain constructor, not RequiredDropdown, and save
                // does not check them.
                _cleanerDropDown = new DropDownCellViewModel(Strings.Cleaner,
                    _dropDownOptions.CleanerBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.CleanerBrands.Find(o => o.BrandId == _poolProfile.CleanerBrand)?.BrandName);
                _pumpDropDown = new DropDownCellViewModel(Strings.Pump,
                    _dropDownOptions.PumpBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.PumpBrands.Find(o => o.BrandId == _poolProfile.PumpBrand)?.BrandName);
                _heaterDropDown = new DropDownCellViewModel(Strings.Heater,
                    _dropDownOptions.HeaterBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.HeaterBrands.Find(o => o.BrandId == _poolProfile.HeaterBrand)?.BrandName);
                _filterDropDown = new DropDownCellViewModel(Strings.Filter,
                    _dropDownOptions.FilterBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.FilterBrands.Find(o => o.BrandId == _poolProfile.FilterBrand)?.BrandName);
                _lightsDropDown = new DropDownCellViewModel(Strings.Lights,
                    _dropDownOptions.LightBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.LightBrands.Find(o => o.BrandId == _poolProfile.LightsBrand)?.BrandName);
                _chlorinatorDropDown = new DropDownCellViewModel(Strings.Chlorinator,
                    _dropDownOptions.ChlorinatorBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.ChlorinatorBrands.Find(o => o.BrandId == _poolProfile.ChlorinatorBrand)?.BrandName);
                _coverDropDown = new DropDownCellViewModel(Strings.Cover,
                    _dropDownOptions.CoverBrands.Select(o => o.BrandName).ToList(),
                    _dropDownOptions.CoverBrands.Find(o => o.BrandId == _poolProfile.CoverBrand)?.BrandName);


                // The order of the adds is the order on screen.
                items.Add(new EditFormHeaderCellViewModel(Strings.Pool_Specifications, "", Colors.PeacockBlue));
                items.Add(_poolNameEntry);
                items.Add(_poolTypeCell);
                items.Add(_poolVolumeEntryCell);
                items.Add(_poolSettingDropDown);
                items.Add(_surfaceDropDown);
                items.Add(_sanitizerDropDown);
                items.Add(new EditFormHeaderCellViewModel(Strings.Location, "", Colors.PeacockBlue));
                items.Add(_streetAddressEntry);
                items.Add(new EditFormHeaderCellViewModel(Strings.Equipment, Strings.Optional_Equipment_Message, Colors.PeacockBlue));
                items.Add(_cleanerDropDown);
                items.Add(_pumpDropDown);
                items.Add(_heaterDropDown);
                items.Add(_filterDropDown);
                items.Add(_lightsDropDown);
                items.Add(_chlorinatorDropDown);
                items.Add(_coverDropDown);

                // The toggle appears only for a signed-in user editing an existing profile who has
                // more than one profile, where this one is not already the default.
                // Short-circuiting means the default check is called only when every earlier
                // condition holds.
                if (SessionProvider.IsUserLoggedIn && !string.IsNullOrEmpty(_poolProfileId) && hasMultipleProfiles && !(await HomeService.IsDefaultPoolProfile(_poolProfileId)))
                {
                    items.Add(_defaultToggle = new ToggleCellViewModel(Strings.Set_as_default, Strings.Set_as_my_default_pool_profile_description, false, null, TextStyleEnum.Bold));
                }

                items.Add(new ButtonCellViewModel(Strings.Save_Profile, AnchorButtonCommand));

                ListItems = new ObservableCollection<BaseCellViewModel>(items);
            });
        }

        private void OnPoolTypeSelected(PoolType poolType)
        {
            // Writes the type straight into the profile; on save it is set again from
            // _poolTypeCell.SelectedType.
            _poolProfile.PoolType = poolType;
        }

        protected virtual async Task<PoolProfile> GetPoolProfileAsync()
        {
            // With no id a blank profile is returned and nothing is fetched.
            if (!string.IsNullOrWhiteSpace(_poolProfileId))
            {
                return await PoolProfileService.GetPoolProfileAsync(_poolProfileId);
            }

            return new PoolProfile();
        }

        async Task HandleSaveProfileAsync()
        {
            // Required fields are checked before anything is written; if a check fails this
            // returns without a service call or a dialog of its own.
            var requiredEntriesAreValid = GetAllRequiredEntryFieldsAreValid();
            var requiredDropDownHasValue = !string.IsNullOrEmpty(_poolSettingDropDown.Value) &&
                                           !string.IsNullOrEmpty(_surfaceDropDown.Value) &&
                                           !string.IsNullOrEmpty(_sanitizerDropDown.Value);

            if (!requiredEntriesAreValid || !requiredDropDownHasValue)
            {
                return;
            }

            var isNewProfile = string.IsNullOrEmpty(_poolProfileId);
            // The shared _poolProfile itself is passed, so hydration changes it in place.
            var poolProfile = _poolProfile;
            await SavePoolProfileAsync(isNewProfile, poolProfile);
        }

        protected void HydratePoolProfile(PoolProfile poolProfile)
        {
            // Reverse lookup from display text to key: if key K maps to the text shown,
            // Designation becomes K.
            var poolSetting = PoolProfileOptions.DesignationMapping
                .FirstOrDefault(d => d.Value.Equals(_poolSettingDropDown.Value, StringComparison.InvariantCultureIgnoreCase));

            // FirstOrDefault on a KeyValuePair gives the default pair (null key and value) when
            // nothing matches, hence the comparison with default.
            if (poolSetting.Equals(default(KeyValuePair<string, string>)))
            {
                //this should never happen unless someone changes the options
                throw new ArgumentOutOfRangeException(_poolSettingDropDown.Value + " is not a valid entry for pool setting.");
            }

            poolProfile.Designation = poolSetting.Key;
            poolProfile.PoolName = _poolNameEntry.Value;
            // Floor drops the fraction, so "1234.7" becomes 1234. The required check in
            // HandleSaveProfileAsync runs before this parse.
            poolProfile.SizeInGallons = (int)Math.Floor(double.Parse(_poolVolumeEntryCell.Value));
            // Name-to-id lookup; an empty or unmatched selection gives null, so a cleared optional
            // dropdown clears that brand on the profile.
            poolProfile.Liner = _poolSurfaces.Find(o => o.BrandName == _surfaceDropDown.Value)?.BrandId;
            poolProfile.Sanitization = _poolSanitizers.Find(o => o.BrandName == _sanitizerDropDown.Value)?.BrandId;

            //Optional Equipment
            poolProfile.PumpBrand = _dropDownOptions.PumpBrands.Find(o => o.BrandName == _pumpDropDown.Value)?.BrandId;
            poolProfile.FilterBrand = _dropDownOptions.FilterBrands.Find(o => o.BrandName == _filterDropDown.Value)?.BrandId;
            poolProfile.CoverBrand = _dropDownOptions.CoverBrands.Find(o => o.BrandName == _coverDropDown.Value)?.BrandId;
            poolProfile.HeaterBrand = _dropDownOptions.HeaterBrands.Find(o => o.BrandName == _heaterDropDown.Value)?.BrandId;
            poolProfile.ChlorinatorBrand = _dropDownOptions.ChlorinatorBrands.Find(o => o.BrandName == _chlorinatorDropDown.Value)?.BrandId;
            poolProfile.LightsBrand = _dropDownOptions.LightBrands.Find(o => o.BrandName == _lightsDropDown.Value)?.BrandId;
            poolProfile.CleanerBrand = _dropDownOptions.CleanerBrands.Find(o => o.BrandName == _cleanerDropDown.Value)?.BrandId;

            poolProfile.PoolType = _poolTypeCell.SelectedType;
            poolProfile.SizeInGallons = (int)Math.Floor(double.Parse(_poolVolumeEntryCell.Value));
        }

        protected virtual Task SavePoolProfileAsync(bool isNewProfile, PoolProfile poolProfile)
        {
            // Hydration runs before and outside the GetFromApi wrapper.
            HydratePoolProfile(poolProfile);

            return GetFromApi(async () =>
            {
                if (isNewProfile)
                {
                    await PoolProfileService.CreatePoolProfileAsync(poolProfile);
                }
                else
                {
                    await PoolProfileService.SavePoolProfileAsync(poolProfile);
                }

                // The toggle exists only in edit mode, so poolProfile.Id is the id that was
                // loaded, and the default is set only after the save call has returned.
                if (_defaultToggle?.Enabled ?? false)
                {
                    await HomeService.SetAsDefaultAsync(poolProfile.Id, true);
                    Messenger.Publish(new DefaulPoolProfileChangedMessage(this));
                }

                // The event name depends on whether this was a create or an edit.
                TrackEvent("Click", isNewProfile ? AnalyticsHelper.CreatePoolProfileEvent : AnalyticsHelper.EditPoolProfileEvent);
                // The screen closes only after every call above has completed.
                await NavigationService.Close(this);
            });
        }

        private void OnPoolVolumeCalculated(PoolVolumeMessage obj)
        {
            // The payload is floored before storing: 15234.8 becomes 15234 and the cell shows
            // "15234".
            _poolProfile.SizeInGallons = (int)Math.Floor(obj.Payload);
            _poolVolumeEntryCell.Value = _poolProfile.SizeInGallons.ToString("0.#");
        }


        private Task ShowPoolVolumeCalculator()
        {
            // The profile goes to the calculator as its parameter; the result comes back through
            // PoolVolumeMessage, not as a navigation result.
            return NavigationService.Navigate<PoolProfile>(typeof(PoolVolumeCalculatorViewModel), _poolProfile);
        }

        protected override async Task<Acr.UserDialogs.AlertConfig> CreateAlertConfig(Exception e)
        {
            // Starts from the base alert and replaces only the message, and only for a not-found
            // error.
            var config = await base.CreateAlertConfig(e);

            if (e is NotFoundException)
            {
                config.SetMessage(Strings.Unable_to_retrieve_pool_profile);
            }

            return config;
        }

        private async Task DoNavigateToAddressSuggestionAsync()
        {
            var poolProfile = _poolProfile;
            // Waits for the address screen to return. A null result means nothing was picked, and
            // both the field and the profile stay unchanged.
            var result = await NavigationService.Navigate<AddressSuggestionViewModel, Address, Address>(poolProfile.PoolAddress);

            if (result != null)
            {
                _streetAddressEntry.Value = result.GetStreetCityStateZip();
                poolProfile.PoolAddress = result;
            }
        }

        async Task HandleDelete()
        {
            // Nothing is deleted unless the user confirms in this dialog.
            var isDeleteProfileConfirmed = await UserDialogs.ConfirmAsync(Strings.Delete_pool_profile_confirmation,
                Strings.Delete, Strings.Yes, Strings.No);

            if (isDeleteProfileConfirmed)
            {
                await GetFromApi(async () =>
                {
                    // Uses the id from Prepare; delete is meant for a profile that already exists.
                    await PoolProfileService.DeletePoolProfileAsync(_poolProfileId);

                    TrackEvent("Click", AnalyticsHelper.DeletePoolProfileEvent);

                    // Listeners get the same message they receive after a default change, then the
                    // screen closes.
                    Messenger.Publish(new DefaulPoolProfileChangedMessage(this));

                    await NavigationService.Close(this);
                });
            }
        }
    }
}
