using System.Windows.Input;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Rows of the nested device table of AvailableBleDeviceListTableViewCell: one cell per
    /// peripheral, a tap runs SelectedItemChangedCommand with the row's view model.
    /// </summary>
    public class DevicesTableViewSource : MvxSimpleTableViewSource
    {
        public DevicesTableViewSource(UITableView tableView) : base(tableView, typeof(UITableViewCell))
        {
        }

        public ICommand SelectedItemChangedCommand
        {
            get => SelectionChangedCommand;
            set => SelectionChangedCommand = value;
        }
    }
}
