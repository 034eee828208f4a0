using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Shop
{
    /// <summary>
    /// The ZIP code page's rows and its button: a header, the ZIP entry and the country the app
    /// sells in (a close row only where CancelButtonVisible); the button takes a
    /// valid five-digit ZIP (optionally ZIP+4) and closes the page with true, and anything else
    /// marks the entry with the expected form.
    /// </summary>
    public partial class ZipCodeViewModel
    {
        /// <summary>True when the page is to be reported as it appears.</summary>
        public bool? NewRelicAction => ShouldTrackPage;

        /// <summary>The ZIP code entered, once the button has taken it.</summary>
        public string ZipCode { get; private set; }

        public override async Task Initialize()
        {
            await base.Initialize();
            ViewTitle = Strings.ZipCode;
            _zipCodeCell = new EntryCellViewModel(Strings.Zipcode, Strings.Zipcode_placeholder, @"^\d{5}(-\d{4})?$", $"{Strings.Zipcode}: {Strings.Zipcode_placeholder}", isRequired: true)
            {
                InputType = TextInputType.Zip
            };
            AnchorButtonTitle = Strings.Update;
            _anchorButtonCommand = new MvxAsyncCommand(OnAnchorButtonAsync);
            ListItems = new ObservableCollection<BaseCellViewModel>
            {
                new TextHeaderCellViewModel(Strings.ZipCode),
                _zipCodeCell,
                new PlainTextCellViewModel($"{Strings.Country}: {new RegionInfo("US").DisplayName}")
            };
            if (CancelButtonVisible)
                ListItems.Insert(0, new CloseCellViewModel { PageTitle = Strings.ZipCode, OnClosedCommand = new MvxAsyncCommand(() => NavigationService.Close(this, false)) });
        }

        private async Task OnAnchorButtonAsync()
        {
            _zipCodeCell.Validate();
            if (_zipCodeCell.IsInvalid)
                return;

            ZipCode = _zipCodeCell.Value.Trim();
            _closeCompletionSource?.TrySetResult(true);
            await NavigationService.Close(this, true);
        }
    }
}
