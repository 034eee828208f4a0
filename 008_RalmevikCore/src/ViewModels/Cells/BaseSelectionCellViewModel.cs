/*
 * Base for a cell offering three choices from an enum type T, each with an image, sub text and a
 * radio image shown as checked or unchecked. Subclasses decide what each of the three commands
 * does. They also decide, through IsSelected, which enum value counts as each choice.
 * SetFromSelectedType records the chosen value and redraws all three radio images from
 * IsSelected's answers. OnValueSelected holds the callback passed to the constructor.
 */
using System;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The IConvertible constraint also admits non-enum types, so the constructor checks for an
    /// enum at run time.
    /// </summary>
    public abstract class BaseSelectionCellViewModel<T> : BaseCellViewModel where T: IConvertible
    {
        private string _headerText;
        private string _imageSourceOne;
        private string _imageSourceTwo;
        private string _imageSourceThree;
        /// <summary>
        /// All three radios start unchecked until SetFromSelectedType runs.
        /// </summary>
        private string _radioImageSourceOne = "ic_radio_button_unchecked";
        private string _radioImageSourceTwo = "ic_radio_button_unchecked";
        private string _radioImageSourceThree = "ic_radio_button_unchecked";
        private string _subTextOne;
        private string _subTextTwo;
        private string _subTextThree;
        private IMvxCommand _selectionOneCommand;
        private IMvxCommand _selectionTwoCommand;
        private IMvxCommand _selectionThreeCommand;

        /// <summary>
        /// A public field, so the owner can replace the callback after construction.
        /// </summary>
        public Action<T> OnValueSelected;


        /// <summary>
        /// Setting this directly raises no change notification and leaves the radio images
        /// unchanged; SetFromSelectedType updates both.
        /// </summary>
        public T SelectedType { get; set; }

        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        public string ImageSourceOne
        {
            get => _imageSourceOne;
            set => SetProperty(ref _imageSourceOne, value);
        }

        public string ImageSourceTwo
        {
            get => _imageSourceTwo;
            set => SetProperty(ref _imageSourceTwo, value);
        }

        public string ImageSourceThree
        {
            get => _imageSourceThree;
            set => SetProperty(ref _imageSourceThree, value);
        }

        public string RadioImageSourceOne
        {
            get => _radioImageSourceOne;
            set => SetProperty(ref _radioImageSourceOne, value);
        }

        public string RadioImageSourceTwo
        {
            get => _radioImageSourceTwo;
            set => SetProperty(ref _radioImageSourceTwo, value);
        }

        public string RadioImageSourceThree
        {
            get => _radioImageSourceThree;
            set => SetProperty(ref _radioImageSourceThree, value);
        }

        public string SubTextOne
        {
            get => _subTextOne;
            set => SetProperty(ref _subTextOne, value);
        }

        public string SubTextTwo
        {
            get => _subTextTwo;
            set => SetProperty(ref _subTextTwo, value);
        }

        public string SubTextThree
        {
            get => _subTextThree;
            set => SetProperty(ref _subTextThree, value);
        }

        public IMvxCommand SelectionOneCommand => _selectionOneCommand ?? (_selectionOneCommand = new MvxCommand(HandleSelectionOne));

        public IMvxCommand SelectionTwoCommand => _selectionTwoCommand ?? (_selectionTwoCommand = new MvxCommand(HandleSelectionTwo));

        public IMvxCommand SelectionThreeCommand => _selectionThreeCommand ?? (_selectionThreeCommand = new MvxCommand(HandleSelectionThree));

        protected BaseSelectionCellViewModel(Action<T> onValueSelected)
        {
            // Throws ArgumentException for any non-enum T, such as int, which the IConvertible
            // constraint alone would accept.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumarated Type");
            }
            
            OnValueSelected = onValueSelected;
        }

        #region SetUp
        protected void SetFromSelectedType(T selectedType)
        {
            SelectedType = selectedType;
            // The selection values passed to IsSelected are 1 for the first radio, 3 for the
            // second and 2 for the third. IsSelected implementations must follow that numbering:
            // if IsSelected(x, 3) is true, the second radio is checked.
            RadioImageSourceOne = IsSelected(selectedType, 1) ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
            RadioImageSourceTwo = IsSelected(selectedType, 3) ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
            RadioImageSourceThree = IsSelected(selectedType, 2) ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
        }
        #endregion

        #region Things to Implement
        /// <summary>
        /// Run by SelectionOneCommand; the next two are run by SelectionTwoCommand and
        /// SelectionThreeCommand.
        /// </summary>
        protected abstract void HandleSelectionOne();

        protected abstract void HandleSelectionTwo();
        protected abstract void HandleSelectionThree();
        /// <summary>
        /// Answers whether selectedType matches the given selection value. If it returns true for
        /// more than one value, several radios show as checked.
        /// </summary>
        protected abstract bool IsSelected(T selectedType, int selectionValue);
        #endregion
    }
}
