using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The text that describes an offer.
    /// </summary>
    public class OfferDescriptionLabelViewModel : MarginCellViewModel
    {
        public string Text { get; set; }
    }
}
