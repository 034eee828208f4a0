namespace Ralmevik.Core.ViewModels.MyPool
{
    // The add-a-pool button state the iOS pool profile list calls.
    public partial class MyPoolProfileListViewModel
    {
        bool _isNewButtonEnabled;

        /// <summary>Whether the screen's add-a-pool button takes taps.</summary>
        public bool IsNewButtonEnabled
        {
            get => _isNewButtonEnabled;
            set => SetProperty(ref _isNewButtonEnabled, value);
        }

        /// <summary>Lets the add-a-pool button take taps again (each time the list shows).</summary>
        public void EnableNewButton() => IsNewButtonEnabled = true;
    }
}
