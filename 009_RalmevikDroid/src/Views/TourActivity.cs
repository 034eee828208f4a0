using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Ralmevik.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace Ralmevik.Droid.Views
{
    /// <summary>
    /// The first-run tour LaunchViewModel opens before the main screen: the welcome title and a
    /// get-started button that finishes the tour. Its views are built here, so it needs no layout.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/SplashTheme",
        Label = "TourView",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class TourActivity : MvxActivity<TourViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
            var title = new TextView(this);
            var getStarted = new Button(this);
            layout.AddView(title);
            layout.AddView(getStarted);
            SetContentView(layout);

            var set = this.CreateBindingSet<TourActivity, TourViewModel>();
            set.Bind(title).For(v => v.Text).To(vm => vm.ViewTitle);
            set.Bind(getStarted).For(v => v.Text).To(vm => vm.GetStartedText);
            set.Bind(getStarted).For("Click").To(vm => vm.FinishTourCommand);
            set.Apply();
        }

        // Back does not skip the tour.
        public override void OnBackPressed()
        {
        }
    }
}
