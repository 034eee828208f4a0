/*
 * List row that shows a search suggestion's Name as its text and keeps the suggestion for whatever
 * handles the tap.
 */
using Ralmevik.Core.Models;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SuggestionCellViewModel : PlainTextCellViewModel
    {
        public SearchSuggestion Suggestion { get; set; }
        
        public SuggestionCellViewModel(SearchSuggestion suggestion) : base(suggestion.Name)
        {
            Suggestion = suggestion;
        }
    }
}
