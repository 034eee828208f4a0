/*
 * A table view that builds its own MvvmCross table source from a list of cell mappings. Initialize
 * picks one of two sources. The first is a simple source that uses the first mapping's cell for
 * every row. The second is MappedTableViewSource, which chooses the cell by each item's exact
 * runtime type. Both rely on the nib registrations and the _cellViewModelMap dictionary that the
 * same call fills. Initialize must run before rows can be shown, since the constructors only
 * create the empty dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using Ralmevik .iOS .Tools .Extensions;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Binding;
using UIKit;
using MvvmCross.Platforms.Ios.Views;
using System;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace Ralmevik.iOS.Reusable;

[Register(nameof(ListViewBase))]
public class ListViewBase : UITableView
{
    #region Data Members   

    private readonly Dictionary<Type, ICellMapping> _cellViewModelMap;

    #endregion

    #region Properties

    public MvxUIRefreshControl MvxRefreshControl { get; private set; }

    public MvxTableViewSource MvxSource { get; private set; }

    #endregion

    #region  Constructors
    public ListViewBase()
    {
        _cellViewModelMap = new Dictionary<Type, ICellMapping>();
    }

    public ListViewBase(IntPtr handle)
        : base(handle)
    {
        _cellViewModelMap = new Dictionary<Type, ICellMapping>();
    }
    #endregion

    #region Initialize
    public void Initialize(IEnumerable<ICellMapping> viewModelMappings, bool isLazyLoad)
    {
        // A null list throws; an empty one returns below before any source is set, leaving Source
        // and MvxSource unset.
        if (viewModelMappings == null)
            throw new ArgumentException("You must pass in a list of viewModel mapping.");

        var viewModelMappingList = viewModelMappings as List<ICellMapping> ?? viewModelMappings.ToList();

        if (viewModelMappingList.Any() != true) return;

        // On lazy load, the first mapping's identifier serves as both nib name and cell
        // identifier, so every row uses that one cell. Otherwise the mapped source shares the
        // dictionary, which the loop below fills after the source is created.
        if (isLazyLoad)
            MvxSource = new MvxSimpleTableViewSource(
                this,
                viewModelMappingList[0].ViewIdentifier,
                viewModelMappingList[0].ViewIdentifier,
                NSBundle.MainBundle);
        else
            MvxSource = new MappedTableViewSource(this, _cellViewModelMap);

        Source = MvxSource;

        foreach (var binding in viewModelMappingList)
        {
            _cellViewModelMap.SafeAddKeyValuePair(binding.ViewModelType, binding);

            // Registering the nib under its identifier lets DequeueReusableCell with an index path
            // create the cell.
            RegisterNibForCellReuse(UINib.FromName(binding.ViewIdentifier, NSBundle.MainBundle), binding.ViewIdentifier);
        }

        ReloadData();
    }

    #endregion

    /// <summary>
    /// Dequeues the cell registered for each item's view model type.
    /// </summary>
    private class MappedTableViewSource : MvxTableViewSource
    {
        private readonly Dictionary<Type, ICellMapping> _map;

        public MappedTableViewSource(UITableView tableView, Dictionary<Type, ICellMapping> map)
            : base(tableView)
        {
            _map = map;
        }

        protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item)
        {
            // Matches the exact type only, so a subclass of a mapped view model is not found. A
            // null or unmapped item gets a plain default cell with no reuse identifier, made new
            // each time.
            return item != null && _map.TryGetValue(item.GetType(), out var mapping)
                ? tableView.DequeueReusableCell(mapping.ViewIdentifier, indexPath)
                : new UITableViewCell(UITableViewCellStyle.Default, (string)null);
        }
    }

    #region Disposal

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
