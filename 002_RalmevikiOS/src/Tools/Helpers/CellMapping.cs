/*
 * Pairs a reuse key and a nib with a cell view model type T and exposes all three through
 * ICellMapping, so a list can pick the layout for each row's view model.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Shiny;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    public class CellMapping<T> : ICellMapping
        where T : BaseCellViewModel
    {
        string _key;
        UINib _nib;

        public CellMapping(string key, UINib nib)
        {
            _key = key;
            _nib = nib;
            Key = key;
            Nib = nib;
        }

        public string Key { get; private set; }
        public UINib Nib { get; private set; }
        public Type CellViewModelType => typeof(T);
    }
}
