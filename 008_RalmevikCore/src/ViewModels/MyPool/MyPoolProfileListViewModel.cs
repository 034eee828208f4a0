using Acr.UserDialogs;
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public partial class MyPoolProfileListViewModel : PoolProfileListViewModel
    {
        public override bool HandleSelection => true;

        public MyPoolProfileListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        /// <summary>
        /// async void is required to override ViewAppearing, so exceptions from InitViewAsync are
        /// not returned to the caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            // The base call runs first, so the refresh starts after the base appearing logic.
            base.ViewAppearing();

            // Ensure that Status is updated.
            await InitViewAsync();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }
    }
}
