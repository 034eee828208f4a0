/*
 * Presents a list of device cells with an optional link for adding another device. The owning
 * screen supplies the items, the add action and the selection handler through the constructor.
 * ItemSelectedCommand and AddNewDeviceCommand are created on first read and forward to those
 * delegates. ShowAddNewDeviceLink and its negation are announced together so views can bind either
 * one.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class MyPoolDevicesCellViewModel : BaseCellViewModel
    {
        private bool _showAddNewDeviceLink;
        private ObservableCollection<BaseCellViewModel> listItems;
        private IMvxAsyncCommand<BaseCellViewModel> itemSelectedCommand;
        private IMvxAsyncCommand addNewDeviceCommand;
        private Func<BaseCellViewModel, System.Threading.Tasks.Task> doSelectItem;
        private Func<System.Threading.Tasks.Task> AddNewDevice;
        /// <summary>
        /// Write-only: the constructor sets the handler, and OnItemSelected reads it through the
        /// backing field.
        /// </summary>
        private Func<BaseCellViewModel, System.Threading.Tasks.Task> DoSelectItem
        {
            set => doSelectItem = value;
        }

        public string MyDevicesText => "My Devices";

        public bool ShowAddNewDeviceLink
        {
            get => _showAddNewDeviceLink;
            set
            {
                _showAddNewDeviceLink = value;
                RaisePropertyChanged(() => ShowAddNewDeviceLink);
                // The inverse is computed from the same field, so it must be announced here or
                // views bound to it would keep the old value.
                RaisePropertyChanged(() => ShowAddNewDeviceLinkInverse);
            }
        }

        public bool ShowAddNewDeviceLinkInverse => !_showAddNewDeviceLink;

        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => listItems;
            set { listItems = value; RaisePropertyChanged(() => ListItems); }
        }

        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand =>
            itemSelectedCommand ?? (itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(OnItemSelected));

        /// <summary>
        /// Awaits the constructor's addNewDevice with no null check, so a null delegate throws when
        /// the command runs.
        /// </summary>
        public IMvxAsyncCommand AddNewDeviceCommand =>
            addNewDeviceCommand ??
            (addNewDeviceCommand = new MvxAsyncCommand(async () => { await AddNewDevice(); }));

        public MyPoolDevicesCellViewModel(List<BaseCellViewModel> items, Func<Task> addNewDevice,
            Func<BaseCellViewModel, Task> onDeviceSelected, System.Drawing.Color backgroundColor,
            bool showAddNewDeviceLink)

        {
            ShowAddNewDeviceLink = showAddNewDeviceLink;
            ListItems = new ObservableCollection<BaseCellViewModel>(items);
            AddNewDevice = addNewDevice;
            DoSelectItem = onDeviceSelected;
        }

        /// <summary>
        /// With no handler the result is Task.CompletedTask, so the command still finishes
        /// normally.
        /// </summary>
        private Task OnItemSelected(BaseCellViewModel item) => doSelectItem?.Invoke(item) ?? Task.CompletedTask;
    }
}
