using System.ComponentModel;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The image pager as the iOS header cell binds it: picking an image makes it the current one,
    /// and the arrows hide at the ends of the images.
    /// </summary>
    public partial class ProductDetailHeaderCellViewModel
    {
        private IMvxCommand<ImageCollectionViewCellViewModel> _imageSelectedCommand;

        public IMvxCommand<ImageCollectionViewCellViewModel> ImageSelectedCommand =>
            _imageSelectedCommand ??= new MvxCommand<ImageCollectionViewCellViewModel>(image => CurrentIndex = Options.IndexOf(image));

        public bool LeftArrowHidden => !IsPagingVisible || CurrentIndex <= 0;

        public bool RightArrowHidden => !IsPagingVisible || CurrentIndex >= Options.Count - 1;

        public string SeparatorColor => "#D8D8D8";

        public string BackgroundColor => "#FFFFFF";

        public override async Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            await base.RaisePropertyChanged(changedArgs);

            if (changedArgs.PropertyName == nameof(CurrentIndex) || changedArgs.PropertyName == nameof(IsPagingVisible))
            {
                await base.RaisePropertyChanged(new PropertyChangedEventArgs(nameof(LeftArrowHidden)));
                await base.RaisePropertyChanged(new PropertyChangedEventArgs(nameof(RightArrowHidden)));
            }
        }
    }
}
