using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Results;
using Ralmevik.Core.Routing.Views;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Extensions;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Flurl.Http;
using Ralmevik.Core.Models.Requests;
using Ralmevik.DTO.Salesforce;
using Acr.UserDialogs;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.SubscriptionFlow.Controllers;
using Ralmevik.Core.Managers;
using Ralmevik.Core.Tools.Utilities;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// Lists the shopper's subscriptions; each row is typed by the parameter passed on to the
    /// detail screen.
    /// </summary>
    public class SubscriptionManagementViewModel : BaseListViewModel<SubscriptionDetailParameter>
    {
        private EmptyStateCellViewModel NoDataCellViewModel;

        bool IsDeviceChargebackOn = false;

        public override bool HandleSelection => true;

        /// <summary>
        /// async void: exceptions from awaited work here would not reach the caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
        }

        /// <summary>
        /// Nothing is read from the parameter, so any value, including null, is accepted.
        /// </summary>
        public override void Prepare(SubscriptionDetailParameter parameter)
        {
            // Intentionally empty.
        }
    }
}
