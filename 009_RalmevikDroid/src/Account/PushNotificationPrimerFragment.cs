/*
 * Shows the push notification primer in the modal activity, kept off the back stack, and disables
 * the action bar's home button each time the screen resumes.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views;
using MvvmCross.Base;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Droid.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using Android.App;
using System.Runtime.Versioning;

namespace Ralmevik.Droid.Account
{
    [Register(nameof(PushNotificationPrimerFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false
    )]
    public class PushNotificationPrimerFragment : BaseFragment<PushNotificationPrimerViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_push_notification_primer;


        public override void OnResume()
        {
            // Android requires the base OnResume call, and making it first leaves the action bar
            // change as the last step.
            base.OnResume();

            // Assumes the host is an AppCompatActivity that has a support action bar.
            var activity = MvxActivity as AndroidX.AppCompat.App.AppCompatActivity;

            // Repeated on every resume, not once, so the button is disabled again after returning
            // from another screen.
            activity.SupportActionBar.SetHomeButtonEnabled(false);
        }
    } 
}
