/*
 * Holds one menu row: a title, a detail text that a delegate computes on each read, an optional
 * button title and image, and a tap action. Title, ButtonVisible and DevicesCount notify views
 * through SetProperty. DetailText raises no change of its own, so a view sees new detail only when
 * it reads the property again.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A menu row of the manage-pool screen: a title, a detail text computed when read, an
    /// optional button and the action for a tap.
    /// </summary>
    public class ManagePoolMenuCellViewModel : BaseCellViewModel, IHandleSelection
    {
        readonly Func<string> _detail;
        string _title;
        /// <summary>
        /// Starts true, so the button shows unless a caller hides it.
        /// </summary>
        bool _buttonVisible = true;
        int _devicesCount;

        public ManagePoolMenuCellViewModel(string title, Func<string> detail, Func<Task> onSelected, string buttonTitle = null, string image = null)
        {
            _title = title;
            _detail = detail;
            OnCellSelected = onSelected;
            ButtonTitle = buttonTitle;
            Image = image;
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Runs the delegate on every read. A null delegate, or a null result, gives an empty
        /// string rather than null.
        /// </summary>
        public string DetailText => _detail?.Invoke() ?? string.Empty;

        public string ButtonTitle { get; }

        public string Image { get; }

        public bool ButtonVisible
        {
            get => _buttonVisible;
            set => SetProperty(ref _buttonVisible, value);
        }

        public int DevicesCount
        {
            get => _devicesCount;
            set => SetProperty(ref _devicesCount, value);
        }

        /// <summary>
        /// Null when the row was built without an action, which makes this false.
        /// </summary>
        public bool HandleSelection => OnCellSelected != null;

        public Func<Task> OnCellSelected { get; }
    }
}
