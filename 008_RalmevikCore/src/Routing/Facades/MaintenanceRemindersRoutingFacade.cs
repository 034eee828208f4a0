/*
 * Routes a maintenance reminders deep link to the reminders screen, passing the link's parameters
 * on as a bundle. This happens only for a logged-in user when a navigation service is registered;
 * otherwise the home tab is shown.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.MyPool;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.Routing.Facades
{
    public class MaintenanceRemindersRoutingFacade : IMvxNavigationFacade
    {
        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            var request = new MvxViewModelRequest(typeof(HomeTabViewModel));

            if (Mvx.IoCProvider.TryResolve<ISessionProvider>(out var sessionProvider) &&
                sessionProvider.IsUserLoggedIn &&
                Mvx.IoCProvider.TryResolve<IMvxNavigationService>(out var mvxNavigationService))
            {
                // Every key and value of currentParameters is handed on to the reminders view
                // model as a bundle, unchanged.
                request = new MvxViewModelRequest(typeof(MaintenanceRemindersViewModel), new MvxBundle(currentParameters), null);
            }

            // No awaiting is needed, so the request is wrapped in a completed task.
            return Task.FromResult(request);
        }
    }
}
