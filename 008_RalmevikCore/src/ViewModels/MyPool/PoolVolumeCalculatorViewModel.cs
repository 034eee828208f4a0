/*
 * Builds a list-based form that collects pool dimensions in feet, computes an estimated volume in
 * gallons, hands the result back in a published message and then closes. The constructor creates
 * every cell once. InitViewAsync picks which cells to show from the selected shape and the profile
 * given to Prepare, and it runs again whenever the shape selector reports a change. The Calculate
 * button runs OnCalculate, which checks the required entries, uses the same selected shape to
 * choose one of three formulas, publishes a PoolVolumeMessage and closes the screen.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class PoolVolumeCalculatorViewModel : BaseListViewModel<PoolProfile>
    {
        // commands
        public IMvxAsyncCommand CalculateCommand => _calculateCommand ?? (_calculateCommand = new MvvmCross.Commands.MvxAsyncCommand(OnCalculate));

        // fields
        private PoolShape _selectedPoolShape;
        /// <summary>
        /// Set only by Prepare and read by InitViewAsync to decide whether the message cell is
        /// shown.
        /// </summary>
        private PoolProfile _poolProfile;

        // ui stuff
        private PoolShapeSelectionCellViewModel _selectionCell;
        private PlainTextCellViewModel _textHeaderCell;
        private MessageCellViewModel _messageCell;
        private EntryCellViewModel _diameterCell;
        private EntryCellViewModel _lengthCell;
        private EntryCellViewModel _widthCell;
        private EntryCellViewModel _shallowDeepEndCell;
        private EntryCellViewModel _deepEndDepthCell;
        private ButtonCellViewModel _buttonCell;

        // private members
        private IMvxAsyncCommand _calculateCommand;

        /// <summary>
        /// All cells are built once here and reused, so when the list is rebuilt after a shape
        /// change the same entry cell objects, with their current values, are shown again.
        /// </summary>
        public PoolVolumeCalculatorViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            // ui
            ViewTitle = Strings.Pool_Volume_Calculator;

            _selectedPoolShape = PoolShape.Round;
            // One validator instance is shared by all five entry cells.
            var validator = new EntryCellViewModel.NumberGreaterThanZeroValidator();

            // The selector starts on Round to match _selectedPoolShape and calls PoolShapeSelected
            // when the user picks another shape.
            _selectionCell = new PoolShapeSelectionCellViewModel(_selectedPoolShape, PoolShapeSelected);
            _textHeaderCell = new PlainTextCellViewModel(Strings.Pool_Volume_Calculator_Header)
            {
                Alignment = TextAlignment.Center,
                TextColor = Colors.Black
            };
            _messageCell = new MessageCellViewModel(Strings.Pool_Volume_Calculator_Message);
            _diameterCell = new EntryCellViewModel(Strings.Diameter + " (" + Strings.Feet.ToLower() + ")", "0", Strings.Pool_Volume_Entry_Error_Message, validator)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
                IsRequiredField = true
            };
            _lengthCell = new EntryCellViewModel(Strings.Length + " ("+Strings.Feet.ToLower()+")", "0", Strings.Pool_Volume_Entry_Error_Message, validator)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
                IsRequiredField = true
            };
            _widthCell = new EntryCellViewModel(Strings.Width + " ("+Strings.Feet.ToLower()+")", "0", Strings.Pool_Volume_Entry_Error_Message, validator)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
                IsRequiredField = true
            };
            _shallowDeepEndCell = new EntryCellViewModel(Strings.Shallow_End_Deep + " (" + Strings.Feet.ToLower() + ")", "0", Strings.Pool_Volume_Entry_Error_Message, validator)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Next,
                IsRequiredField = true
            };
            // This entry comes last in every layout, so it uses Done where the others use Next.
            _deepEndDepthCell = new EntryCellViewModel(Strings.Deep_End_Depth + " (" + Strings.Feet.ToLower() + ")", "0", Strings.Pool_Volume_Entry_Error_Message, validator)
            {
                InputType = TextInputType.Decimal,
                KeyboardAction = KeyboardAction.Done,
                IsRequiredField = true
            };
            _buttonCell = new ButtonCellViewModel(Strings.Calculate, CalculateCommand, ButtonStyle.Primary);
        }

        /// <summary>
        /// This has to run before the view appears, because InitViewAsync dereferences
        /// _poolProfile.
        /// </summary>
        public override void Prepare(PoolProfile parameter)
        {
            // data
            _poolProfile = parameter;
        }

        /// <summary>
        /// The override keeps the base void signature, so the caller cannot observe the await. The
        /// awaited task is already complete, so the list is replaced before this method returns.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await InitViewAsync();
        }

        // -----------------------------------------------------------------------------------
        // initializes the view
        // -----------------------------------------------------------------------------------
        protected Task InitViewAsync()
        {
            // Cells go in this order: header, shape selector, the salt-pool message when it
            // applies, the shape-specific entries, the two depth entries, then the button.
            var cells = new List<BaseCellViewModel>();

            // add some common elements
            cells.Add(_textHeaderCell);
            cells.Add(_selectionCell);

            if (_poolProfile.IsSaltPool())
            {
                cells.Add(_messageCell);
            }

            // Round shows only the diameter. Rectangle and Oval both show length and width, which
            // their formulas share.
            if (_selectedPoolShape == PoolShape.Round)
            {
                cells.Add(_diameterCell);
            }
            else
            {
                cells.Add(_lengthCell);
                cells.Add(_widthCell);
            }

            cells.Add(_shallowDeepEndCell);
            cells.Add(_deepEndDepthCell);
            cells.Add(_buttonCell);

            // load all of the items
            ListItems = new ObservableCollection<BaseCellViewModel>(cells);

            // All the work above is synchronous, so the returned task is already complete.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called back by the selection cell. Rebuilding the list swaps the dimension entries for
        /// the new shape. The returned task is not awaited, but it is already complete.
        /// </summary>
        private void PoolShapeSelected(PoolShape poolShape)
        {
            _selectedPoolShape = poolShape;

            // update the view
            InitViewAsync();
        }

        private Task OnCalculate()
        {
            // When any required entry fails validation, nothing is published and the screen stays
            // open.
            if (!GetAllRequiredEntryFieldsAreValid())
                return Task.CompletedTask;

            // calculate the gallons
            float volumeInGallons = 0;
            // A shape outside these three cases leaves the volume at 0, and that 0 is still
            // published.
            switch(_selectedPoolShape)
            {
                case PoolShape.Rectangle:
                    volumeInGallons = CalculateRectangleVolume();
                    break;
                case PoolShape.Round:
                    volumeInGallons = CalculateRoundVolume();
                    break;
                case PoolShape.Oval:
                    volumeInGallons = CalculateOvalVolume();
                    break;
            }

            // send a message
            Messenger.Publish(new PoolVolumeMessage(this, (float)volumeInGallons));

            // close this screen
            return NavigationService.Close(this);
        }

        /// <summary>
        /// Text that will not parse leaves its out value at 0, so a bad entry halves the other
        /// depth instead of throwing. For example, 3 and 7 give 5.
        /// </summary>
        private float CalculateAverageDepth()
        {
            float.TryParse(_shallowDeepEndCell.Value, out var shallowEnd);
            float.TryParse(_deepEndDepthCell.Value, out var deepEnd);

            return (shallowEnd + deepEnd) / 2;
        }

        private float CalculateRectangleVolume()
        {
            var depth = CalculateAverageDepth();

            float.TryParse(_lengthCell.Value, out var height);
            float.TryParse(_widthCell.Value, out var width);

            // Example: length 20, width 10 and depths 3 and 7 give an average depth of 5, so the
            // result is 20 × 10 × 5 × 7.5 = 7500.
            return (height * width * depth) * 7.5f;
        }

        private float CalculateOvalVolume()
        {
            var depth = CalculateAverageDepth();

            float.TryParse(_lengthCell.Value, out var height);
            float.TryParse(_widthCell.Value, out var width);

            // Uses the same inputs as the rectangle with a smaller factor. The same example gives
            // about 20 × 10 × 5 × 5.9 = 5900.
            return (height * width * depth) * 5.9f;
        }

        private float CalculateRoundVolume()
        {
            var depth = CalculateAverageDepth();

            float.TryParse(_diameterCell.Value, out var width);
            // The diameter is squared directly. Example: diameter 16 and depths 4 and 6 give an
            // average depth of 5, so the result is about 256 × 5 × 5.9 = 7552.
            return (width * width) * depth * 5.9f;
        }
    }
}
