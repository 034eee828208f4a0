using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>
    /// A cell mapping named by its cell class: the key and nib are the cell class's name.
    /// </summary>
    public class CellMapping<TViewModel, TCell> : ICellMapping
    {
        public CellMapping()
        {
            Key = typeof(TCell).Name;
            Nib = UINib.FromName(typeof(TCell).Name, Foundation.NSBundle.MainBundle);
        }

        public string Key { get; }
        public UINib Nib { get; }
        public Type CellViewModelType => typeof(TViewModel);
        public Type CellType => typeof(TCell);
    }

    /// <summary>A cell view model shown by a table cell.</summary>
    public class ViewModelToCellMapping<TViewModel, TCell> : CellMapping<TViewModel, TCell>
    {
    }

    /// <summary>A collection cell and the cell model it shows (named cell first).</summary>
    public class CollectionCellMapping<TCell, TViewModel> : CellMapping<TViewModel, TCell>
    {
    }

    public static class ViewModelMapping
    {
        public static ICellMapping Create<TViewModel, TCell>() => new CellMapping<TViewModel, TCell>();
    }
}
