/*
 * Routes a member deals deep link to the perks tab. For a logged-in user, with both a view model
 * loader and a navigation service registered, the perks view model is loaded with an empty
 * MemberDealsDeepLinkParameter and returned as an instance request. In every other case the home
 * tab is returned.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Home;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.Routing.Facades
{
    public class MemeberDealsRoutingFacade : IMvxNavigationFacade
    {
        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            var request = new MvxViewModelRequest(typeof(HomeTabViewModel));

            if (Mvx.IoCProvider.TryResolve<ISessionProvider>(out var sessionProvider) &&
                sessionProvider.IsUserLoggedIn &&
                Mvx.IoCProvider.TryResolve<IMvxViewModelLoader>(out var viewModelLoader) &&
                Mvx.IoCProvider.TryResolve<IMvxNavigationService>(out var mvxNavigationService))
            {
                // Carries no data. Its type alone tells the perks tab that it was opened from a
                // member deals link.
                var parameter = new MemberDealsDeepLinkParameter();
                var view = viewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(typeof(PerksTabViewModel)), parameter, null);
                // An instance request makes navigation show this preloaded view model, with the
                // parameter it received, rather than building a new one.
                request = new MvxViewModelInstanceRequest(view);
            }

            return Task.FromResult(request);
        }
    }
}
