/*
 * Dropdown-style row showing the selected pool profile's name. Tapping the row and executing
 * ShowPoolProfilesCommand both run the same function supplied by the owner. The displayed name is
 * set from outside through UpdateSelectedPoolProfile, which raises change notification.
 */
using System;
using MvvmCross.Commands;

using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfilesDropdownCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private readonly Func<System.Threading.Tasks.Task> _poolProfilesFunc;

        private string _selectedPoolProfileName;
        private IMvxAsyncCommand _showPoolProfilesCommand;

        public PoolProfilesDropdownCellViewModel(Func<System.Threading.Tasks.Task> poolProfilesFunc)
        {
            _poolProfilesFunc = poolProfilesFunc;
        }

        public bool HandleSelection => true;

        public Func<System.Threading.Tasks.Task> OnCellSelected => OnSelected;

        public string Title => Strings.Pool_Profiles;

        public string PrimaryTitle => Strings.Primary;

        public string SelectedPoolProfileName
        {
            get { return _selectedPoolProfileName; }
            set { SetProperty(ref _selectedPoolProfileName, value); }
        }

        /// <summary>
        /// Created on first read and then cached; it wraps the same OnSelected that the row tap
        /// uses.
        /// </summary>
        public IMvxAsyncCommand ShowPoolProfilesCommand => _showPoolProfilesCommand ?? (_showPoolProfilesCommand = new MvxAsyncCommand(OnSelected));

        /// <summary>
        /// When no function was supplied, this returns null rather than a task.
        /// </summary>
        private System.Threading.Tasks.Task OnSelected()
        {
            return _poolProfilesFunc?.Invoke();
        }

        public void UpdateSelectedPoolProfile(string selectedProfile)
        {
            SelectedPoolProfileName = selectedProfile;
        }
    }
}
