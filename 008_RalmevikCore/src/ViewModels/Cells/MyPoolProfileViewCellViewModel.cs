/*
 * Represents one pool profile card with a water-test action and a manage-pool action; each command
 * is created on first read and hands the stored PoolProfile to the matching constructor callback.
 * Background image, size and pool name notify bound views when set, and SizeInGallons stores a
 * reformatted version of the value it is given.
 */
using Ralmevik.DTO;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class MyPoolProfileViewCellViewModel : BaseCellViewModel
{
    public readonly PoolProfile PoolProfile;
    IMvxAsyncCommand _waterTestCommand;
    IMvxAsyncCommand _managePoolCommand;
    string _backgroundImageName;
    string _sizeInGallons;
    string _poolName;

    private Func<PoolProfile, Task> _onTestWaterClick;
    private Func<PoolProfile, Task> _onTestWManagePoolClick;
    public IMvxAsyncCommand WaterTestCommand
    {
        get => _waterTestCommand ?? (_waterTestCommand = new MvxAsyncCommand(OnTestWaterClick));
    }
    public IMvxAsyncCommand ManagePoolCommand
    {
        get => _managePoolCommand ?? (_managePoolCommand = new MvxAsyncCommand(OnManagePoolClick));
    }
    public string BackgroundImageName
    {
        get => _backgroundImageName;
        set
        {
            _backgroundImageName = value;
            RaisePropertyChanged(() => BackgroundImageName);
        }
    }

    public string SizeInGallons
    {
        get => _sizeInGallons;
        set
        {
            // Stores formatted text, not the input: a value that parses to 15000.4 becomes "15,000
            // gallons", since n0 rounds away decimals and adds the current culture's group
            // separators.
            _sizeInGallons = string.Format("{0:n0}", Utils.TryParseDouble(value)) + " gallons";
            RaisePropertyChanged(() => SizeInGallons);
        }
    }
    public string PoolName
    {
        get => _poolName;
        set
        {
            _poolName = value;
            RaisePropertyChanged(() => PoolName);
        }
    }
    public MyPoolProfileViewCellViewModel(PoolProfile profile, Func<PoolProfile, Task> onTestWaterClick, Func<PoolProfile, Task> onManagePoolClick)
    {
        PoolProfile = profile;
        _onTestWaterClick = onTestWaterClick;
        _onTestWManagePoolClick = onManagePoolClick;
    }

    /// <summary>
    /// A null callback yields Task.CompletedTask, so either command can run without a handler.
    /// </summary>
    private Task OnTestWaterClick() => _onTestWaterClick?.Invoke(PoolProfile) ?? Task.CompletedTask;

    private Task OnManagePoolClick() => _onTestWManagePoolClick?.Invoke(PoolProfile) ?? Task.CompletedTask;
}
