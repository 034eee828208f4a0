/*
 * Holds a FluentValidation regular-expression validator subclass for barcodes. The caller supplies
 * the pattern, and the subclass adds no behaviour beyond passing it to the base validator.
 */
using FluentValidation;
using FluentValidation.Resources;
using FluentValidation.Validators;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class FluentValidationRules
    {
        public class BarcodeValidator : RegularExpressionValidator
        {
            static BarcodeValidator()
            {
            }

            public BarcodeValidator(string expression) : base(expression)
            {
            }
        }
    }
}
