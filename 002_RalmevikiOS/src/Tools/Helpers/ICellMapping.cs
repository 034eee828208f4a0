using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>
    /// Which cell shows a cell view model: the key and the nib of the row, and the cell view model
    /// type; the cell class is the one the nib is named after.
    /// </summary>
    public interface ICellMapping
    {
        string Key { get; }

        UINib Nib { get; }

        Type CellViewModelType { get; }

        Type ModelType => CellViewModelType;

        Type ViewModelType => CellViewModelType;

        string ViewIdentifier => Key;

        string IBNibName => Nib?.Name;

        Type CellType => NibLoader.FindClass(Nib?.Name) ?? typeof(UITableViewCell);
    }

    /// <summary>A list screen: the cell mappings its table source picks cells by.</summary>
    public interface IListViewDelegate
    {
        System.Collections.Generic.IEnumerable<ICellMapping> ViewModelMappings { get; }
    }
}
