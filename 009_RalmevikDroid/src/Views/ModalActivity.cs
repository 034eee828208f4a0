/*
 * Hosts modal flows in their own activity, with pages shown in content_frame. The toolbar's up
 * button shows a close icon on the first page and a back arrow once pages are stacked. Back stack
 * changes switch that icon unless the current fragment manages the button itself. Card scan
 * results returned to the activity are passed on to the current fragment.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/MyTheme.Base",
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustPan,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MetaData("com.urbanairship.push.iam.EXCLUDE_FROM_AUTO_SHOW", Value = "true")]
    public class ModalActivity : BaseMvxActivity<ModalViewModel>
    {
        protected override int LayoutId => Resource.Layout.activity_modal;
        protected override bool GetShouldShowBackButton()
        {
            return true;
        }

        protected override int UpIndicatorResourceId => Resource.Drawable.ic_btn_close;

        protected override void OnBackStackChanged(object sender, EventArgs e)
        {
            base.OnBackStackChanged(sender, e);

            var frag = (SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as BaseFragment);

            // A fragment that sets UpdatesBackButton owns the icon, so the activity leaves it
            // alone.
            if (frag?.UpdatesBackButton == true)
                return;

            // With 0 back stack entries the close icon shows; with 1 or more, the back arrow
            // shows.
            UpdateUpIndicator(SupportFragmentManager.BackStackEntryCount > 0);
        }

        public void UpdateUpIndicator(bool showBackButton)
        {
            SetBackButtonDrawable(showBackButton ? Resource.Drawable.ic_btn_back : UpIndicatorResourceId);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Only results that carry the card scan extra are forwarded to the fragment in
            // content_frame; others are dropped here.
            if (data != null && data.HasExtra("io.card.payment.scanResult"))
            {
                var frag = (SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as BaseFragment);
                frag.OnActivityResult(requestCode, (int)resultCode, data);
                return;
            }
        }
    }
}
