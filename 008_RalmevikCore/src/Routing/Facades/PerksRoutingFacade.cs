/*
 * Routes a perks deep link to the perks tab unconditionally. The url, the parameters and the login
 * state are all ignored, and the request is returned as an already-completed task.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.Routing.Facades
{
    public class PerksRoutingFacade : IMvxNavigationFacade
    {
        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            var request = new MvxViewModelRequest(typeof(PerksTabViewModel));

            return Task.FromResult(request);
        }
    }
}
