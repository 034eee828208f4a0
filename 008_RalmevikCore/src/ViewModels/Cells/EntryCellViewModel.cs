/*
 * Generic text-entry cell view model that holds the bindable value, title, hint, required marker
 * and error state, and validates the value on demand. Validation has two stages: an optional
 * FluentValidation validator, built from a regex or supplied by the caller, then an optional
 * ExternalValidator delegate that runs only when the first stage passes. Setting Value always
 * calls the virtual TextChanged, which by default clears the error, so editing hides a stale
 * message until Validate runs again. RequiredCell and EmailCell preconfigure required cells, and
 * the nested validators and Regex constants supply the rules.
 */
using FluentValidation;
using FluentValidation.Validators;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using System;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntryCellViewModel : BaseCellViewModel
    {
        private readonly IValidator _validator;
        private readonly string _errorMessageText;
        /// <summary>
        /// Backs IsInvalid, so true here means the last validation failed.
        /// </summary>
        private bool _isValid;
        private string _title, _requiredText;
        private bool _isRequiredVisible;
        public string _errorMessage, _disclaimerText;
        private string _value;
        private string _hintText;
        private TextInputType _inputType;
        private TextContentType _contentType;
        private bool _isEnabled = true;
        protected ExternalValidator _externalValidator;
        /// <summary>
        /// Default limit of 512 characters; setting InputType to Zip or Phone lowers it.
        /// </summary>
        private int _maxLength = 512;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool IsInvalid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>The title row shows while there is a title; hidden, it takes no top spacing.</summary>
        public bool IsTitleVisible => !string.IsNullOrEmpty(Title);
        public float TitleViewTop => IsTitleVisible ? 8f : 0f;

        public string RequiredText
        {
            get => _requiredText;
            set => SetProperty(ref _requiredText, value);
        }

        public bool IsRequiredVisibile
        {
            get => _isRequiredVisible;
            set => SetProperty(ref _isRequiredVisible, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public string DisclaimerText
        {
            get => _disclaimerText;
            set => SetProperty(ref _disclaimerText, value);
        }
        public string Value
        {
            get => _value;
            set
            {
                // TextChanged runs even when SetProperty finds the value unchanged, so subclass
                // reactions such as card classification repeat on every assignment.
                SetProperty(ref _value, value);
                TextChanged();
            }
        }

        public int MaxLength
        {
            get => _maxLength;
            set => SetProperty(ref _maxLength, value);
        }

        public string HintText
        {
            get => _hintText;
            set => SetProperty(ref _hintText, value);
        }

        public TextInputType InputType
        {
            get => _inputType;
            set
            {
                // Zip sets MaxLength to 5 and Phone sets it to 14; other types leave MaxLength as
                // it was, so switching from Zip to Email keeps the limit at 5.
                if (value == TextInputType.Zip)
                {
                    MaxLength = 5;
                }

                if (value == TextInputType.Phone)
                {
                    MaxLength = 14;
                }

                SetProperty(ref _inputType, value);
            }
        }

        public TextContentType ContentType
        {
            get => _contentType;
            set => SetProperty(ref _contentType, value);
        }

        public IMvxCommand OnReceivedFocus { get; set; }

        public KeyboardAction KeyboardAction { get; set; }

        public bool IsRequiredField { get; set; }

        public bool ShouldTrim { get; private set; }

        public EntryCellViewModel(string title, string placeholderText, bool isRequired = false)
        {
            // A null title stays null, and IsTitleVisible is then false.
            Title = title?.ToUpper();
            HintText = placeholderText;
            IsRequiredVisibile = isRequired;
            // The marker text is always the asterisk; IsRequiredVisibile alone decides whether it
            // shows.
            RequiredText = Tools.Strings.Asterix;
            IsRequiredField = isRequired;
        }

        public EntryCellViewModel(string title, string placeholderText, string regex, string errorMessage, bool isRequired = false)
            : this(title, placeholderText, isRequired)
        {
            _validator = new EntryCellViewModelValidator(regex);
            _errorMessageText = errorMessage;
        }

        public EntryCellViewModel(string title, string placeholderText, string errorMessage, AbstractValidator<EntryCellViewModel> validator)
            : this(title, placeholderText, false)
        {
            _validator = validator;
            _errorMessageText = errorMessage;
        }

        /// <summary>
        /// A null regex with no validator leaves the cell without a regex validator, so only the
        /// external check, if any, applies.
        /// </summary>
        public EntryCellViewModel(string title, string value, string errorMessage, bool isRequired = false, string regex = null,
            AbstractValidator<EntryCellViewModel> validator = null)
            : this(title, string.Empty, isRequired)
        {
            // The second argument is the initial value, not a hint; it is set through the Value
            // property, so TextChanged runs during construction and the hint stays empty.
            Value = value;
            _errorMessageText = errorMessage;
            // A supplied validator takes precedence over the regex. With both null there is no
            // first-stage check, and only an external validator, if any, can mark the cell
            // invalid.
            _validator = validator ?? (regex == null ? null : new EntryCellViewModelValidator(regex));
        }

        public static EntryCellViewModel RequiredCell(string title, string placeholderText,
            string regex = null, string errorText = null, ExternalValidator externalValidator = null)
        {
            // title is dereferenced, so it must be non-null. The defaults give a non-blank rule
            // and an error text made of the title as passed, a space and Strings.is_required. The
            // title is upper-cased here and again by the base constructor.
            return new EntryCellViewModel(title.ToUpper(), placeholderText, regex ?? Regex.NotNullOrEmpty, errorText ?? title + " " + Tools.Strings.is_required, true)
            {
                _externalValidator = externalValidator,
            };
        }

        public static EntryCellViewModel EmailCell(string title, string placeholderText,
            string regex = null, string errorText = null, ExternalValidator externalValidator = null)
        {
            // Uses the same defaults as RequiredCell, but trims the value before validation and
            // sets the Email input type. The default regex is NotNullOrEmpty, so the address
            // format is checked only when Regex.Email is passed in.
            return new EntryCellViewModel(title.ToUpper(), placeholderText, regex ?? Regex.NotNullOrEmpty, errorText ?? title + " " + Tools.Strings.is_required, true)
            {
                _externalValidator = externalValidator,
                ShouldTrim = true,
                InputType = TextInputType.Email
            };
        }

        public virtual void TextChanged() => ClearValidationMessage();

        public void ClearValidationMessage()
        {
            ErrorMessage = string.Empty;
            IsInvalid = false;
        }

        /// <summary>
        /// Setting Value to empty also runs TextChanged, so subclass reactions to a text change
        /// happen on reset as well.
        /// </summary>
        public void ResetValue()
        {
            Value = string.Empty;
            ErrorMessage = string.Empty;
            IsInvalid = false;
        }

        public virtual void Validate()
        {
            // Trimming writes back through Value, which fires TextChanged and clears the old error
            // before the new result is set below.
            if (ShouldTrim)
            {
                var val = Value?.Trim();
                Value = val;
            }

            // _validator is the non-generic IValidator, so the cell is wrapped in a context; a
            // null validator yields a null result.
            var cellValidateResult = _validator?.Validate(new ValidationContext<object>(this));

            bool currentCellIsNotValid;
            // A null result counts as valid, so a cell with no validator passes this stage.
            IsInvalid = currentCellIsNotValid = cellValidateResult != null && !cellValidateResult.IsValid;
            if (IsInvalid)
            {
                // The flag is true inside this branch, so the message is always _errorMessageText,
                // which is null when no error text was given.
                ErrorMessage = currentCellIsNotValid ? _errorMessageText : string.Empty;
                return;
            }

            // Reached only when the first stage passed. Without an ExternalValidator the result is
            // null and the cell stays valid. For example, OnValidate returning false sets
            // IsInvalid to true and shows OnValidateError.
            var externalValidationResult = _externalValidator?.OnValidate();
            if (externalValidationResult.HasValue)
            {
                IsInvalid = currentCellIsNotValid = !externalValidationResult.Value;
                ErrorMessage = currentCellIsNotValid ? _externalValidator.OnValidateError : string.Empty;
            }
        }

        private class EntryCellViewModelValidator : AbstractValidator<EntryCellViewModel>
        {
            public EntryCellViewModelValidator(string regex)
            {
                // Regex.Email is a sentinel compared by value, not a pattern: it switches to
                // FluentValidation's EmailAddress check in Net4xRegex mode. Both branches first
                // require a non-null, non-empty value.
                if (regex == Regex.Email)
                {
                    RuleFor(cell => cell.Value).NotNull().NotEmpty().EmailAddress(EmailValidationMode.Net4xRegex);
                }
                else
                {
                    RuleFor(cell => cell.Value).NotNull().NotEmpty().Matches(regex);
                }
            }

            /// <summary>
            /// Lets a caller compose its own rule chain on Value.
            /// </summary>
            public EntryCellViewModelValidator(Func<IRuleBuilder<EntryCellViewModel, string>, IRuleBuilder<EntryCellViewModel, string>> options)
            {
                options(RuleFor(cell => cell.Value));
            }
        }

        public class NumberGreaterThanZeroValidator : AbstractValidator<EntryCellViewModel>
        {
            public NumberGreaterThanZeroValidator()
            {
                // The value must parse as a float and be above zero: "3" passes, while "0", "-2"
                // and "abc" fail.
                RuleFor(cell => cell.Value).NotNull().NotEmpty()
                    .Must(val => float.TryParse(val, out var num) && num > 0);
            }

            public NumberGreaterThanZeroValidator(Func<IRuleBuilder<EntryCellViewModel, string>, IRuleBuilder<EntryCellViewModel, string>> options)
            {
                options(RuleFor(cell => cell.Value));
            }
        }

        public static class Regex
        {
            /// <summary>
            /// The negative lookahead rejects empty or whitespace-only text: "   " fails and " a"
            /// passes.
            /// </summary>
            public const string NotNullOrEmpty = "^(?!\\s*$).+";
            public const string Email = "EMAIL";
            /// <summary>
            /// Requires no tab, at least one uppercase letter, one digit and one lowercase letter,
            /// and at least 8 characters.
            /// </summary>
            public const string PasswordMin1Upper1Number1LowerMinLen8NoTab = @"^(?!.*?\t)(?=.*?[A-Z])(?=.*?[0-9])(?=.*?[a-z]).{8,}$";
            /// <summary>
            /// Anchored only at the end, so it matches when the last 13 to 16 characters are
            /// digits, whatever comes before them.
            /// </summary>
            public const string CreditCardRange = "[0-9]{13,16}$";
            /// <summary>
            /// Accepts an optional "+1 " style prefix, an area code in optional parentheses and
            /// space, dot or hyphen separators. For example, "(555) 123-4567" matches and is 14
            /// characters, the Phone MaxLength.
            /// </summary>
            public const string PhoneNumber = @"^(\+\d{1,2}\s)?\(?\d{3}\)?[\s.-]?\d{3}[\s.-]?\d{4}$";
            public const string AlphaApostrophePeriodHyphen = @"^[a-zA-Z-.' ]*$";
            public const string AlphaNumericNotNullOrEmpty = @"^[a-zA-Z0-9]+$";
            public const string NumbersOnly = @"^[0-9]+$";
        }
    }

    /// <summary>
    /// Pairs a check with its message: OnValidate returning true means valid, and false shows
    /// OnValidateError.
    /// </summary>
    public class ExternalValidator
    {
        public readonly Func<bool> OnValidate;
        public readonly string OnValidateError;

        public ExternalValidator(Func<bool> onValidate, string validationError)
        {
            OnValidate = onValidate;
            OnValidateError = validationError;
        }
    }
}
