using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.MyPool
{
    /// <summary>
    /// What the add-device screen needs beside its own code: its cells kept by section, shown
    /// flattened in ListItems.
    /// </summary>
    public partial class AddBleDeviceViewModel
    {
        public AddBleDeviceViewModel(IAggregatedServices services) : base(services) { }

        /// <summary>One section's cells.</summary>
        public class CellSection
        {
            public CellSection(List<BaseCellViewModel> cells) => Cells = cells;

            public List<BaseCellViewModel> Cells { get; }
        }

        List<List<BaseCellViewModel>> ViewModels { get; set; }

        List<CellSection> Sections => ViewModels?.Select(cells => new CellSection(cells)).ToList();

        /// <summary>Shows the sections' cells, in order, as the list.</summary>
        void ShowSections()
        {
            ListItems = new ObservableCollection<BaseCellViewModel>(ViewModels?.SelectMany(cells => cells) ?? Enumerable.Empty<BaseCellViewModel>());
        }
    }
}
