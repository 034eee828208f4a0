/*
 * Plain-text cell model with a thumbnail image, a details image and a line-separator flag,
 * exposing selection members through IHandleSelection and a command for cell taps.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PlainTextWithThumbnailImageCellViewModel : PlainTextCellViewModel, IHandleSelection
    {
        private string _thumbnailImage;
        private string _detailsImage;
        private bool _lineSeperatorHidden;

        public string ThumbnailImage { private get; set; }
        public string DetailsImage { private get; set; }
        public bool LineSeperatorHidden { private get; set; }

        private readonly Func<Task> _onCellSelected;

        private IMvxAsyncCommand _cellSelectedCommand;

        public bool HandleSelection { get; }

        public Func<Task> OnCellSelected { get; }

        /// <summary>
        /// Virtual, so a subclass can supply its own command. With no initializer it reads null
        /// here.
        /// </summary>
        public virtual IMvxAsyncCommand CellSelectedCommand { get; }

        /// <summary>
        /// title is optional and goes straight to PlainTextCellViewModel.
        /// </summary>
        public PlainTextWithThumbnailImageCellViewModel(string title = null) : base(title)
        {
        }
    }
}
