/*
 * A product-collection cell that passes the navigation service to its base unchanged. Its
 * horizontal-scroll flag is getter-only and not set in the constructor, so it reads false.
 */
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using DTO.Salesforce;

    public class RecentProductCollectionCellViewModel : ProductCollectionCellViewModel
    {
        public RecentProductCollectionCellViewModel(MvvmCross.Navigation.IMvxNavigationService navigationService)
            : base(navigationService)
        {
        }

        public bool IsHorizontalScroll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
    }
}
