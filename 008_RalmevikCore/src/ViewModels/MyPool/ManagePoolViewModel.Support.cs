using Acr.UserDialogs;
using Flurl.Http;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.MyPool;

// The manage-pool screen's parameters, rows, pool removal and water-test start.
public partial class ManagePoolViewModel
{
    readonly TaskCompletionSource<bool> _finishedSubject = new();
    AppLaunch _dropDownOptions;

    public ManagePoolViewModel(IAggregatedServices services) : base(services) { }

    /// <summary>What the screen was opened with (a pool, or none for the first pool).</summary>
    public SpinLiteWaterTestViewModelParameters Parameters { get; set; }

    SpinLiteWaterTestViewModelParameters ManageParams
    {
        set => Parameters = value;
    }

    /// <summary>The pool's latest water test (an empty one when it has none).</summary>
    public WaterTest WaterTest { get; set; }

    /// <summary>The screen's rows grouped in sections.</summary>
    public List<List<BaseCellViewModel>> Cells { get; set; }

    /// <summary>The account row: the signed-in customer's e-mail, or "Login".</summary>
    ManagePoolMenuCellViewModel _loggedIn => new(
        SessionProvider.IsUserLoggedIn ? SessionProvider.Session.Customer?.Email : "Login", () => null, null, "Login");

    /// <summary>Detail of the "My Pools" row: the current pool's name and type.</summary>
    string CreateDetailCell(AppLaunch dropDownOptions)
    {
        if (_poolProfile == null)
            return null;
        var type = dropDownOptions?.PoolTypes?.Contains(_poolProfile.PoolType) == false ? null : _poolProfile.PoolType.ToString();
        return type == null ? _poolProfile.PoolName : $"{_poolProfile.PoolName} ({type})";
    }

    Task DisplayProfessionalDialog()
    {
        return UserDialogs.AlertAsync("Pool professionals can test your water in store: find your nearest store in the Stores tab.", "For Professionals", Strings.OK);
    }

    /// <summary>Deletes the pool on the server; a 409 answer means the pool is in use by a device.</summary>
    async Task<PoolRemoveResult> RemovePoolProfileAsync(string poolProfileId)
    {
        try
        {
            await PoolProfileService.DeletePoolProfileAsync(poolProfileId);
            return new PoolRemoveResult { Success = true, Data = true, StatusCode = Status.OK };
        }
        catch (FlurlHttpException e)
        {
            return new PoolRemoveResult
            {
                StatusCode = e.StatusCode == 409 ? Status.Conflict : Status.Error,
                Messages = new List<string> { e.Message }
            };
        }
    }

    /// <summary>The Bluetooth machines this phone knows: none until one is paired.</summary>
    Task<List<BluetoothMachine>> GetBluetoothMachinesAsync() => Task.FromResult(new List<BluetoothMachine>());

    class PoolRemoveResult
    {
        public bool Success { get; set; }
        public bool Data { get; set; }
        public Status StatusCode { get; set; }
        public List<string> Messages { get; set; }
    }

    enum Status { OK, Conflict, Error }
}

public partial class ManagePoolViewModel
{
    /// <summary>Starts a water test the way the other pool screens do.</summary>
    internal Task StartWaterTestAsync() => ValidatePoolProfileAndStartWaterTest();
}
