/*
 * Backs the entry cell for one water test measurement. The constructor derives everything from the
 * WaterTestType through extension methods: colour, title, abbreviation, range text, unit and
 * optional note. It passes EntryCellViewModel an empty string, "0", the type's error message, and
 * a validator built from the type's test range. That validator accepts Value only when it is
 * non-empty, parses as a float and lies within the range, bounds included.
 */
using System.Drawing;
using FluentValidation;
using FluentValidation.Validators;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Constants;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using System;
using Ralmevik.Core.ViewModels.WaterTesting;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestingInputCellViewModel : EntryCellViewModel
    {
        private Color _testColor;
        public Color TestColor
        {
            get => _testColor;
            set => SetProperty(ref _testColor, value);
        }

        private string _testTypeText;
        public string TestTypeText
        {
            get => _testTypeText;
            set => SetProperty(ref _testTypeText, value);
        }

        private string _testAbbreviation;
        public string TestAbbreviation
        {
            get => _testAbbreviation;
            set => SetProperty(ref _testAbbreviation, value);
        }

        private string _testRange;
        public string TestRange
        {
            get => _testRange;
            set => SetProperty(ref _testRange, value);
        }

        private string _ppmText;
        public string PPMText
        {
            get => _ppmText;
            set => SetProperty(ref _ppmText, value);
        }

        private string _testNote;
        public string TestNote
        {
            get => _testNote;
            set => SetProperty(ref _testNote, value);
        }

        private bool _showNote;
        public bool ShowNote
        {
            get => _showNote;
            set => SetProperty(ref _showNote, value);
        }

        public readonly WaterTestType WaterTestType;

        /// <summary>
        /// Validates the base cell's Value. The first constructor applies the range check; the
        /// second lets a caller attach its own rule chain to Value instead.
        /// </summary>
        private class WaterTestInputValidator : AbstractValidator<EntryCellViewModel>
        {
            public WaterTestInputValidator(WaterTestRange testRange)
            {
                // With a range of 7.2 to 7.8, "7.5", "7.2" and "7.8" pass, while "7.9", "abc" and
                // "" fail. float.TryParse uses the current culture's number format, so the decimal
                // separator depends on the device.
                RuleFor(cell => cell.Value)
                    .NotNull()
                    .NotEmpty()
                    .Must(val =>
                    float.TryParse(val, out var value) && (value >= testRange.Start && value <= testRange.End));
            }

            public WaterTestInputValidator(Func<IRuleBuilder<EntryCellViewModel, string>, IRuleBuilder<EntryCellViewModel, string>> options)
            {
                options(RuleFor(cell => cell.Value));
            }
        }

        public WaterTestingInputCellViewModel(WaterTestType waterTestType) : base(string.Empty, "0", waterTestType.ToErrorMessage(), 
            new WaterTestInputValidator(waterTestType.ToTestRange()))
        {
            // Caps input at seven characters; "1234.56" just fits.
            MaxLength = 7;
            WaterTestType = waterTestType;
            TestColor = waterTestType.ToMvxColor();
            TestTypeText = GetTitleFromWaterTestType(WaterTestType);
            // pH keeps its abbreviation's case; every other type is shown upper-cased.
            TestAbbreviation = waterTestType == WaterTestType.pH ? waterTestType.ToAbbreviation() : waterTestType.ToAbbreviation().ToUpper();
            TestRange = waterTestType.ToPossibleRangeText();
            PPMText = WaterTestType.ToUnit();
            TestNote = WaterTestType.GetTestNote();
            // The note row shows only when GetTestNote returns a non-empty string.
            ShowNote = !String.IsNullOrEmpty(TestNote);
        }

        /// <summary>
        /// pH gets an empty title, so its abbreviation alone names it; every other type shows its
        /// title upper-cased.
        /// </summary>
        private string GetTitleFromWaterTestType(WaterTestType waterTestType)
        {
            if ( waterTestType == WaterTestType.pH ) 
            {
                return string.Empty;
            }

            return waterTestType.ToTitle().ToUpper();
        }
    }
}
