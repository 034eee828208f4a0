using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Dialog
{
    /// <summary>
    /// The ZIP code dialog's update and close: a valid five-digit ZIP (optionally ZIP+4) is handed
    /// to the callback and the dialog closes; anything else shows the expected form as the error.
    /// </summary>
    public partial class ZipCodeDialogViewModel
    {
        public ZipCodeDialogViewModel(Func<string, Task> updateZipCodeCallback)
        {
            _updateZipCodeCallback = updateZipCodeCallback;
            ZipRegex = new Regex(@"^\d{5}(-\d{4})?$");
        }

        private async Task OnUpdate()
        {
            var zip = Value?.Trim() ?? string.Empty;
            if (!ZipRegex.IsMatch(zip))
            {
                // The field's name with the expected form, e.g. "Zipcode: 12345".
                ErrorMessage = $"{Strings.Zipcode}: {Strings.Zipcode_placeholder}";
                return;
            }

            ErrorMessage = null;
            if (_updateZipCodeCallback != null)
                await _updateZipCodeCallback(zip);
            await CloseAsync(this);
        }

        private Task OnClosed() => CloseAsync(this);
    }
}
