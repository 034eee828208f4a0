/*
 * Collection cell whose items are PoolProfileImageOptionCellViewModel options. It adds a checkmark
 * flag, paging visibility, a background image, title text and collection header text.
 */
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfileImageCollectionCellViewModel : BaseCollectionCellViewModel<PoolProfileImageOptionCellViewModel>
    {
        private bool _useCheckMark;
        public bool UseCheckMark { private get; set; }
        private bool _isPagingVisible;
        public bool IsPagingVisible { private get; set; }

        /// <summary>
        /// The three text and image fields are protected, so subclasses can reach them directly.
        /// Their public properties can be set from outside but are readable only inside this class.
        /// </summary>
        protected string _backgroundImage;
        public string BackgroundImage { private get; set; }

        protected string _titleText;
        public string TitleText { private get; set; }

        protected string _collectionHeaderText;
        public string CollectionHeaderText { private get; set; }

        private Dictionary<string, string> ImageBackgroundHashMap;
        /// <summary>
        /// Takes the checkmark choice, the title text and the background image name.
        /// </summary>
        public PoolProfileImageCollectionCellViewModel(bool useCheckMark, string titleText, string backgroundImage)
        {
        }
    }
}
