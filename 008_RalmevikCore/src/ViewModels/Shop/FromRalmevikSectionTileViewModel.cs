/*
 * Cell view model for one tile in a section, holding its key, image, heading and caption plus a
 * reference to the parent section. Selection is optional: HandleSelection is true only when
 * OnCellSelected is non-null, and CellSelectedCommand wraps that delegate.
 */
using Ralmevik.SAL;
using System;
using System.Drawing;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Humanizer;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Interfaces;
using MvvmCross.Base;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class FromRalmevikSectionTileViewModel : BaseCellViewModel, IHandleSelection
    {
        private FromRalmevikSectionViewModel _parent;
        private string _key;
        private string _image;
        private string _headingText;
        private string _captionText;
        /// <summary>
        /// Readonly and not assigned in the constructor, so it stays null and HandleSelection is
        /// false.
        /// </summary>
        private readonly Func<Task> _onCellSelected;
        private IMvxAsyncCommand _cellSelectedCommand;

        public FromRalmevikSectionViewModel Parent { get => _parent; set => _parent = value; }
        public string Key { get => _key; set => _key = value; }
        public string Image { get => _image; set => _image = value; }
        public string HeadingText { get => _headingText; set => _headingText = value; }
        public string CaptionText { get => _captionText; set => _captionText = value; }

        public bool HandleSelection => OnCellSelected != null;

        public Func<Task> OnCellSelected => _onCellSelected;

        /// <summary>
        /// Created on first read and cached; because it is virtual, a subclass can supply its own
        /// command instead.
        /// </summary>
        public virtual IMvxAsyncCommand CellSelectedCommand => _cellSelectedCommand ?? (_cellSelectedCommand = new MvxAsyncCommand(OnCellSelected));

        /// <summary>
        /// Only stores the values; the parent section is not told about the tile.
        /// </summary>
        public FromRalmevikSectionTileViewModel(
            FromRalmevikSectionViewModel parent, string key, string image, string headingText, string captionText) : base()
        {
            _parent = parent;
            _key = key;
            _image = image;
            _headingText = headingText;
            _captionText = captionText;
        }
    }
}
