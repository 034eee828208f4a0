/*
 * Presents a choice between two shipping options, ground and next day, with prices in US dollar
 * format and a radio-button image name for each option. Running the command flips which option is
 * chosen and updates both image names, so exactly one shows as checked. It then hands this row to
 * a callback from the owning screen, which reacts to the new choice.
 */
using System.Globalization;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReviewShippingMethodCellViewModel : BaseCellViewModel
    {
        #region Properties
        public string ShippingMethodTitle => Tools.Strings.ShippingMethod;

        public string SelectedImageName => "ic_radio_button_checked";

        public string UnselectedImageName => "ic_radio_button_unchecked";

        /// <summary>
        /// Starts false, and the first run of ChangeShippingOptionCommand makes it true. Until then
        /// PrimarySelectedImage and AltSelectedImage are both null.
        /// </summary>
        public bool PrimaryShippingSelected { get; private set; }

        private string _primaryShippingOptionLabel;
        public string PrimaryShippingOptionLabel
        {
            get { return _primaryShippingOptionLabel; }
            set { SetProperty(ref _primaryShippingOptionLabel, value); }
        }

        private string _primaryShippingOptionPrice;
        public string PrimaryShippingOptionPrice
        {
            get { return _primaryShippingOptionPrice; }
            set { SetProperty(ref _primaryShippingOptionPrice, value); }
        }

        private string _primarySelectedImage;
        public string PrimarySelectedImage
        {
            get { return _primarySelectedImage; }
            set { SetProperty(ref _primarySelectedImage, value); }
        }

        private string _altShippingOptionLabel;
        public string AltShippingOptionLabel
        {
            get { return _altShippingOptionLabel; }
            set { SetProperty(ref _altShippingOptionLabel, value); }
        }

        private string _altShippingOptionPrice;
        public string AltShippingOptionPrice
        {
            get { return _altShippingOptionPrice; }
            set { SetProperty(ref _altShippingOptionPrice, value); }
        }

        private string _altSelectedImage;
        public string AltSelectedImage
        {
            get { return _altSelectedImage; }
            set { SetProperty(ref _altSelectedImage, value); }
        }

        private readonly System.Func<ReviewShippingMethodCellViewModel, Task> _changeShippingOptionCallback;

        IMvxAsyncCommand _changeShippingOptionCommand;
        public IMvxAsyncCommand ChangeShippingOptionCommand
        {
            // Created on first read and reused afterwards, so every binding gets the same command
            // instance.
            get => _changeShippingOptionCommand ??= new MvxAsyncCommand(DoChangeShippingOption);

        }

        #endregion

        #region Constructor

        public ReviewShippingMethodCellViewModel(System.Func<ReviewShippingMethodCellViewModel, Task> changeShippingOptionCallback,
           double primaryPrice,
           double altPrice)
        {
            _changeShippingOptionCallback = changeShippingOptionCallback;
            PrimaryShippingOptionLabel = Tools.Strings.GroundShipping;
            AltShippingOptionLabel = Tools.Strings.NextDayShipping;

            // A fixed en-US culture gives the same currency text on every device; for example, 5.5
            // becomes $5.50.
            PrimaryShippingOptionPrice = primaryPrice.ToString("C", CultureInfo.CreateSpecificCulture("en-US"));

            AltShippingOptionPrice = altPrice.ToString("C", CultureInfo.CreateSpecificCulture("en-US"));
        }

        private Task DoChangeShippingOption()
        {
            // The command takes no argument, so it flips the choice rather than setting it, and
            // each run alternates between the two options.
            PrimaryShippingSelected = !PrimaryShippingSelected;

            PrimarySelectedImage = PrimaryShippingSelected ? SelectedImageName : UnselectedImageName;
            AltSelectedImage = PrimaryShippingSelected ? UnselectedImageName : SelectedImageName;

            // The callback runs after the image names are updated, so it sees the new
            // PrimaryShippingSelected value; its task becomes the command's result.
            return _changeShippingOptionCallback.Invoke(this);
        }


        #endregion

    }
}
