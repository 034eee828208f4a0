/*
 * Builds the specifications section: each input string is split into a title and a value, and each
 * pair becomes a striped SpecificationCellViewModel in ListItems.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SpecificationsCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        
        private ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }

        public SpecificationsCellViewModel(List<string> specs)
        {
            Title = Strings.Specifications;
            
            // Loop through each spec and zebra stripe the background color.
            var cells = new List<BaseCellViewModel>();
            
            for (int i = 0; i < specs.Count; i++)
            {
                // Each spec must be "title||value". Empty pieces are dropped, so a spec without
                // text on both sides of "||" leaves fewer than two parts, and indexing [1] then
                // throws.
                string[] splitSpec = specs[i].Split("||", System.StringSplitOptions.RemoveEmptyEntries);
                // Even indexes get the light gray background and odd ones get white, so three
                // specs give gray, white, gray.
                cells.Add(new SpecificationCellViewModel(splitSpec[0], splitSpec[1], i % 2 == 0 ? Colors.LightGrayBackgroundColor : Colors.White));
            }
            
            ListItems = new ObservableCollection<BaseCellViewModel>(cells);
        }
    }
}
