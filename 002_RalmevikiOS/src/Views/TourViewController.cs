/*
 * Builds the tour screen in code: ViewDidLoad creates a centered label and a system button and
 * adds both to View, then ApplyBindings binds the label to ViewTitle and the button's title and
 * tap to GetStartedText and FinishTourCommand.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views
{
    /// <summary>
    /// The first-run tour LaunchViewModel opens: a welcome
    /// and a button that finishes the tour.
    /// </summary>
    [Foundation.Register(nameof(TourViewController))]
    public class TourViewController : BaseViewController<TourViewModel>
    {
        private UILabel _welcomeLabel;
        private UIButton _getStartedButton;

        /// <summary>
        /// Keeps the cart icon off this screen.
        /// </summary>
        protected override bool ShowCartIcon => false;

        public override void ViewDidLoad()
        {
            _welcomeLabel = new UILabel { TextAlignment = UITextAlignment.Center };
            _getStartedButton = new UIButton(UIButtonType.System);
            View.AddSubview(_welcomeLabel);
            View.AddSubview(_getStartedButton);

            // The subviews are created before the base runs, so anything the base does during load
            // finds them already set rather than null.
            base.ViewDidLoad();
        }

        protected override void ApplyBindings()
        {
            // The base class's bindings are set up first, then this set adds the screen's own.
            base.ApplyBindings();

            var set = this.CreateBindingSet<TourViewController, TourViewModel>();
            set.Bind(_welcomeLabel).For(v => v.Text).To(vm => vm.ViewTitle);
            // BindTitle and BindTouchUpInside name the button's title and its tap event as binding
            // targets.
            set.Bind(_getStartedButton).For(v => v.BindTitle()).To(vm => vm.GetStartedText);
            set.Bind(_getStartedButton).For(v => v.BindTouchUpInside()).To(vm => vm.FinishTourCommand);
            set.Apply();
        }
    }
}
