using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.DataSources;

namespace Ralmevik.iOS.View.Base
{
    /// <summary>
    /// Makes a table's source for a list view model: its rows are the view model's ListItems, each
    /// shown by the cell its mapping names, and a tapped row goes to its ItemSelectedCommand.
    /// </summary>
    public class TableViewCellFactory : IListViewDelegate
    {
        private readonly UITableView _tableView;

        public IEnumerable<ICellMapping> ViewModelMappings { get; }

        public TableViewCellFactory(UITableView tableView, IEnumerable<ICellMapping> viewModelMappings)
        {
            _tableView = tableView;
            ViewModelMappings = viewModelMappings;
        }

        public PolymorphicTableViewSource CreateTableViewSourceFor(BaseListViewModel viewModel)
        {
            var source = new PolymorphicTableViewSource(_tableView, this) { ItemsSource = viewModel.ListItems };
            // A list view model may declare its own ItemSelectedCommand over the base one.
            var command = viewModel.GetType().GetProperty(nameof(BaseListViewModel.ItemSelectedCommand), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                ?? typeof(BaseListViewModel).GetProperty(nameof(BaseListViewModel.ItemSelectedCommand));
            source.SelectionChangedCommand = command.GetValue(viewModel) as ICommand;
            viewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(BaseListViewModel.ListItems))
                    source.ItemsSource = viewModel.ListItems;
            };
            return source;
        }
    }
}
