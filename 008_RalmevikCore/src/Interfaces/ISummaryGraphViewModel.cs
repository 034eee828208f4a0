namespace Ralmevik.Core.Interfaces
{
    using MvvmCross.ViewModels;
    using Ralmevik.Core.Models.ModelState;
    using Ralmevik.Core.ViewModels.WaterTesting;

    /// <summary>
    /// Summary graph view model.
    /// </summary>
    public interface ISummaryGraphViewModel
    {
        /// <summary>
        /// Gets the graph view model.
        /// </summary>
        /// <value>The graph view model.</value>
        WaterTestSummaryGraphViewModel GraphViewModel { get; }
    }
}
