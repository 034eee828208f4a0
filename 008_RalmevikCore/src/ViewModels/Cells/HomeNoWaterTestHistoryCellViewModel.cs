/*
 * Backs the home card shown when there is no water test history. The title, description, button
 * text and image are fixed at construction, and the button hands control back to a delegate
 * supplied by the creator.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HomeNoWaterTestHistoryCellViewModel : BaseCellViewModel
    {
        private string _cardTitle;
        private string _cardDescription;
        private string _buttonTitle;
        private string _imagePath;
        private IMvxAsyncCommand _getStartedButtonCommand;

        public string CardTitle
        {
            get => _cardTitle;
            set => SetProperty(ref _cardTitle, value);
        }

        public string CardDescription
        {
            get => _cardDescription;
            set => SetProperty(ref _cardDescription, value);
        }

        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public string ImagePath
        {
            get => _imagePath;
            set => SetProperty(ref _imagePath, value);
        }

        public IMvxAsyncCommand GetStartedButtonCommand
            => _getStartedButtonCommand ??= new MvxAsyncCommand(OnGetStartedButtonClicked);

        /// <summary>
        /// Holds the creator's delegate. Anyone can read it, only the constructor sets it, and the
        /// button's command awaits whatever task it returns.
        /// </summary>
        public Func<Task> _validatePoolProfileAndStartWaterTest { get; private set; }


        public HomeNoWaterTestHistoryCellViewModel(Func<Task> validatePoolProfileAndStartWaterTest)
        {
            CardTitle = Strings.TestYourWaterNow;
            CardDescription = Strings.TestYourWaterNowDescription;
            ButtonTitle = Strings.GetStarted;
            _validatePoolProfileAndStartWaterTest = validatePoolProfileAndStartWaterTest;
            ImagePath = "img_watertest";
        }

        /// <summary>
        /// Invokes the delegate directly, so a null delegate passed to the constructor surfaces
        /// here as an exception when the button is tapped.
        /// </summary>
        private Task OnGetStartedButtonClicked()
        {
            return _validatePoolProfileAndStartWaterTest.Invoke();
        }
    }
}
