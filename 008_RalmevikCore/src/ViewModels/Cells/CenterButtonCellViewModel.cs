using MvvmCross.Commands;

using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Button row that runs a supplied command; by default it uses the primary style and starts
    /// enabled.
    /// </summary>
    public class CenterButtonCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _actionCommand;
        private string _title;
        private bool isEnabled;
        private ButtonStyle _buttonStyle;
        private bool _showContentWrapButton;

        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterButtonCellViewModel(string title, IMvxAsyncCommand command, ButtonStyle buttonStyle = ButtonStyle.Primary, bool isEnabled = true)
        {
            Title = title;
            // Writes the field directly, so no change notice is raised while constructing.
            _actionCommand = command;
            ButtonStyle = buttonStyle;
            IsEnabled = isEnabled;
        }

        #endregion

        #region Properties

        public IMvxAsyncCommand ActionCommand { get => _actionCommand; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _actionCommand, value); } }
        public string Title { get => _title; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _title, value); } }
        public bool IsEnabled { get => isEnabled; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref isEnabled, value); } }
        public ButtonStyle ButtonStyle { get => _buttonStyle; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _buttonStyle, value); } }
        public bool ShowContentWrapButton { get => _showContentWrapButton; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _showContentWrapButton, value); } }
        #endregion
    }
}
