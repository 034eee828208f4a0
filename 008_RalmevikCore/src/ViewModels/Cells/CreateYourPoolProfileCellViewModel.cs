/*
 * Prompts the user to set up a pool profile. The constructor fills the title, description and
 * button text from localized strings and stores the command the owner supplies. The public setter
 * lets that command be replaced later.
 */
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CreateYourPoolProfileCellViewModel : BaseCellViewModel
    {
        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        string _subtitle;
        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        string _buttonTitle;
        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public IMvxAsyncCommand CreatePoolProfileCommand { get; set; }

        public CreateYourPoolProfileCellViewModel(IMvxAsyncCommand createPoolProfileCommand)
        {
            CreatePoolProfileCommand = createPoolProfileCommand;
            Title = Strings.CreateYourPoolProfile;
            Subtitle = Strings.CreateYourPoolProfileDescription;
            ButtonTitle = Strings.AddAPoolOrSpa;
        }
    }
}
