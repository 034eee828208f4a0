/*
 * Adds parameter and result support to the swipe-list base view model. Subclasses receive a
 * navigation parameter through Prepare, and a pending close result is cancelled when the view is
 * destroyed for good.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public abstract class BaseSwipeListViewModel<TParameter, TResult> : BaseSwipeListViewModel, IMvxViewModel<TParameter, TResult>
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        protected BaseSwipeListViewModel(IAggregatedServices services) : base(services)
        {
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only a finishing view cancels the result; on other destroys the completion source
            // stays open.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();
            
            base.ViewDestroy(viewFinishing);
        }

        public abstract void Prepare(TParameter parameter);
    }
}
