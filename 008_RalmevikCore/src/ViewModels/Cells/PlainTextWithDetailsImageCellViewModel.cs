/*
 * Plain text row that also carries an image name and always handles selection by running the
 * delegate given at construction. The delegate cannot be replaced, because OnCellSelected has no
 * setter.
 */
using System;
using System.Threading.Tasks;

using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PlainTextWithDetailsImageCellViewModel : PlainTextCellViewModel, IHandleSelection
    {
        private string _detailsImage;

        public string DetailsImage
        {
            get { return _detailsImage; }
            set { SetProperty(ref _detailsImage, value); }
        }

        public bool HandleSelection => true;

        public Func<Task> OnCellSelected { get; }

        public PlainTextWithDetailsImageCellViewModel(string title, string image, Func<Task> cellSelected) : base(title)
        {
            OnCellSelected = cellSelected;
            DetailsImage = image;
        }
    }
}
