/*
 * A list-style cell that holds a collection of child cells together with an empty flag, a corner
 * icon and a background image name. Subclasses implement DoSelectItemAsync to react when a child
 * cell is picked. The child collection is exposed through a virtual public ListItems. ListItems
 * reads and writes a protected _listItems, so a change through either one is announced under the
 * name ListItems.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using MvvmCross.Commands;

using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseListViewCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Backing field for IsEmpty. A subclass that writes it directly skips the SetProperty call
        /// that the IsEmpty setter makes.
        /// </summary>
        protected bool _isEmpty;

        /// <summary>
        /// Starts as an empty collection, so ListItems is not null unless someone assigns null to
        /// it.
        /// </summary>
        private ObservableCollection<BaseCellViewModel> listItems = new ObservableCollection<BaseCellViewModel>();
        protected IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        protected string _cornerIconImage;
        protected string _backgroundImage;

        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseListViewCellViewModel()
        {
        }

        #endregion

        #region Public methods

        #endregion

        #region Commands

		#endregion

        #region Methods

        /// <summary>
        /// Each subclass decides how picking one child cell is handled, and does that work in the
        /// returned Task.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract Task DoSelectItemAsync(BaseCellViewModel cell);

        #endregion

        #region Properties

        public bool IsEmpty { get => _isEmpty; [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref _isEmpty, value); } }
        /// <summary>
        /// The setter passes nameof(ListItems) to SetProperty, so a write through this protected
        /// property is reported under the public name that bindings use.
        /// </summary>
        protected ObservableCollection<BaseCellViewModel> _listItems { get => listItems; [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref listItems, value, nameof(ListItems)); } }
        /// <summary>
        /// Virtual, and it forwards to _listItems, so a subclass can override the public collection
        /// without touching the backing field.
        /// </summary>
        public virtual ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; [MethodImpl(MethodImplOptions.NoInlining)] set { _listItems = value; } }
        public virtual IMvxCommand<BaseCellViewModel> ItemSelectedCommand { [MethodImpl(MethodImplOptions.NoInlining)]  get; }
        public string CornerIconImage { get => _cornerIconImage; [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref _cornerIconImage, value); } }
        public string BackgroundImage { get => _backgroundImage; [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref _backgroundImage, value); } }

        #endregion
    }
}
