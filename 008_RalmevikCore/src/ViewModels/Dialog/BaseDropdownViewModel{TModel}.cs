/*
 * Dropdown picker over a list of values, prepared with a tuple of the options and the value
 * selected at the start. Initialize builds one option cell per value, marks the one equal to the
 * start value, and sets the dialog height from _estimatedHeight. Choosing an option by command or
 * by cell records it and closes with it. Cancelling closes with the held result.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public abstract class BaseDropdownViewModel<TModel> : BaseDropdownViewModel<Tuple<List<TModel>, TModel>, TModel>
    {
        protected TModel _selectedValue;

        /// <summary>
        /// The options offered.
        /// </summary>
        protected List<TModel> _list;

        /// <summary>
        /// What the picker closes with: the value chosen, else the one that started selected.
        /// </summary>
        protected TModel _result;

        private IMvxAsyncCommand<TModel> _itemSelectedCommand;

        /// <summary>
        /// Chooses an option by its value and closes the picker with it.
        /// </summary>
        public new IMvxAsyncCommand<TModel> ItemSelectedCommand
        {
            get => _itemSelectedCommand ??= new MvxAsyncCommand<TModel>(ItemSelected);
            protected set => _itemSelectedCommand = value;
        }

        /// <summary>
        /// Must run before Initialize, which reads both fields; a null tuple throws here.
        /// </summary>
        public override void Prepare(Tuple<List<TModel>, TModel> parameter)
        {
            _list = parameter.Item1;
            _result = parameter.Item2;
        }

        public override Task Initialize()
        {
            _selectedValue = _result;
            // A null list yields no cells. Equals is the static object.Equals, so a null option
            // matches a null start value. Titles come from ToString, so a null option gets a null
            // title.
            ListItems = new ObservableCollection<BaseCellViewModel>((_list ?? new List<TModel>())
                .Select(value => new BaseDropdownOptionCellViewModel<TModel>(value, Equals(value, _result)) { Title = value?.ToString() }));
            DialogHeight = _estimatedHeight;
            return base.Initialize();
        }

        protected Task ItemSelected(TModel item)
        {
            _result = item;
            return CloseAsync(this, item);
        }

        protected override Task DoCancel() => CloseAsync(this, _result);

        protected override Task DoSelectItemAsync(BaseCellViewModel item)
        {
            // Cells that are not option cells of this TModel are ignored.
            return item is BaseDropdownOptionCellViewModel<TModel> option ? ItemSelected(option.Value) : Task.CompletedTask;
        }
    }
}
