// Types NotificationSettingsViewController.cs names in its cell mappings that the first commit declares nowhere.
namespace Ralmevik.iOS.Account
{
    /// <summary>The cell NotificationSettingsViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(NotificationSettingsCell))]
    public class NotificationSettingsCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public NotificationSettingsCell() { }
        public NotificationSettingsCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model NotificationSettingsViewController maps a cell to; Core's view model lists its own cell view models instead.</summary>
    public class NotificationSettingsCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }
}
