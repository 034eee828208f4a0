using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Text entry cell for passwords with a show/hide toggle. It starts hidden and requires
    /// non-blank input unless given another pattern.
    /// </summary>
    public class PasswordEntryCellViewModel : EntryCellViewModel
    {
        /// <summary>
        /// The view subscribes to this to switch secure entry without the view model touching
        /// native controls.
        /// </summary>
        private readonly MvxInteraction<bool> _secureTextEntryInteraction = new MvxInteraction<bool>();

        #region Properties

        #region Commands
        private IMvxAsyncCommand _togglePasswordVisibilityCommand;
        public IMvxAsyncCommand TogglePasswordVisibilityCommand
        {
            get { return _togglePasswordVisibilityCommand ?? (_togglePasswordVisibilityCommand = new MvxAsyncCommand(DoTogglePasswordVisibility)); }
        }
        #endregion

        #region Interactions
        /// <summary>
        /// This interaction will be triggered when the password visibility of the cell is toggled.
        /// The consumer of this value can inspect the bool value which will be true when the text
        /// entry should be secure, and false if the text entry should be in plain-text mode.
        /// </summary>
        public IMvxInteraction<bool> SecureTextEntryInteraction => _secureTextEntryInteraction;
        #endregion

        private bool _isPasswordHidden;
        /// <summary>
        /// Whether or not the password is hidden
        /// </summary>
        /// <value>The is password hidden.</value>
        public bool IsPasswordHidden
        {
            get { return _isPasswordHidden; }
            set { SetProperty(ref _isPasswordHidden, value); }
        }

        private string _passwordToggleImage;
        /// <summary>
        /// Password visibility toggle image
        /// </summary>
        /// <value>The toggle button image source.</value>
        public string PasswordToggleImage
        {
            get { return _passwordToggleImage; }
            set { SetProperty(ref _passwordToggleImage, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The title is upper-cased for display, but the default error message uses it as passed.
        /// The default pattern rejects empty or whitespace-only text.
        /// </summary>
        public PasswordEntryCellViewModel(
            string title,
            string placeholderText,
            string regex = null,
            string errorMessage = null,
            ExternalValidator externalValidator = null)
            : base(title.ToUpper(),
                    placeholderText,
                    regex ?? "^(?!\\s*$).+",
                    errorMessage ?? $"{title} {Strings.is_required}",
                    true)
        {
            _externalValidator = externalValidator;
            IsPasswordHidden = true;
            PasswordToggleImage = "ic_passwordshow";
        }
        #endregion

        /// <summary>
        /// State, icon and view notification are updated together so the icon always matches the
        /// entry mode. The "show" icon appears while the text is hidden.
        /// </summary>
        private Task DoTogglePasswordVisibility()
        {
            IsPasswordHidden = !IsPasswordHidden;
            PasswordToggleImage = IsPasswordHidden == true ? "ic_passwordshow" : "ic_passwordhide";
            _secureTextEntryInteraction?.Raise(IsPasswordHidden);
            return Task.CompletedTask;
        }
    }
}
