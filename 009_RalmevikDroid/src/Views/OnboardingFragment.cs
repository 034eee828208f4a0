/*
 * Shows the onboarding pages as a modal, swipeable list built by the base fragment. It then links
 * that list to the row of page indicators in the same layout.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static Android.Views.ViewGroup;

namespace Ralmevik.Droid.Views
{
    [Register(nameof(OnboardingFragment)), MvxFragmentPresentationAttribute(typeof(ModalViewModel), Resource.Id.content_frame, false)]
    public class OnboardingFragment : BaseSwipeRecyclerViewFragment<OnboardingViewModel>
    {
        protected override int FragmentId => Resource.Layout.FragmentOnboarding;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // indicatorContainer and recyclerView belong to the base class. The cast on the next
            // statement needs the layout's list to be a SnapRecyclerViewWithIndicators, otherwise
            // it throws InvalidCastException.
            indicatorContainer = view.FindViewById<LinearLayout>(Resource.Id.snapPagerIndicators);

            ((SnapRecyclerViewWithIndicators)recyclerView).IndicatorContainer = indicatorContainer;

            return view;
        }
    }
}
