/*
 * A profile-image row holding an image source, the handler for an image click, and whether its
 * button is shown.
 */
using MvvmCross.Commands;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System;
    using System.Threading.Tasks;

    public class RemoveProfileImageCellViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RemoveProfileImageCellViewModel(string image, Func<Task> imageClicked)
        {
            ImageSource = image;
            OnImageClicked = imageClicked;
        }

        private string _imageSource = default(string);

        public string ImageSource
        {
            get => _imageSource;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._imageSource = value;
        }

        private IMvxCommand _imageClickCommand = default(IMvxCommand);

        public IMvxCommand ImageClickCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Func<Task> OnImageClicked
        {
            get => _onImageClicked;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._onImageClicked = value;
        }

        private Func<Task> _onImageClicked = default(Func<Task>);

        /// <summary>
        /// Starts true, so the button stays visible until SetButtonVisible(false) or the setter
        /// hides it.
        /// </summary>
        bool _buttonVisible = true;

        public bool ButtonVisible
        {
            get => _buttonVisible;
            // Unlike the other properties here, this goes through the base class's SetProperty
            // instead of writing the field directly, so any change handling the base does applies
            // only to this value.
            set => SetProperty(ref _buttonVisible, value);
        }

        public void SetButtonVisible(bool visible) => ButtonVisible = visible;
    }
}
