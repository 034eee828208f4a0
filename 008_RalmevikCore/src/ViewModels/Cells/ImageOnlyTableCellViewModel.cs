/*
 * Backs a cell that shows an image and a settings image with a pool name and a settings label.
 * Each image is bound to its own command, which the constructor wires to the callback passed in
 * for that image.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ImageOnlyTableCellViewModel : BaseCellViewModel
    {
        string _imageSource;
        string settingsImage;
        string _poolName;
        string poolSettingsLabel;
        /// <summary>
        /// A synchronous MvxCommand, which starts the Func&lt;Task&gt; callback without awaiting
        /// the returned task.
        /// </summary>
        IMvxCommand _imageClickCommand;
        Func<Task> _onImageClicked;

        IMvxCommand settingClickCommand;
        Func<Task> _onSettingsClicked;
        public string ImageSource
        {
            get => _imageSource;
            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }
        public string SettingsImage
        {
            get => settingsImage;
            set
            {
                settingsImage = value;
                RaisePropertyChanged(() => SettingsImage);
            }
        }

        public string PoolName
        {
            get => _poolName;
            set
            {
                _poolName = value;
                RaisePropertyChanged(() => PoolName);
            }
        }

        public string PoolSettingsLabel
        {
            get => poolSettingsLabel;
            set
            {
                poolSettingsLabel = value;
                RaisePropertyChanged(() => PoolSettingsLabel);
            }
        }

        public IMvxCommand ImageClickCommand => _imageClickCommand;
        /// <summary>
        /// Setting this later does not change what ImageClickCommand runs, because the command
        /// captured the constructor's imageClicked argument instead of reading this property. The
        /// setter raises no notification.
        /// </summary>
        public Func<Task> OnImageClicked
        {
            get => _onImageClicked;
            set
            {
                _onImageClicked = value;
            }
        }


        public IMvxCommand SettingClickCommand => settingClickCommand;
        public Func<Task> OnSettingsClicked
        {
            get => _onSettingsClicked;
            set
            {
                _onSettingsClicked = value;
            }
        }
        public ImageOnlyTableCellViewModel(string image,
                                           string image2,string poolName,string poolSettingsName, Func<Task> imageClicked, Func<Task> image2Clicked)
        {
            this._imageSource = image;
            this._onImageClicked = imageClicked;
            // The null-conditional call turns a tap into a no-op when the callback is null.
            this._imageClickCommand = new MvxCommand(() => imageClicked?.Invoke());

            this.settingsImage = image2;
            this._onSettingsClicked = image2Clicked;
            // The settings image follows the same pattern: image2Clicked may be null, and a later
            // change to OnSettingsClicked does not change what the command calls.
            this.settingClickCommand = new MvxCommand(() => image2Clicked?.Invoke());
            this._poolName = poolName;
            this.poolSettingsLabel = poolSettingsName;
        }
    }
}
