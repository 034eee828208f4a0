/*
 * Presents CheckoutLoginViewModel in the ModalViewModel activity's content_frame on the back stack
 * as a plain BaseFragment, not a recycler-view fragment, with the fragment_form_list layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CheckoutLoginFragment))]
    public class CheckoutLoginFragment : BaseFragment<CheckoutLoginViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_form_list;
    }
}
