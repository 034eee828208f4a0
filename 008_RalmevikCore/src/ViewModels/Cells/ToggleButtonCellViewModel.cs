/*
 * A selectable pill button for a single water test type. Each press flips Selected and switches
 * Style between Primary (selected) and Secondary (not selected), so the look always follows the
 * selection.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ToggleButtonCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Created the first time ButtonCommand is read and reused after that, so every binding
        /// shares one command that runs HandleSelection.
        /// </summary>
        private IMvxCommand _buttonCommand;
        /// <summary>
        /// Starts as null, meaning "never pressed", which HandleSelection treats the same as false.
        /// </summary>
        private bool? _selected;
        private ButtonStyle _style = ButtonStyle.Secondary;
        private string _title;
        /// <summary>
        /// Lets the owner tell which test a button stands for without relying on its display text.
        /// </summary>
        public readonly WaterTestType WaterTestType;

        public IMvxCommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new MvxCommand(HandleSelection));

        public bool? Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        public ButtonStyle Style
        {
            get => _style;
            set => SetProperty(ref _style, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public ToggleButtonCellViewModel(string title, WaterTestType type)
        {
            Title = title;
            Style = ButtonStyle.Secondary;
            WaterTestType = type;
        }

        /// <summary>
        /// A null value counts as false, so the first press sets Selected to true and Style to
        /// Primary. A second press sets them back to false and Secondary.
        /// </summary>
        public void HandleSelection()
        {
            Selected = !Selected.GetValueOrDefault();
            Style = Selected.GetValueOrDefault()
                ? ButtonStyle.Primary
                : ButtonStyle.Secondary;
        }
    }
}
