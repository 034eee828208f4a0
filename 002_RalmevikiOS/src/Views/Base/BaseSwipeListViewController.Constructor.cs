/*
 * Gives the abstract base an empty protected parameterless constructor.
 */
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels;

namespace Ralmevik.iOS.Views.Base
{
    public abstract partial class BaseSwipeListViewController<TViewModel>
    {
        protected BaseSwipeListViewController()
        {
        }
    }
}
