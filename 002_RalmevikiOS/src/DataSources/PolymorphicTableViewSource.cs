using System.Runtime.CompilerServices;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;
using MvvmCross.Base;

namespace Ralmevik.iOS.DataSources
{
	public class PolymorphicTableViewSource : MvxTableViewSource
	{
		private IMvxInteraction<ReloadRowsArgs> _reloadRequest;
		private readonly Ralmevik.iOS.Tools.Helpers.IListViewDelegate _listView;
		private readonly System.Collections.Generic.HashSet<string> _registeredNibs = new System.Collections.Generic.HashSet<string>();

		public PolymorphicTableViewSource(UITableView tableView, Ralmevik.iOS.Tools.Helpers.IListViewDelegate listView) : base(tableView)
		{
			_listView = listView;
		}

		/// <summary>
		/// Rows whose view model type the screen took the touch effect from do not highlight.
		/// </summary>
		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var cell = base.GetCell(tableView, indexPath);
			if (!Ralmevik.iOS.Tools.Extensions.TableViewTouchEffectsExtensions.HasItemTouchEffects(tableView, GetItemAt(indexPath)))
				cell.SelectionStyle = UITableViewCellSelectionStyle.None;
			return cell;
		}

		/// <summary>
		/// A load-more row coming into view asks a paginated list for its next page (as the
		/// Android PagedAdapter does when it binds that row).
		/// </summary>
		public override void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
		{
			base.WillDisplay(tableView, cell, indexPath);
			if (GetItemAt(indexPath) is Ralmevik.Core.ViewModels.Cells.LoadMoreCellViewModel)
				(ItemsSource as IPaginatedObservableCollection)?.LoadMoreAsync();
		}

		/// <summary>
		/// The cell of the first mapping whose cell view model type the item is, made from the
		/// mapping's nib and reused under the cell type's full name.
		/// </summary>
		protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
		{
			// A mapping of the item's own type goes before one of a type it derives from.
			Ralmevik.iOS.Tools.Helpers.ICellMapping mapping = System.Linq.Enumerable.FirstOrDefault(_listView?.ViewModelMappings ?? System.Linq.Enumerable.Empty<Ralmevik.iOS.Tools.Helpers.ICellMapping>(), m => m.ModelType == item?.GetType());
			foreach (var candidate in _listView?.ViewModelMappings ?? System.Linq.Enumerable.Empty<Ralmevik.iOS.Tools.Helpers.ICellMapping>())
			{
				if (mapping == null && item != null && candidate.ModelType.IsInstanceOfType(item))
				{
					mapping = candidate;
					break;
				}
			}
			if (mapping != null)
			{
				var identifier = mapping.CellType.ToString();
				// Registered on every use: the class that BaseListViewController.ViewDidLoad
				// registers under the same identifier after the first rows would otherwise make
				// the later cells without the nib's outlets.
				if (mapping.Nib != null)
					tableView.RegisterNibForCellReuse(mapping.Nib, identifier);
				var cell = tableView.DequeueReusableCell(identifier, indexPath);
				// A mapping written by names hands the row its cell update.
				(mapping as Ralmevik.iOS.Tools.Helpers.NamedCellViewModelMapping)?.Update?.Invoke(cell, item);
				return cell;
			}

			// A cell view model no mapping names is shown by the table cell named after it
			// (XCellViewModel by XTableViewCell), made from the nib of that name.
			var cellName = item == null ? null : item.GetType().Name.Replace("CellViewModel", "TableViewCell");
			if (cellName != null && NibLoader.FindClass(cellName) != null)
			{
				if (_registeredNibs.Add(cellName))
					tableView.RegisterNibForCellReuse(UINib.FromName(cellName, NSBundle.MainBundle), cellName);
				return tableView.DequeueReusableCell(cellName, indexPath);
			}

			return new UITableViewCell(UITableViewCellStyle.Default, nameof(UITableViewCell));
		}

		/// <summary>
		/// Swaps the handler when the interaction changes, so an old interaction can no longer
		/// trigger reloads.
		/// </summary>
		public IMvxInteraction<ReloadRowsArgs> ReloadRequest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_reloadRequest != null)
					_reloadRequest.Requested -= ReloadCells;
				_reloadRequest = value;
				if (_reloadRequest != null)
					_reloadRequest.Requested += ReloadCells;
			}

		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadCells(object sender, MvxValueEventArgs<ReloadRowsArgs> e)
        {
            // Reloads the whole table, whatever rows the arguments name.
            this.TableView.ReloadData();
		}
	}
}
