/*
 * List screen for SolveVisibleProblemsViewModel that adds nothing to its recycler-view base. It is
 * shown in content_frame of the activity presented for ModalViewModel and added to the back stack,
 * so Back returns to the previous modal page.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using Ralmevik.Droid.Views.StoreLocator;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views
{
    [Register("SolveVisibleProblemsFragment")]

    [MvxFragmentPresentation(typeof(ModalViewModel),
        Resource.Id.content_frame,
        AddToBackStack = true)]
    public class SolveVisibleProblemsFragment: BaseRecyclerViewFragment<SolveVisibleProblemsViewModel>
    {
    }
}
