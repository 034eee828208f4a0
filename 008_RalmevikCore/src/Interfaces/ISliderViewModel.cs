namespace Ralmevik.Core.Interfaces
{
    using MvvmCross.ViewModels;
    using Ralmevik.Core.ViewModels.Cells;

    /// <summary>
    /// Slider view model.
    /// </summary>
    public interface ISliderViewModel
    {
        /// <summary>
        /// Gets or sets the slides.
        /// </summary>
        /// <value>The slides.</value>
        MvxObservableCollection<BaseHomeCardCellViewModel> Slides { get; set; }
    }
}
