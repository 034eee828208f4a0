/*
 * A centred button cell that carries a title, an async command, a style, an enabled flag and
 * layout options. The constructor defaults to the primary style with the button enabled.
 * ButtonText, ButtonCommand and IsBtnEnabled are alternate names that forward to Title,
 * ActionCommand and IsEnabled. Because of that forwarding, change notifications for them are
 * raised under the underlying property names.
 */
using MvvmCross.Commands;

using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CenterButtonCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _actionCommand;
        private string _title;
        private bool isEnabled;
        private ButtonStyle _buttonStyle;
        private bool _showContentWrapButton;

        #region Lifecycle

        /// <summary>
        /// The command is written straight to its field, while the title, style and enabled flag go
        /// through their notifying setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterButtonCellViewModel(string title, IMvxAsyncCommand command, ButtonStyle buttonStyle = ButtonStyle.Primary, bool isEnabled = true)
        {
            Title = title;
            _actionCommand = command;
            ButtonStyle = buttonStyle;
            IsEnabled = isEnabled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The command can be swapped after construction, and bindings are notified of the change.
        /// </summary>
        public IMvxAsyncCommand ActionCommand { get => _actionCommand; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _actionCommand, value); } }
        public string Title { get => _title; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _title, value); } }
        public bool IsEnabled { get => isEnabled; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref isEnabled, value); } }
        public ButtonStyle ButtonStyle { get => _buttonStyle; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _buttonStyle, value); } }
        public bool ShowContentWrapButton { get => _showContentWrapButton; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _showContentWrapButton, value); } }
        #endregion

        // The names the checkout dialogs fill the button by.
        public CenterButtonCellViewModel() : this(null, null) { }
        /// <summary>
        /// Forwards to Title, so a change notification carries the name Title rather than
        /// ButtonText. The same holds for ButtonCommand and IsBtnEnabled below.
        /// </summary>
        public string ButtonText { get => Title; set => Title = value; }
        public IMvxAsyncCommand ButtonCommand { get => ActionCommand; set => ActionCommand = value; }
        public bool IsBtnEnabled { get => IsEnabled; set => IsEnabled = value; }
        private int _layoutMargin;
        /// <summary>
        /// LayoutMargin, Margin and OverlayReward have their own backing fields and notify under
        /// their own names.
        /// </summary>
        public int LayoutMargin { get => _layoutMargin; set => SetProperty(ref _layoutMargin, value); }
        private int _margin;
        public int Margin { get => _margin; set => SetProperty(ref _margin, value); }
        private bool _overlayReward;
        public bool OverlayReward { get => _overlayReward; set => SetProperty(ref _overlayReward, value); }
    }
}
