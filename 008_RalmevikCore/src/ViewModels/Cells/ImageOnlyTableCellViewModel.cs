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
        IMvxCommand _imageClickCommand;
        Func<Task> _onImageClicked;

        IMvxCommand settingClickCommand;
        Func<Task> _onSettingsClicked;
        public string ImageSource
        {
            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }
        public string SettingsImage
        {
            set
            {
                settingsImage = value;
                RaisePropertyChanged(() => SettingsImage);
            }
        }

        public string PoolName
        {
            set
            {
                _poolName = value;
                RaisePropertyChanged(() => PoolName);
            }
        }

        public string PoolSettingsLabel
        {
            set
            {
                poolSettingsLabel = value;
                RaisePropertyChanged(() => PoolSettingsLabel);
            }
        }

        public IMvxCommand ImageClickCommand => _imageClickCommand;
        public Func<Task> OnImageClicked
        {
            set
            {
                _onImageClicked = value;
            }
        }


        public IMvxCommand SettingClickCommand => settingClickCommand;
        public Func<Task> OnSettingsClicked
        {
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
            this._imageClickCommand = new MvxCommand(() => imageClicked?.Invoke());

            this.settingsImage = image2;
            this._onSettingsClicked = image2Clicked;
            this.settingClickCommand = new MvxCommand(() => image2Clicked?.Invoke());
            this._poolName = poolName;
            this.poolSettingsLabel = poolSettingsName;
        }
    }
}
