/*
 * Models a three-way radio group for visible algae (none, green/yellow/brown, or black) as a
 * bindable cell. Each command is created on first read and calls its matching On…Selected method.
 * That method records the choice in _selectedRadio and sets all three image names, so exactly one
 * shows the checked icon. Callers read the choice back through BlackAlgaeSelected and
 * GreenYellowSelected, which answer true or null, never false. A new cell starts on None.
 */
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class VisibleAlgaeCellViewModel : BaseCellViewModel
    {

        /// <summary>
        /// Private, so outside code learns the choice only through the two query methods.
        /// </summary>
        private enum VisibleAlgaeRadioSelection { None, GreenYellowBrown, Black }

        /// <summary>
        /// These starting images match the starting None selection in _selectedRadio; changing one
        /// without the other would show a different choice than the one reported.
        /// </summary>
        private string _greenYellowBrownImage = "ic_radio_button_unchecked";
        private string _blackImage = "ic_radio_button_unchecked";
        private string _noneImage = "ic_radio_button_checked";

        private VisibleAlgaeRadioSelection _selectedRadio = VisibleAlgaeRadioSelection.None;
        
        public string GreenYellowBrownTitle => Strings.GreenOrYellowBrown;
        
        public string BlackTitle => Strings.Black;
        
        public string NoneLabel => Strings.None;

        public string Title => Strings.VisibleAlgae;

        public string GreenYellowBrownImage { 
            get => _greenYellowBrownImage; 
            set => SetProperty(ref _greenYellowBrownImage, value); 
        }

        public string BlackImage { 
            get => _blackImage;
            set => SetProperty(ref _blackImage, value);
        }

        public string NoneImage { 
            get => _noneImage; 
            set => SetProperty(ref _noneImage, value);
        }

        private IMvxCommand _noneCommand;

        /// <summary>
        /// Created on first read and then reused, so bindings always receive the same command
        /// instance.
        /// </summary>
        public IMvxCommand NoneCommand => _noneCommand ?? (_noneCommand = new MvxCommand(OnNoneSelected));
       

        private IMvxCommand _greenYellowBrownCommand;
        public IMvxCommand GreenYellowBrownCommand => _greenYellowBrownCommand ?? (_greenYellowBrownCommand = new MvxCommand(OnGreenYellowBrownSelected));

        private IMvxCommand _blackCommand;
        public IMvxCommand BlackCommand => _blackCommand ?? (_blackCommand = new MvxCommand(OnBlackSelected));

        public VisibleAlgaeCellViewModel()
        {
            
        }

        /// <summary>
        /// True only when black is chosen; null otherwise. With None chosen, both this and
        /// GreenYellowSelected return null.
        /// </summary>
        public bool? BlackAlgaeSelected()
        {
            return _selectedRadio == VisibleAlgaeRadioSelection.Black ? 
                true : default(bool?);
        }

        /// <summary>
        /// True only when green/yellow/brown is chosen; null for None or black.
        /// </summary>
        public bool? GreenYellowSelected()
        {
            return _selectedRadio == VisibleAlgaeRadioSelection.GreenYellowBrown ? 
                true : default(bool?);
        }

        /// <summary>
        /// Each handler rewrites all three images, not just its own, so the previously checked icon
        /// is cleared whichever option it was.
        /// </summary>
        public void OnGreenYellowBrownSelected()
        {
            _selectedRadio = VisibleAlgaeRadioSelection.GreenYellowBrown;
            GreenYellowBrownImage = "ic_radio_button_checked";
            BlackImage = "ic_radio_button_unchecked";
            NoneImage = "ic_radio_button_unchecked";
        }

        public void OnBlackSelected()
        {
            _selectedRadio = VisibleAlgaeRadioSelection.Black;
            GreenYellowBrownImage = "ic_radio_button_unchecked";
            BlackImage = "ic_radio_button_checked";
            NoneImage = "ic_radio_button_unchecked";
        }

        /// <summary>
        /// Puts the cell back into its starting state, the same as a freshly constructed one.
        /// </summary>
        public void OnNoneSelected()
        {
            _selectedRadio = VisibleAlgaeRadioSelection.None;
            GreenYellowBrownImage = "ic_radio_button_unchecked";
            BlackImage = "ic_radio_button_unchecked";
            NoneImage = "ic_radio_button_checked";
        }

    }
}
