/*
 * Base view model for screens that take a navigation parameter, which each subclass receives
 * through its Prepare override.
 */
using Ralmevik.Core.Interfaces;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
    {
        protected BaseViewModel(IAggregatedServices services) : base(services)
        {
        }

        public abstract void Prepare(TParameter parameter);
    }
}
