/*
 * Location row holding a fixed title, an upper-cased address heading and two address lines copied
 * as given.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolLocationCellViewModel : BaseCellViewModel
    {
        private string _titleLabelText;
        private string _addressTitle;
        private string _addressLine1;
        private string _addressLine2;

        public string TitleLabelText
        {
            get { return _titleLabelText; }
            set { SetProperty(ref _titleLabelText, value); }
        }

        public string AddressTitle
        {
            get { return _addressTitle; }
            set { SetProperty(ref _addressTitle, value); }
        }

        public string AddressLine1
        {
            get { return _addressLine1; }
            set { SetProperty(ref _addressLine1, value); }
        }

        public string AddressLine2
        {
            get { return _addressLine2; }
            set { SetProperty(ref _addressLine2, value); }
        }

        /// <summary>
        /// Both address lines are stored unchanged and unchecked, so a null line stays null and any
        /// formatting is up to the caller.
        /// </summary>
        public PoolLocationCellViewModel(string addressLine1, string addressLine2)
        {
            TitleLabelText = Strings.Location;
            // ToUpper uses the current culture, so the heading's casing follows the device's
            // language rules.
            AddressTitle = Strings.Address.ToUpper();
            AddressLine1 = addressLine1;
            AddressLine2 = addressLine2;
        }
    }
}
