/*
 * Models one text field in a checkout form: label, value, hint, keyboard type and the validation
 * state a view binds to. The constructors pick a FluentValidation validator built from a regex
 * constant, take one from the caller or use none. They then call TextChanged to compute IsFilled
 * and reset the error state, and wire the focus and title-tap commands. Validate runs the
 * validator and then an optional ExternalValidator, writing StateStyle, IsInvalid and
 * ErrorMessage; the next TextChanged clears that result. Properties near the end expose the same
 * state under the names the checkout dialogs use.
 */
using FluentValidation;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.Presenters.Attributes;
using System;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class EntryCheckoutCellViewModel : BaseCellViewModel
    {
        private readonly IValidator _validator;
        private readonly string _errorMessageText;
        public TextChangedHandler textChangedHandler;
        public EventArgs e;
        private bool _isEnabled = true;
        private bool _isValid = true;
        private string _title;
        private string _requiredText = "Required";
        private bool _isRequiredVisible = false;
        private bool _hideRoundedBackground = false;
        private bool _disclaimerVisible;
        public string _errorMessage=null;
        public string _disclaimerText=null;
        private string _value;
        /// <summary>
        /// int.MaxValue means no length limit until a caller sets MaxLength.
        /// </summary>
        private int _maxLength = int.MaxValue;
        private string _hintText;
        private TextInputType _inputType;
        private TextContentType _contentType;
        private bool _isFilled;
        private bool _isFocused;
        private StateStyle _stateStyle;
        private IMvxCommand _onReceivedFocus;
        private IMvxCommand _titleViewClickCommand;
        private KeyboardAction _keyboardAction;
        private bool _isRequiredField;
        private bool _shouldTrim;
        public bool characterOnly=false;
        /// <summary>
        /// Protected and never assigned in this class, so only derived types supply it; while it is
        /// null, Validate skips the extra check.
        /// </summary>
        protected ExternalValidator _externalValidator;
        private int _needMargin = 16;

        public bool IsEnabled { get => _isEnabled; set => RaiseAndSetIfChanged(ref _isEnabled, value); }
        /// <summary>
        /// True after a reset or a passed validation, false after a failed one.
        /// </summary>
        public bool IsInvalid { get => _isValid; set => RaiseAndSetIfChanged(ref _isValid, value); }
        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }
        /// <summary>The title row shows while there is a title; hidden, it takes no top spacing.</summary>
        public bool IsTitleVisible => !string.IsNullOrEmpty(Title);
        public float TitleViewTop => IsTitleVisible ? 8f : 0f;
        public string RequiredText { get => _requiredText; set => RaiseAndSetIfChanged(ref _requiredText, value); }
        public bool IsRequiredVisibile { get => _isRequiredVisible; set => RaiseAndSetIfChanged(ref _isRequiredVisible, value); }
        public bool HideRoundedBackground { get => _hideRoundedBackground; set => RaiseAndSetIfChanged(ref _hideRoundedBackground, value); }
        public bool DisclaimerVisibility { get => _disclaimerVisible; set => RaiseAndSetIfChanged(ref _disclaimerVisible, value); }
        public string ErrorMessage { get => _errorMessage; set => RaiseAndSetIfChanged(ref _errorMessage, value); }
        public string DisclaimerText { get => _disclaimerText; set => RaiseAndSetIfChanged(ref _disclaimerText, value); }

        public string Value { get => _value; set => RaiseAndSetIfChanged(ref _value, value); }
        public int MaxLength { get => _maxLength; set => RaiseAndSetIfChanged(ref _maxLength, value); }
        public string HintText { get => _hintText; set => RaiseAndSetIfChanged(ref _hintText, value); }
        public TextInputType InputType { get => _inputType; set => RaiseAndSetIfChanged(ref _inputType, value); }
        public TextContentType ContentType { get => _contentType; set => RaiseAndSetIfChanged(ref _contentType, value); }
        public bool IsFilled { get => _isFilled; set => RaiseAndSetIfChanged(ref _isFilled, value); }
        public bool IsFocused { get => _isFocused; set => RaiseAndSetIfChanged(ref _isFocused, value); }
        public StateStyle StateStyle { get => _stateStyle; set => RaiseAndSetIfChanged(ref _stateStyle, value); }
        public IMvxCommand OnReceivedFocus { get => _onReceivedFocus; set => RaiseAndSetIfChanged(ref _onReceivedFocus, value); }
        public IMvxCommand onTitleViewClickCommand { get => _titleViewClickCommand; }
        public KeyboardAction KeyboardAction { get => _keyboardAction; set => RaiseAndSetIfChanged(ref _keyboardAction, value); }
        public bool IsRequiredField { get => _isRequiredField; set => RaiseAndSetIfChanged(ref _isRequiredField, value); }
        private bool ShouldTrim { get => _shouldTrim; set => RaiseAndSetIfChanged(ref _shouldTrim, value); }
        public int NeedMargin { get => _needMargin; set => RaiseAndSetIfChanged(ref _needMargin, value); }

        /// <summary>
        /// Builds no validator, so Validate can only fail through an external check. A required
        /// title gets "*" with no space. Only this constructor sets ShouldTrim.
        /// </summary>
        public EntryCheckoutCellViewModel(string title, string placeholderText, bool isRequired = false,int margin=16)
        {
            NeedMargin = margin;
            HintText = placeholderText;
            ShouldTrim = true;
            IsRequiredVisibile = isRequired;
            IsRequiredField = isRequired;
            if(isRequired)  Title = title + "*"; else Title = title;
            IsFilled = !string.IsNullOrEmpty(_value);
            TextChanged();
            OnReceivedFocus = new MvxCommand(() =>
            {
                StateStyle = StateStyle.Focused;
            });
            // A title tap runs whatever OnReceivedFocus holds at the time of the tap, which by
            // default sets StateStyle to Focused.
            _titleViewClickCommand = new MvxCommand(HandleClickCommand);
        }

        /// <summary>
        /// The regex argument picks both the input type and the validator. NumbersOnly gives a
        /// phone keyboard, and the Email marker gives an email keyboard plus the built-in email
        /// pattern. Any other string is used as the pattern itself. A required title gets " *" with
        /// a space, unlike the other constructors.
        /// </summary>
        public EntryCheckoutCellViewModel(string title, string placeholderText, string regex, string errorMessage, bool isRequired = false, int margin = 16)
        {
            NeedMargin = margin;
            HintText = placeholderText;
            IsRequiredField = isRequired;
            if (regex == Regex.NumbersOnly)
            {
                InputType = TextInputType.Phone;
            }
            else if (regex == Regex.Email)
            {
                InputType = TextInputType.Email;
            }
            if (regex == Regex.Email)
            {
                _validator = new EntryCellViewModelValidator("[a-zA-Z0-9!#$%&’*+=?^`\\{\\|}~._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,64}");
            }
            else
            {
                _validator = new EntryCellViewModelValidator(regex);
            }

            _errorMessageText = errorMessage;
            HintText = placeholderText;
            if(isRequired) Title = title + " *"; else Title = title;
            IsFilled = !string.IsNullOrEmpty(_value);
            TextChanged();
            OnReceivedFocus = new MvxCommand(() =>
            {
                StateStyle = StateStyle.Focused;
            });
            _titleViewClickCommand = new MvxCommand(HandleClickCommand);
        }

        /// <summary>
        /// Takes a ready validator; the title is used unchanged and the field is not marked as
        /// required.
        /// </summary>
        public EntryCheckoutCellViewModel(string title, string placeholderText, string errorMessage, AbstractValidator<EntryCheckoutCellViewModel> validator,int margin=16)
        {
            NeedMargin = margin;
            HintText = placeholderText;
            _validator = validator;
            _errorMessageText = errorMessage;
            Title = title;
            IsFilled = !string.IsNullOrEmpty(_value);
            TextChanged();
            OnReceivedFocus = new MvxCommand(() =>
            {
                StateStyle = StateStyle.Focused;
            });
            _titleViewClickCommand = new MvxCommand(HandleClickCommand);
        }

        /// <summary>
        /// The validator is used when given; otherwise the regex, if given, builds one.
        /// </summary>
        public EntryCheckoutCellViewModel(string title, string value, string errorMessage, bool isRequired=false, string regex = null,
            AbstractValidator<EntryCheckoutCellViewModel> validator = null,int margin=16)
        {
            NeedMargin = margin;
            Value = value;
            if(isRequired) Title= title + "*"; else Title = title;
            IsRequiredField = isRequired;
            // The Email marker is swapped for the built-in email pattern here too; with neither a
            // validator nor a regex, _validator stays null and Validate only runs the external
            // check.
            _validator = validator ?? (regex == null ? null : new EntryCellViewModelValidator(regex == Regex.Email
                ? "[a-zA-Z0-9!#$%&’*+=?^`\\{\\|}~._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,64}" : regex));
            _errorMessageText = errorMessage;
            // Runs after Value is set, so IsFilled reflects the initial value; for example, "42"
            // gives true.
            TextChanged();
            OnReceivedFocus = new MvxCommand(() =>
            {
                StateStyle = StateStyle.Focused;
            });
            _titleViewClickCommand = new MvxCommand(HandleClickCommand);
        }


        /// <summary>
        /// Recomputes IsFilled from the current _value, then clears the validation display, so an
        /// error shown by Validate disappears on the next text change until Validate runs again.
        /// </summary>
        public virtual void TextChanged()
        {
            IsFilled = !string.IsNullOrEmpty(_value);
            ClearValidationMessage();
        }

        public void ClearValidationMessage()
        {
            ErrorMessage = null;
            HideRoundedBackground = IsFocused = false;
            StateStyle = StateStyle.Focused;
            IsInvalid = true;
        }

        public void ResetValue()
        {
            Value = string.Empty;
        }

        /// <summary>
        /// An empty or whitespace-only value skips the validator and passes the first stage, though
        /// the external check still sees it. With NumbersOnly, "12a" sets StateStyle to Error,
        /// IsInvalid to false and ErrorMessage to the constructor's message. An empty value gives
        /// Unfocused and IsInvalid true, unless the external check returns true.
        /// </summary>
        public virtual void Validate()
        {
            if (!string.IsNullOrWhiteSpace(_value) &&
                _validator != null &&
                !_validator.Validate(new ValidationContext<EntryCheckoutCellViewModel>(this)).IsValid)
            {
                StateStyle = StateStyle.Error;
                IsInvalid = false;
                ErrorMessage = _errorMessageText;
            }
            else
            {
                IsInvalid = true;
                StateStyle = StateStyle.Unfocused;

                // Runs only after the validator passed or was skipped; a true result marks the
                // value as an error with the same message.
                if (_externalValidator != null && _externalValidator(_value))
                {
                    IsInvalid = false;
                    StateStyle = StateStyle.Error;
                    ErrorMessage = _errorMessageText;
                }
            }
        }

        /// <summary>
        /// Derives display flags from the current state: IsFocused follows StateStyle.Focused, the
        /// disclaimer shows when its text is non-empty, and RequiredText reads "Required" only
        /// while IsRequiredVisibile is set.
        /// </summary>
        protected virtual void StateStyleChanged()
        {
            IsFilled = !string.IsNullOrEmpty(_value);
            IsFocused = (_stateStyle == StateStyle.Focused);
            DisclaimerVisibility = !String.IsNullOrEmpty(_disclaimerText);
            RequiredText = _isRequiredVisible ? "Required" : "";
        }

        /// <summary>
        /// Reads the field when the tap happens; a null command makes the tap do nothing.
        /// </summary>
        private void HandleClickCommand()
        {
            if (_onReceivedFocus != null)
            {
                _onReceivedFocus.Execute();
            }
        }

        /// <summary>
        /// FluentValidation's Matches passes when the pattern is found anywhere in _value, so only
        /// patterns anchored with ^ and $ constrain the whole text: NumbersOnly rejects "12a",
        /// while UsZip accepts "zip 12345 here".
        /// </summary>
        private class EntryCellViewModelValidator : AbstractValidator<EntryCheckoutCellViewModel>
        {
            public EntryCellViewModelValidator(string regex)
            {
                RuleFor(x => x._value).Matches(regex);
            }

            /// <summary>
            /// Lets a caller attach its own rules to the _value rule builder instead of giving a
            /// pattern.
            /// </summary>
            public EntryCellViewModelValidator(Func<IRuleBuilder<EntryCheckoutCellViewModel, string>, IRuleBuilder<EntryCheckoutCellViewModel, string>> options)
            {
                options(RuleFor(x => x._value));
            }
        }

        public class NumberGreaterThanZeroValidator : AbstractValidator<EntryCheckoutCellViewModel>
        {
            /// <summary>
            /// Passes only values that stay non-empty after RemoveSpecialCharactersForNumberText
            /// and parse to a positive int: "0" fails and "15" passes.
            /// </summary>
            public NumberGreaterThanZeroValidator()
            {
                // Digits beyond the int range, e.g. "3000000000", fail the rule.
                RuleFor(x => x._value).Must(x => !string.IsNullOrEmpty(x)
                                           && x.RemoveSpecialCharactersForNumberText() != ""
                                           && int.TryParse(x.RemoveSpecialCharactersForNumberText(), out var n) && n > 0);
            }

            /// <summary>
            /// Applies the same positive-number rule, then hands the builder to options so more
            /// rules chain onto it.
            /// </summary>
            public NumberGreaterThanZeroValidator(Func<IRuleBuilder<EntryCheckoutCellViewModel, string>, IRuleBuilder<EntryCheckoutCellViewModel, string>> options)
            {
                options(RuleFor(x => x._value).Must(x => !string.IsNullOrEmpty(x)
                                           && x.RemoveSpecialCharactersForNumberText() != ""
                                           && int.TryParse(x.RemoveSpecialCharactersForNumberText(), out var n) && n > 0));
            }
        }

        public delegate void TextChangedHandler(BaseCellViewModel entryCellViewModel, EventArgs e);
        public static class Regex
        {
            /// <summary>
            /// Rejects empty or whitespace-only text.
            /// </summary>
            public const string NotNullOrEmpty = "^(?!\\s*$).+";
            /// <summary>
            /// A marker, not a pattern: the constructors swap it for the built-in email expression.
            /// </summary>
            public const string Email = "EMAIL";
            /// <summary>
            /// Requires no tab, at least one upper-case letter, one digit and one lower-case
            /// letter, and eight or more characters: "Passw0rd" passes, "password1" fails.
            /// </summary>
            public const string PasswordMin1Upper1Number1LowerMinLen8NoTab
                                            = "^(?!.*?\\t)(?=.*?[A-Z])(?=.*?[0-9])(?=.*?[a-z]).{8,}$";

            /// <summary>
            /// Anchored only at the end, so the text must close with 13 to 16 digits.
            /// </summary>
            public const string CreditCardRange = "[0-9]{13,16}$";
            /// <summary>
            /// Rejects a leading 1 and accepts an optional "+" with one or two digits and a space.
            /// The number itself is 3, 3 and 4 digits with optional brackets and separators, as in
            /// "(555) 555-0100".
            /// </summary>
            public const string PhoneNumber = @"^(?!1)(\+\d{1,2}\s)?\(?\d{3}\)?[\s.-]?\d{3}[\s.-]?\d{4}$";
            /// <summary>
            /// The * quantifier also accepts an empty string; otherwise only letters, spaces,
            /// hyphens, periods and apostrophes are allowed.
            /// </summary>
            public const string AlphaApostrophePeriodHyphen = "^[a-zA-Z-.' ]*$";
            public const string AlphaNumericNotNullOrEmpty = "^[a-zA-Z0-9]+$";
            public const string NumbersOnly = @"^[0-9]+$";
            /// <summary>
            /// Unanchored: it passes if a five-digit run bounded by word breaks appears anywhere in
            /// the text.
            /// </summary>
            public const string UsZip = @"\b[\d]{5}\b";
            /// <summary>
            /// Like the pattern above, the * quantifier accepts an empty string.
            /// </summary>
            public const string CharactersOnly = "^[a-zA-Z]*$";
        }


        // The names the checkout dialogs fill an entry by.
        public EntryCheckoutCellViewModel() : this(null, null) { }
        /// <summary>
        /// These aliases read and write through the properties above, so both names share one
        /// backing value and one setter; MaskedText is a read-only view of Value.
        /// </summary>
        public string TopTitleLabel { get => Title; set => Title = value; }
        public string Placeholder { get => HintText; set => HintText = value; }
        public string InputText { get => Value; set => Value = value; }
        public string MaskedText => Value;
        public int Margin { get => NeedMargin; set => NeedMargin = value; }
        public int MaxChar { get => MaxLength; set => MaxLength = value; }
        /// <summary>
        /// Maps between the two keyboard enums: Phone to Phone, Number to Numeric, and everything
        /// else to Default. Round trips lose detail: an Email or Zip InputType reads as Default,
        /// and writing that value back sets TextInputType.Default.
        /// </summary>
        public ETKeyBoardType KeyBoardType
        {
            get => InputType == TextInputType.Phone ? ETKeyBoardType.Phone : InputType == TextInputType.Numeric ? ETKeyBoardType.Number : ETKeyBoardType.Default;
            set => InputType = value == ETKeyBoardType.Phone ? TextInputType.Phone : value == ETKeyBoardType.Number ? TextInputType.Numeric : TextInputType.Default;
        }
        private bool _isVisible = true;
        public bool IsVisible { get => _isVisible; set => RaiseAndSetIfChanged(ref _isVisible, value); }

        /// <summary>
        /// The shipping form's entry: a numeric one takes digits, any other the keyboard asked for.
        /// </summary>
        public EntryCheckoutCellViewModel(string title, string placeholderText, bool infoIconOn, EntryKeyboardType keyboardOption = EntryKeyboardType.Default, bool isNumeric = false)
            : this(title, placeholderText)
        {
            InfoIconOn = infoIconOn;
            // isNumeric takes precedence. Otherwise only NumbersAndPunctuation changes the type,
            // to Zip, and any other keyboard option gives Default.
            InputType = isNumeric ? TextInputType.Numeric : keyboardOption == EntryKeyboardType.NumbersAndPunctuation ? TextInputType.Zip : TextInputType.Default;
        }
        private bool _infoIconOn;
        public bool InfoIconOn { get => _infoIconOn; set => RaiseAndSetIfChanged(ref _infoIconOn, value); }

        /// <summary>An extra check of the entry's value: true means the value is in error.</summary>
        public delegate bool ExternalValidator(string value);
    }
}
