/*
 * Modal dialog controller that forwards taps on its two designer buttons straight to view model
 * commands: dismiss runs OnDismissCommand and update runs UpdateCommand, each with a null
 * parameter. It sets up no data bindings, and the lifecycle overrides only defer to the base
 * class.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.Tools.Analytics;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.Common.Constants;
using Ralmevik.iOS.Tools;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalDialogPresentation]
    public partial class ABHMemberShipConditionViewController : BaseViewController<ABHMemberShipConditionViewModel>
    {
        #region Methods
        protected override void ApplyBindings() {
            DismissButton.TouchUpInside += (sender, e) => ViewModel.OnDismissCommand.Execute(null);
            UpdateButton.TouchUpInside += (sender, e) => ViewModel.UpdateCommand.Execute(null);
        }
        #endregion

        #region Base Methods
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        #endregion
    }
}
