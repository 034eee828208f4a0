/*
 * Holds a title, an image name and a command for an image button row. The command comes from the
 * creator and can be replaced later, because its setter is public.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ImageButtonCellViewModel : BaseCellViewModel
    {
        private string _title;
        private string _imageName;
        
        public IMvxAsyncCommand ActionCommand { get; set; }
        
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        
        public string ImageName
        {
            get { return _imageName; }
            set { SetProperty(ref _imageName, value); }
        }
        
        public ImageButtonCellViewModel(string title, string imageName, IMvxAsyncCommand actionCommand)
        {
            Title = title;
            ImageName = imageName;
            ActionCommand = actionCommand;
        }
    }
}
