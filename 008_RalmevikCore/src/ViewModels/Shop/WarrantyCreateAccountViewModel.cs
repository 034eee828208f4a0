/*
 * Reuses the account creation flow and reports to a waiting caller whether a profile was created.
 * OnAccountCreatedAsync records success and runs the base post-creation step only when locally
 * stored water test states exist. ViewDestroy then completes the caller's source with that flag if
 * the view is finishing and no result has been set yet.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class WarrantyCreateAccountViewModel : CreateAccountViewModel, IMvxViewModelResult<string>
    {
        /// <summary>
        /// Assigned by the awaiting caller; TrySetResult leaves an already completed task
        /// unchanged.
        /// </summary>
        TaskCompletionSource<object> _closeCompletionSource;
        bool _hasCreatedProfile;

        public WarrantyCreateAccountViewModel(IAggregatedServices services, IRootStore rootStore) : base(services, rootStore) { }

        public TaskCompletionSource<object> CloseCompletionSource { get => _closeCompletionSource; set => _closeCompletionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && _closeCompletionSource?.Task.IsCompleted == false)
                _closeCompletionSource.TrySetResult(_hasCreatedProfile);

            base.ViewDestroy(viewFinishing);
        }

        protected override async Task<bool> OnAccountCreatedAsync()
        {
            _hasCreatedProfile = true;
            var localProfilesUploaded = false;
            var localWaterTestStatus = await RootStore.WaterTestStateStore.GetAllAsync();
            // With no stored water test states, the base step is skipped and the method still
            // returns true.
            if (localWaterTestStatus?.Count > 0)
            {
                localProfilesUploaded = await  base.OnAccountCreatedAsync();
            }
          
            return _hasCreatedProfile;
        }
    }
}
