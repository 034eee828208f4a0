/*
 * Holds one bindable address string for a table cell, set by the constructor through the
 * change-raising setter, plus a header string read from the app's resources on each access.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AddressTextTableCellViewModel : BaseCellViewModel
    {
        private string homeAddress;

        public string HomeAddress
        {
            get => homeAddress;
            set => RaiseAndSetIfChanged(ref homeAddress, value);
        }

        public string AddressHeader
        {
            get => Strings.ResourceManager.GetString("");
        }

        public AddressTextTableCellViewModel(string homeAddress)
        {
            HomeAddress = homeAddress;
        }
    }
}
