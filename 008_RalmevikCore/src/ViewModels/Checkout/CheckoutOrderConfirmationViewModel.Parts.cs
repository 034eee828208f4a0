using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using MvvmCross;
using Newtonsoft.Json;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Models;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// The confirmation's cells, session and stored settings, over the tree's services.
    /// </summary>
    public partial class CheckoutOrderConfirmationViewModel
    {
        readonly CheckoutConfirmationSettings _appSettings = new CheckoutConfirmationSettings();

        /// <summary>
        /// The placed order the screen confirms.
        /// </summary>
        public Ralmevik.DTO.Salesforce.Order Order => _order;

        /// <summary>
        /// The list is built (and the pool registration run) once the screen starts.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await ReloadDataAsync();
        }

        readonly ConfirmationAddressCellViewModel _addressCell = new ConfirmationAddressCellViewModel();
        readonly ConfirmationPaymentCellViewModel _paymentCell = new ConfirmationPaymentCellViewModel();
        readonly ConfirmationAlertCellViewModel _topAlertCell = new ConfirmationAlertCellViewModel(Strings.OrderConfirmationTitle);
        readonly ConfirmationEstimatedRewardCellViewModel _estimatedRewardCell = new ConfirmationEstimatedRewardCellViewModel();
        readonly ConfirmationAlertCellViewModel _subscriptionAlertCell = new ConfirmationAlertCellViewModel(null);
        readonly ConfirmationAlertCellViewModel _importantAlertCell = new ConfirmationAlertCellViewModel(null);

        /// <summary>
        /// Water-test groups a product may belong to; the catalog names none, so no line has
        /// water-test keys.
        /// </summary>
        List<WaterTestGroup> TestGroups { get; } = new List<WaterTestGroup>();

        Dictionary<string, List<KeyValuePair<string, string>>> GroupKeys { get; } = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// The current session, or null when there is none.
        /// </summary>
        Task<Session> RequestSession() => Task.FromResult(SessionProvider.HasSession ? SessionProvider.Session : null);

        /// <summary>
        /// The catalog entries of the order's lines.
        /// </summary>
        async Task<List<ConfirmationProduct>> GetProducts()
        {
            var ids = _order?.ProductItems?.Select(i => i.ProductId).Where(i => i != null).ToList();
            if (ids == null || ids.Count == 0)
                return null;
            var products = await ShopService.GetProductsAsync(ids);
            return products?.Select(p => new ConfirmationProduct { ProductId = p.Id, Name = p.Name }).ToList();
        }

        class ConfirmationProduct
        {
            public string ProductId { get; set; }
            public string TestGroupId { get; set; }
            public string Name { get; set; }
        }

        class WaterTestGroup
        {
            public string Test_Group_Id { get; set; }
            public string Key { get; set; }
        }
    }

    /// <summary>
    /// Post-order settings: the water tests kept on the device until an order uploads them, and
    /// values stored under Preferences keys of their own names.
    /// </summary>
    public class CheckoutConfirmationSettings
    {
        static WaterTestStateStore Store => Mvx.IoCProvider.Resolve<WaterTestStateStore>();

        public Task<List<WaterTestState>> GetLocalWaterTestStates() => Store.GetAllAsync();

        public Task LocalWaterTestStatesClear() => Store.ClearCacheAsync();

        public string TestedBy
        {
            get => Preferences.Get(nameof(TestedBy), string.Empty);
            set => Preferences.Set(nameof(TestedBy), value);
        }

        public string UserId
        {
            get => Preferences.Get(nameof(UserId), string.Empty);
            set => Preferences.Set(nameof(UserId), value);
        }

        public Session E2ESession
        {
            get => JsonConvert.DeserializeObject<Session>(Preferences.Get(nameof(E2ESession), string.Empty));
            set => Preferences.Set(nameof(E2ESession), JsonConvert.SerializeObject(value));
        }

        public double RewardDollars
        {
            get => Preferences.Get(nameof(RewardDollars), 0d);
            set => Preferences.Set(nameof(RewardDollars), value);
        }

        public List<string> ProductCodes
        {
            get => Preferences.Get(nameof(ProductCodes), string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            set => Preferences.Set(nameof(ProductCodes), string.Join(",", value ?? new List<string>()));
        }
    }

    /// <summary>
    /// The post-order water-test upload and pool-profile calls.
    /// </summary>
    public static class CheckoutConfirmationServiceExtensions
    {
        /// <summary>
        /// Creates the state's pool profile if it is not on the server yet, then submits the
        /// state's readings for it; returns the profile.
        /// </summary>
        public static async Task<PoolProfile> UploadTestState(this IAggregatedServices services, WaterTestState state)
        {
            var profile = state.IsPendingCreationPoolProfile
                ? await services.PoolProfileService.CreatePoolProfileAsync(state.PoolProfile ?? new PoolProfile())
                : state.PoolProfile;
            await services.WaterTestService.SubmitWaterTestAsync(state.Ph, state.FreeAvailableChlorine, state.TotalAlkalinity, state.CyanuricAcid,
                state.TotalAvailableChlorine, state.CalciumHardness, state.Phosphates, state.TotalDissolvedSolids, state.Iron, state.Copper,
                profile.Id, state.Biguanides, state.BlackAlgae, state.CloudyHazyWater, state.DarkOilyWaterRing, state.DirtyFilter,
                state.FreshFill, state.GreenYellowBrownAlgae, state.Salt, state.ScaleFormation, state.SurfaceStains, state.WaterFoaming, state.Bromine);
            return profile;
        }

        /// <summary>
        /// Saves the tested profile back to the server once its test is done.
        /// </summary>
        public static Task<PoolProfile> FlagProfileCompleted(this IPoolProfilesService service, PoolProfile profile, int testedBy)
            => service.SavePoolProfileAsync(profile);

        /// <summary>
        /// Drops the cached pool-profile list, so the next read asks the server.
        /// </summary>
        public static Task ClearUserProfilesQueryCache(this IPoolProfilesService service)
        {
            Mvx.IoCProvider.Resolve<IMemoryCache>().Remove(CachingConfiguration.PoolProfileListCacheKey);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The order's payments as one line: card ending or payment method, comma separated.
        /// </summary>
        public static string ToPaymentMethodString(this List<OrderPaymentInstrument> instruments)
            => string.Join(", ", (instruments ?? new List<OrderPaymentInstrument>()).Select(i =>
                i.PaymentCard?.NumberLastDigits != null ? $"{i.PaymentCard.CardType} ****{i.PaymentCard.NumberLastDigits}" : i.PaymentMethodId.ToString()));

        /// <summary>
        /// The address on lines: street, suite, then city, state and postcode.
        /// </summary>
        public static string ToHumanReadableString(this OrderAddress address)
            => address == null ? string.Empty : string.Join("\n", new[] { address.Address1, address.Address2, $"{address.City}, {address.StateCode} {address.PostalCode}" }.Where(l => !string.IsNullOrWhiteSpace(l)));

        public static string ToRemoteString(this RemoteImageSize size) => size.ToString().ToLowerInvariant();
    }

    /// <summary>
    /// The size a remote product image is asked for in.
    /// </summary>
    public enum RemoteImageSize
    {
        List
    }

    /// <summary>
    /// Where a line's water-test results are shown.
    /// </summary>
    public enum TestResultType
    {
        Confirmation
    }
}
