/*
 * Represents one radio-button row: it keeps the title, the selection state and the corner-rounding
 * flags, and maps the selection state to one of two image names for the view. The row never
 * changes its own state. HandleSelection passes the whole row to the callback given at
 * construction, and any change is left to that callback.
 */
using System.Runtime.CompilerServices;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System;
    using System.Threading.Tasks;

    public class RadioButtonCellViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RadioButtonCellViewModel(string title,
            bool isSelected,
            Func<RadioButtonCellViewModel, Task> onToggledAsync,
            bool cornerRadius = false,
            bool bottomCornerRadius = false,
            bool topCornerRadius = false)
        {
            // HandleSelection calls Invoke on this callback directly, so it must be non-null by
            // the time HandleSelection runs.
            _onToggledAsync = onToggledAsync;
            Title = title;
            // Assigning through the property rather than the field makes the constructor pick the
            // initial RadioImage as well.
            Selected = isSelected;
            RoundCorner = cornerRadius;
            RoundBottom = bottomCornerRadius;
            RoundTop = topCornerRadius;
            // Worked out once from the three flags and true only when all three are false, so
            // (false, true, false) gives false. Setting RoundCorner, RoundBottom or RoundTop later
            // does not update it.
            NoRoundCorner = !cornerRadius && !bottomCornerRadius && !topCornerRadius;
        }

        private IMvxCommand _buttonCommand;

        /// <summary>
        /// The returned task is not awaited, so this method returns when the callback reaches its
        /// first incomplete await.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleSelection() => _onToggledAsync.Invoke(this);

        public IMvxCommand ButtonCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private bool? _selected = default(bool?);

        public bool? Selected
        {
            get => _selected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _selected = value;
                // Only true picks the filled image. False and null both give the outline image, so
                // an unknown state shows as unselected.
                RadioImage = _selected == true
                    ? "radio_button_white_bg_red_selected_16dp.png"
                    : "radio_button_white_background_red_outline_16dp.png";
            }
        }

        private string _title = default(string);

        public string Title
        {
            get => _title;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._title = value;
        }

        private string _radioImage = default(string);

        public string RadioImage
        {
            get => _radioImage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._radioImage = value;
        }

        private bool _roundCorner = default(bool);

        public bool RoundCorner
        {
            get => _roundCorner;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._roundCorner = value;
        }

        private bool _roundBottom = default(bool);

        public bool RoundBottom
        {
            get => _roundBottom;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._roundBottom = value;
        }

        private bool _roundTop = default(bool);

        public bool RoundTop
        {
            get => _roundTop;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._roundTop = value;
        }

        private bool _noRoundCorner = default(bool);

        public bool NoRoundCorner
        {
            get => _noRoundCorner;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._noRoundCorner = value;
        }

        private readonly Func<RadioButtonCellViewModel, Task> _onToggledAsync = default(Func<RadioButtonCellViewModel, Task>);
    }
}
