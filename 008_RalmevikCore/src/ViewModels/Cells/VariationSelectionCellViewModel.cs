/*
 * Builds a selection cell holding one option cell per variation value. Only a value whose Value
 * equals selectedValue is marked selected. The cell also carries the command the view runs with
 * the tapped option.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class VariationSelectionCellViewModel : BaseCollectionCellViewModel<VariationOptionCellViewModel>
    {
        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public IMvxAsyncCommand<VariationOptionCellViewModel> ItemSelectedCommand { get; set; }

        public VariationSelectionCellViewModel(List<VariationAttributeValue> values, string selectedValue, IMvxAsyncCommand<VariationOptionCellViewModel> itemSelected)
        {
            ItemSelectedCommand = itemSelected;
            // Matching uses Value, not Name. If nothing equals selectedValue (for example when it
            // is null), no option is selected, and equal duplicates would all be selected.
            Options = new System.Collections.ObjectModel.ObservableCollection<VariationOptionCellViewModel>(values.Select(x => new VariationOptionCellViewModel(x, x.Value == selectedValue)).ToList());
            // The title is the size string whatever kind of attribute the values describe.
            Title = Strings.Size;
        }
    }
}
