/*
 * Cell model for a link that edits a pool profile. It takes the profile and the navigation service
 * and exposes EditPoolCommand for the view to bind.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfileEditLinkCellViewModel : BaseCellViewModel
    {
        private IMvxNavigationService _navigationService;
        private PoolProfile _poolProfile;

        private IMvxAsyncCommand _editPoolCommand;

        public PoolProfileEditLinkCellViewModel(PoolProfile poolProfile, IMvxNavigationService navigationService)
        {
        }

        public IMvxAsyncCommand EditPoolCommand { get; }
    }
}
