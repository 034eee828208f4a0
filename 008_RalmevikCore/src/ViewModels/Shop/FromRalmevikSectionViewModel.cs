/*
 * Section cell view model with a title, text settings and a collection of child cell view models;
 * the title's colour, weight, alignment and size are fixed values. The constructor keeps the
 * aggregated services and then calls PopulateDataSource, and ListItems stays null until a caller
 * assigns it.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Models.Analytics;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Models.ModelState;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class FromRalmevikSectionViewModel : BaseCellViewModel
    {
        private string _title;
        private bool _isTextVisible;
        private ObservableCollection<BaseCellViewModel> _listItems;
        private TextStyleEnum _textStyleEnum;
        /// <summary>
        /// Stored separately from ListItems, so assigning either one does not update the other.
        /// </summary>
        private int _listItemsCount;
        private readonly IAggregatedServices _aggregatedServices;

        public string Title { get => _title; set => _title = value; }
        public bool IsTextVisible { get => _isTextVisible; set => _isTextVisible = value; }
        public ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; set => _listItems = value; }
        public Color TitleColor => Color.White;
        public TextStyleEnum TitleTextStyleEnum => TextStyleEnum.Bold;
        public TextAlignment TextAlignment => TextAlignment.Center;
        public TextStyleEnum TextStyleEnum { get => _textStyleEnum; set => _textStyleEnum = value; }
        public int TextSize => 18;
        public int ListItemsCount { get => _listItemsCount; set => _listItemsCount = value; }

        public FromRalmevikSectionViewModel(IAggregatedServices aggregatedServices)
        {
            _aggregatedServices = aggregatedServices;
            // Runs after _aggregatedServices is assigned, so anything it reads from the services
            // is available.
            PopulateDataSource();
        }

        private void PopulateDataSource()
        {

        }

    }
}
