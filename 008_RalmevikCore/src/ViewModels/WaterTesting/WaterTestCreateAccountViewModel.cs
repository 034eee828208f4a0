/*
 * Account-creation screen used within the water test flow. It behaves like the base create-account
 * screen, except that once an account has been created it first stores the shared water test state
 * through WaterTestStateStore. Only after that does it run the base completion step and return the
 * base result.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Stores;
using Ralmevik.Core.ViewModels.Account;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestCreateAccountViewModel : CreateAccountViewModel
    {
        readonly IModelState<WaterTestState> _waterTestState;
        readonly WaterTestStateStore _waterTestStateStore;

        public WaterTestCreateAccountViewModel(IAggregatedServices services,
                                               IModelState<WaterTestState> waterTestState,
                                               WaterTestStateStore waterTestStateStore,
                                               IRootStore rootStore) : base(services, rootStore)
        {
            _waterTestState = waterTestState;
            _waterTestStateStore = waterTestStateStore;
        }

        protected override async Task<bool> OnAccountCreatedAsync()
        {
            // When the account is created successfully, save this state
            await _waterTestStateStore.UpsertAsync(_waterTestState.State);

            // The base step runs only after the upsert has finished. If the upsert throws, the
            // base step is skipped.
            return await base.OnAccountCreatedAsync();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }
    }
}
