/*
 * Drives a barcode detail row for a reward or member deal. The row starts in a loading state and
 * shows content once SetData is called. The Reward and MemberDeal overloads both pass on to the
 * five-string SetData, which hides the loading indicator and shows the barcode only when its value
 * is not blank. It also sets the image, title, expiry subtitle and disclaimer.
 */
using Ralmevik.Core.Tools;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardBarcodeDetailCellViewModel : BaseCellViewModel
    {
        #region Properties

        /// <summary>
        /// Starts true, so a row made with the parameterless constructor shows loading until
        /// SetData runs.
        /// </summary>
        private bool _loadingVisible = true;
        public bool LoadingVisible
        {
            get { return _loadingVisible; }
            set { SetProperty(ref _loadingVisible, value); }
        }

        private bool _isBarcodeVisible;
        public bool IsBarcodeVisible
        {
            get { return _isBarcodeVisible; }
            set { SetProperty(ref _isBarcodeVisible, value); }
        }

        private string _barcodeValue;
        public string BarcodeValue
        {
            get { return _barcodeValue; }
            set { SetProperty(ref _barcodeValue, value); }
        }

        private string _imagePath;
        public string ImagePath
        {
            get { return _imagePath; }
            set { SetProperty(ref _imagePath, value); }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _subtitle;
        public string SubTitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }

        private string _disclaimerText;
        public string DisclaimerText
        {
            get { return _disclaimerText; }
            set { SetProperty(ref _disclaimerText, value); }
        }

        #endregion

        #region Constructor

        public RewardBarcodeDetailCellViewModel()
        {
        }

        /// <summary>
        /// Fills the row at once, so LoadingVisible is already false when construction ends.
        /// </summary>
        public RewardBarcodeDetailCellViewModel(string barcodeValue, string imagePath, string title, string subtitle, string disclaimerText)
        {
            SetData(barcodeValue, imagePath, title, subtitle, disclaimerText);
        }

        public void SetData(string barcodeValue, string imagePath, string title, string subtitle, string disclaimerText)
        {
            LoadingVisible = false;
            BarcodeValue = barcodeValue;
            // Checked on the value just stored, so a null, empty or all-space barcode keeps the
            // barcode hidden while the rest of the row still shows.
            IsBarcodeVisible = !string.IsNullOrWhiteSpace(BarcodeValue);
            ImagePath = imagePath;
            Title = title;
            SubTitle = subtitle;
            DisclaimerText = disclaimerText;
        }

        public void SetData(Reward reward)
        {
            // Rewards use the fixed image name img_rewardscard, while deals pass their own
            // OfferImageUrl. Both format the expiry date in the current culture's short date
            // pattern, after the localized Exp_Date label and a colon.
            SetData(reward.RewardsBarcodeNumber, "img_rewardscard", reward.Title,
            Strings.Exp_Date + ": " + reward.ExpirationDate.ToString("d"),
             Strings._Limits_and_restrictions);
        }

        public void SetData(MemberDeal deal)
        {
            SetData(deal.OfferBarcodeNumber, deal.OfferImageUrl, deal.OfferTitle,
            Strings.Exp_Date + ": " + deal.OfferExpirationDate.ToString("d"),
             Strings._Limits_and_restrictions);
        }

        #endregion

    }
}
