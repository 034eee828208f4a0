/*
 * List view model that returns a boolean result to its caller through CloseCompletionSource. It
 * exposes an anchor button command and title for binding and always hides the cancel button. When
 * the view is destroyed while finishing and no result has been set, the caller receives false.
 */
using MvvmCross.Commands;
using System.Threading.Tasks;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Shop
{
    public partial class ZipCodeViewModel : BaseListViewModel, IMvxViewModelResult<bool>
    {
        EntryCellViewModel _zipCodeCell;

        public ZipCodeViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }
     
        MvxAsyncCommand _anchorButtonCommand;
        public MvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand;

        string _anchorButtonTitle;
        public bool CancelButtonVisible => false;
        public string AnchorButtonTitle { get => _anchorButtonTitle; set => _ = SetProperty(ref _anchorButtonTitle, value); }
        /// <summary>
        /// Assigned by the caller awaiting this screen; ViewDestroy completes it with false unless
        /// it already holds a result.
        /// </summary>
        TaskCompletionSource<object> _closeCompletionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _closeCompletionSource; set => _closeCompletionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && _closeCompletionSource?.Task.IsCompleted == false)
                _closeCompletionSource.TrySetResult(false);

            base.ViewDestroy(viewFinishing);
        }

        
    }
}
