/*
 * Builds a store's call-us row from a phone string. It formats the number, sets the phone icon and
 * the title, and keeps the command supplied for the row.
 */
using System.Text.RegularExpressions;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ContactStoreCellViewModel : BaseCellViewModel
    {
        private string _contactMethod;
        public string ContactMethod
        {
            get => _contactMethod;
            set => SetProperty(ref _contactMethod, value);
        }

        private string _imagePath;
        public string ImagePath
        {
            get => _imagePath;
            set => SetProperty(ref _imagePath, value);
        }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public IMvxAsyncCommand ContactCommand { get; set; }

        public ContactStoreCellViewModel(string contactString, IMvxAsyncCommand contact)
        {
            // A null or empty string leaves every property unset, the command included.
            if (!string.IsNullOrEmpty(contactString))
            {
                // Every run of ten digits is grouped, so "1234567890" becomes "(123) 456-7890".
                // Text with no such run is kept as given.
                ContactMethod = Regex.Replace(contactString, "(\\d{3})(\\d{3})(\\d{4})", "($1) $2-$3");
                ContactCommand = contact;
                ImagePath = "ic_phone";
                Title = Tools.Strings.Call_Us;
            }
        }
    }
}
