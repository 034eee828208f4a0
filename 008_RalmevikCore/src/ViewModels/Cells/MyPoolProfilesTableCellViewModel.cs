/*
 * Turns a list of pool profiles into MyPoolProfileViewCellViewModel cells for a horizontally
 * scrolling list, assigning background images in a repeating cycle of four. The water-test and
 * manage-pool callbacks go straight into each child cell. Selecting a cell and pressing add-pool
 * run through this class's own lazily created commands, which unwrap the profile or pass an empty
 * string to the owner's callbacks.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class MyPoolProfilesTableCellViewModel : BaseCellViewModel
{
    private MyPoolProfileViewCellViewModel selectedPoolProfile;
    IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
    IMvxAsyncCommand _addNewPoolCommand;
    ObservableCollection<BaseCellViewModel> _listItems { get; set; }
    /// <summary>
    /// Four entries indexed by i % 4, so the sixth pool (i = 5) gets entry 1, PoolBlue, and the
    /// pattern repeats for longer lists.
    /// </summary>
    string[] backgroundImageNames = new[]
        {AppImages.AmplayerSmall, AppImages.PoolBlue, AppImages.AmplayerSmall, AppImages.PoolBlue};

    public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand =>
        _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(OnItemSelected));

    public IMvxAsyncCommand AddNewPoolCommand =>
        _addNewPoolCommand ?? (_addNewPoolCommand = new MvxAsyncCommand(OnAddNewPoolSelected));

    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set { _listItems = value; RaisePropertyChanged(() => ListItems); }
    }

    private Func<PoolProfile, Task> _onProfileSelected;
    private Func<PoolProfile, Task> _onManagePoolClick;
    private Func<string, Task> _onAddNewPoolClick;
    public bool IsHorizontalScroll => true;

    /// <summary>Whether there is a pool to show.</summary>
    public bool HasPools => _listItems?.Count > 0;

    /// <summary>Pool care videos shown below the pools (none unless added).</summary>
    public List<string> Videos { get; } = new List<string>();

    public MyPoolProfilesTableCellViewModel(List<PoolProfile> listItems, Func<PoolProfile, Task> onProfileSelected, Func<PoolProfile, Task> onTestWaterClick, Func<string, Task> onAddPoolClick, Func<PoolProfile, Task> onManagePoolClick)
    {
        _onProfileSelected = onProfileSelected;
        _onManagePoolClick = onManagePoolClick;
        _onAddNewPoolClick = onAddPoolClick;

        ObservableCollection<BaseCellViewModel> items = new ObservableCollection<BaseCellViewModel>();
        // A null list throws on Count; an empty one leaves ListItems empty and HasPools false.
        for (int i = 0; i < listItems.Count; i++)
        {
            items.Add(new MyPoolProfileViewCellViewModel(listItems[i], onTestWaterClick, onManagePoolClick)
            {
                BackgroundImageName = backgroundImageNames[i % 4]
            });
        }
        ListItems = items;
    }

    /// <summary>
    /// Cells of any other type are ignored; for a profile cell the stored callback gets its
    /// PoolProfile.
    /// </summary>
    private Task OnItemSelected(BaseCellViewModel cell) =>
        cell is MyPoolProfileViewCellViewModel profileCell ? _onProfileSelected(profileCell.PoolProfile) : Task.CompletedTask;

    private async Task OnAddNewPoolSelected()
    {
        // The owner's add-pool callback always receives an empty string from this command.
        await _onAddNewPoolClick(string.Empty);
    }
}
