/*
 * An account-section list view model for managing subscriptions. It turns on selection handling,
 * only forwards ViewAppearing to the base class, and ignores the parameter it is prepared with.
 */
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Flurl.Http;
using Ralmevik.DTO.Salesforce;
using Acr.UserDialogs;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionManagementViewModel : BaseListViewModel<SubscriptionDetailParameter>
    {
        private EmptyStateCellViewModel NoDataCellViewModel;

        bool IsDeviceChargebackOn = false;

        public override bool HandleSelection => true;

        public SubscriptionManagementViewModel(IAggregatedServices services) : base(services)
        {
        }

        public override async void ViewAppearing()
        {
            // Nothing is loaded or awaited here beyond the base call.
            base.ViewAppearing();
        }

        public override void Prepare(SubscriptionDetailParameter parameter)
        {
            // Intentionally empty.
        }
    }
}
