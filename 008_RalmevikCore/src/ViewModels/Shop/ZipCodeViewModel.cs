using MvvmCross.Commands;
using System.Threading.Tasks;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Interfaces.Layout;
using Ralmevik.Core.Resources;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.SAL.Interface.Services;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ZipCodeViewModel : BaseListViewModel, IMvxViewModelResult<bool>
    {
        EntryCellViewModel _zipCodeCell;
     
        MvxAsyncCommand _anchorButtonCommand;
        public MvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand;

        string _anchorButtonTitle;
        /// <summary>
        /// Always false, so this prompt offers no cancel button.
        /// </summary>
        public bool CancelButtonVisible => false;
        public string AnchorButtonTitle { set => _ = SetProperty(ref _anchorButtonTitle, value); }
        TaskCompletionSource<object> _closeCompletionSource;
        public TaskCompletionSource<object> CloseCompletionSource { set => _closeCompletionSource = value; }

        /// <summary>
        /// When the view closes and the close task is still pending, it completes with false, so a
        /// caller awaiting the zip code is released when the page is dismissed without a result.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && _closeCompletionSource?.Task.IsCompleted == false)
                _closeCompletionSource.TrySetResult(false);

            base.ViewDestroy(viewFinishing);
        }

        
    }
}
