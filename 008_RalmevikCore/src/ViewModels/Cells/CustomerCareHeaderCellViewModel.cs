/*
 * Heads the customer care cell with fixed texts and a status line that reads Currently Closed
 * outside weekday support hours. Status is computed again on every read, so the owner calls
 * RefreshStatus to make bound views read it again.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CustomerCareHeaderCellViewModel: BaseCellViewModel
    {
        public string Title => Strings.Customer_Care;
        public string HelpMessage => Strings.Were_happy_to_help;
        public string Status => IsCustomerCareOpen() ? string.Empty : Strings.Currently_Closed;

        public CustomerCareHeaderCellViewModel()
        {
        }

        public Task RefreshStatus()
        {
            return RaisePropertyChanged(() => Status);
        }

        protected static bool IsCustomerCareOpen()
        {
            // Only the hours and the -7 offset of these two values are read. Their year, month and
            // day are never used.
            var opens = new DateTimeOffset(1, 1, 1, 8, 0, 0, TimeSpan.FromHours(-7));
            var closes = new DateTimeOffset(1, 1, 1, 17, 0, 0, TimeSpan.FromHours(-7));

            DateTimeOffset now = DateTimeOffset.Now;
            if (now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday)
                return false;

            // The device time is shifted by the whole-hour difference between the offsets. For
            // example, 12:00 at offset -4 becomes 09:00, and IsBetween checks it against 8 to 17.
            // The weekend test above uses the device's own day.
            return now.AddHours((opens.Offset-now.Offset).Hours).IsBetween(TimeSpan.FromHours(opens.Hour), TimeSpan.FromHours(closes.Hour));
        }
    }
}
