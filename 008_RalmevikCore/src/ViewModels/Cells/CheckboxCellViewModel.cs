/*
 * A checkbox row made of a label, a text color, two image names and a selected flag. Every write
 * to Selected calls SetSelected, which derives the shown image name and the box alpha from the
 * flag. Tapping runs ItemSelectedCommand, which inverts Selected and then awaits the owner's
 * selection-changed callback. The short constructor never writes Selected, so the image and alpha
 * keep their defaults until Selected is first assigned.
 */
using Ralmevik.Core.Tools.Constants;
using System;
using System.Drawing;
using System.Threading.Tasks;

using MvvmCross.Commands;

using Ralmevik.Core.Tools.Extensions;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckboxCellViewModel : BaseCellViewModel
    {
        #region Fields

        private bool _selected;
        private string _selectedImage;
        private string _selectedImageName;
        private string _unselectedImageName;
        private string _labelText;
        private Color _textColor;
        /// <summary>
        /// Stored and exposed through OnSearchBarTapped only. The shown code does not call it.
        /// </summary>
        private Func<Task> _onSearchBarTapped;
        private IMvxCommand _itemSelectedCommand;
        private float _chkBoxAlpha;
        /// <summary>
        /// Set from the hasSubscriptionProduct argument of the full constructor.
        /// </summary>
        private bool hasMembershipProduct;
        /// <summary>
        /// Awaited after every tap, so it must be non-null by the time the row is tapped.
        /// </summary>
        private readonly Func<Task> _itemSelectionChanged;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Leaves Selected, the image names and the alpha untouched. SelectedImage stays null until
        /// Selected is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckboxCellViewModel(string labelText, Func<Task> itemSelectionChanged)
        {
            LabelText = labelText;
            _itemSelectionChanged = itemSelectionChanged;
            TextColor = Colors.PeacockBlue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckboxCellViewModel(string labelText, Func<Task> itemSelectionChanged, bool selected, string selectedImageName, string unselectedImageName, bool hasSubscriptionProduct = false)
        {
            LabelText = labelText;
            _itemSelectionChanged = itemSelectionChanged;
            TextColor = Colors.PeacockBlue;
            // The image names are set before Selected, so the first SetSelected call sees them.
            SelectedImageName = selectedImageName;
            UnselectedImageName = unselectedImageName;
            Selected = selected;
            hasMembershipProduct = hasSubscriptionProduct;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Reads the _selected field. A selected box gets alpha 1 and the image named by
        /// UnselectedImageName. An unselected box gets alpha 0 and SelectedImageName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSelected()
        {
            if (_selected)
            {
                ChkBoxAlpha = 1f;
                SelectedImage = UnselectedImageName;
            }
            else
            {
                ChkBoxAlpha = 0f;
                SelectedImage = SelectedImageName;
            }
        }

        #endregion

        #region Properties

        public bool Selected
        {
            get => _selected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // SetSelected runs after this line even when the value is unchanged, so assigning
                // the same value still refreshes the image and alpha.
                SetProperty(ref _selected, value);

                SetSelected();
            }
        }
        public string SelectedImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selectedImage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _selectedImage, value); }
        }
        public string SelectedImageName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selectedImageName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _selectedImageName, value); }
        }
        public string UnselectedImageName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _unselectedImageName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _unselectedImageName, value); }
        }
        public string LabelText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _labelText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _labelText, value); }
        }
        public Color TextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _textColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _textColor, value); }
        }

        /// <summary>
        /// Plain setter with no SetProperty, so assigning it raises no notification.
        /// </summary>
        public Func<Task> OnSearchBarTapped { get => _onSearchBarTapped;    [MethodImpl(MethodImplOptions.NoInlining)]set { _onSearchBarTapped = value; } }

        #endregion

        #region Commands

        public IMvxCommand ItemSelectedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // MvxCommand takes a synchronous action, so this async lambda returns to the
                // command at the first await. The command does not wait for the callback to
                // finish.
                return _itemSelectedCommand = new MvxCommand(async () =>
                {
                    // The flag is inverted before the callback runs, so the callback sees the new
                    // state.
                    Selected = !_selected;

                    await _itemSelectionChanged();
                });
            }
        }
        /// <summary>
        /// Set to 1 or 0 by SetSelected, depending on the selected flag.
        /// </summary>
        public float ChkBoxAlpha
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _chkBoxAlpha;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetProperty(ref _chkBoxAlpha, value);
        }

        #endregion
    }
}
