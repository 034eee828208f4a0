/*
 * Modal calibration screen that shows the view model's instruction text and plays a one-off Lottie
 * animation inside CircularProgressView. ApplyBindings binds the label and then starts
 * AnimateAsync without awaiting it. The animation view is created, played once, awaited through
 * its completion handler and then removed.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Airbnb.Lottie;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	[Register("CalibrationProgressViewController")]
	public partial class CalibrationProgressViewController : BaseViewController<CalibrationProgressViewModel>
	{
		#region Members

		/// <summary>
		/// Holds the Lottie view only while it plays; AnimateAsync sets it back to null afterwards.
		/// </summary>
		LOTAnimationView animationView;

		#endregion

		#region Iboutlets

		[Outlet]
        UIView CircularProgressView { get; set; }

        [Outlet]
        UILabel InstrcutionLabel { get; set; }

		#endregion

		#region Properties

		protected override bool ShowCartIcon => false;

		#endregion

		#region Methods

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.NavigationItem.SetHidesBackButton(true, false);
		}

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var set = this.CreateBindingSet();

			set.Bind(InstrcutionLabel).To(o => o.CalibrationInstruction);

			set.Apply();

            this.AnimateAsync();
		}


		/// <summary>
		/// Because this is async void, callers can't await it. Any exception raised inside it ends
		/// in the empty catch.
		/// </summary>
		async void AnimateAsync() {

            try {
                this.animationView = new LOTAnimationView(CGRect.Empty);

                this.CircularProgressView.AddSubview(this.animationView);
                this.animationView?.AutoPinEdgesToSuperviewEdges();

                this.animationView.SetAnimation("blueanimation");

                this.animationView.LoopAnimation = false;

                // Turns the completion callback into a Task: the handler's finished flag becomes
                // the result, and the await below waits for it without blocking the main thread.
                var tcs = new TaskCompletionSource<bool>();
                this.animationView.CompletionHandler = (animationFinished) =>
                {
                    tcs.SetResult(animationFinished);
                };

                this.animationView.Hidden = false;
                this.animationView.Play();

                await tcs.Task;

                // Runs after playback ends; hides and detaches the view so it no longer sits
                // inside CircularProgressView.
                this.animationView.Hidden = true;
                this.animationView.RemoveFromSuperview();
                this.animationView = null;
            }
            catch { }
		}

		void ReleaseDesignerOutlets()
		{
			if (CircularProgressView != null)
			{
				CircularProgressView.Dispose();
				CircularProgressView = null;
			}

			if (InstrcutionLabel != null)
			{
				InstrcutionLabel.Dispose();
				InstrcutionLabel = null;
			}
		}
		#endregion
	}
}
