using System.Drawing;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    // The edit form of the device-detail screen: one answer per specification, taken from the
    // device it was built with.
    public partial class DeviceSpecificationsCellViewModel
    {
        public enum ViewMode { ReadOnly, Edit }

        public ViewMode Mode { get; }

        /// <summary>The answers of the form, one per specification; null where none is given.</summary>
        public List<DeviceSpecificationItem> Items { get; } = new List<DeviceSpecificationItem>();

        public DeviceSpecificationsCellViewModel(Device device, ViewMode mode) : this(device)
        {
            Mode = mode;
            if (mode != ViewMode.Edit)
                return;
            // A yes/no specification is answered once the device holds it; the make once it has one.
            Add(DeviceSpecificationViewModelItem.SpecificationType.FreeChlorine, device.AddLiquidChlorine);
            Add(DeviceSpecificationViewModelItem.SpecificationType.Boostermeter, device.Boostermeter);
            Items.Add(string.IsNullOrWhiteSpace(device.MakeModel) ? null
                : new DeviceSpecificationItem(DeviceSpecificationViewModelItem.SpecificationType.Make, device.MakeModel));
            Add(DeviceSpecificationViewModelItem.SpecificationType.MonitorChemicals, device.MonitorChemicals);
            Add(DeviceSpecificationViewModelItem.SpecificationType.ProvideUserInstructions, device.ProvideInstructions);
            Add(DeviceSpecificationViewModelItem.SpecificationType.Chlorine, device.SanitiserTypeId == (int)SanitiserType.Chlorine);
            Add(DeviceSpecificationViewModelItem.SpecificationType.Bromine, device.SanitiserTypeId == (int)SanitiserType.Bromine);
        }

        void Add(DeviceSpecificationViewModelItem.SpecificationType type, bool answered) =>
            Items.Add(answered ? new DeviceSpecificationItem(type, bool.TrueString) : null);

        /// <summary>The form's answers as they stand.</summary>
        public Task<List<DeviceSpecificationItem>> GetViewItems() => Task.FromResult(Items.ToList());
    }

    /// <summary>One answer of the device specification form.</summary>
    public class DeviceSpecificationItem
    {
        public DeviceSpecificationItem(DeviceSpecificationViewModelItem.SpecificationType type, string value)
        {
            Type = type;
            Value = value;
        }

        public DeviceSpecificationViewModelItem.SpecificationType Type { get; }

        public string Value { get; }
    }

    /// <summary>An answer as the device-detail screen saves it.</summary>
    public class DeviceSpecificationViewModelItem
    {
        public enum SpecificationType { FreeChlorine, Boostermeter, Make, MonitorChemicals, ProvideUserInstructions, Chlorine, Bromine, Count }

        public DeviceSpecificationViewModelItem(DeviceSpecificationItem item)
        {
            Type = item.Type;
            Value = item.Value;
        }

        public SpecificationType Type { get; }

        public string Value { get; }
    }

    /// <summary>The pool sanitisers a device can monitor, by their server ids.</summary>
    public enum SanitiserType { Chlorine = 1, Bromine = 2 }

    /// <summary>Colours of the form rows.</summary>
    public static class RegexConstants
    {
        public static readonly Color ColorWhiteF7 = Color.FromArgb(0xF7, 0xF7, 0xF7);
    }

    /// <summary>An empty spacer row closing a list.</summary>
    public class MaterialDisclaimerCellViewModel : BaseCellViewModel
    {
    }

    // The read-only look of the device history rows.
    public partial class EntryCellViewModel
    {
        public Color RowBackgroundColor { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>Marks a row holding a connection's message text.</summary>
        public bool IsDeviceConnectionMessageText { get; set; }
    }
}
