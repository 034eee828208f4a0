/*
 * Modal reward dialog with a rounded card. The close button runs OnClosedCommand and the update
 * button runs UpdateCommand, both with a null parameter.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools.Analytics;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Dialogs
{
    [MvxModalDialogPresentation]
    public partial class RewardDialogView : BaseViewController<RewardDialogViewModel> {
        #region Methods
        protected override void ApplyBindings()
        {
            CloseDialogButton.TouchUpInside += (sender, e) => ViewModel.OnClosedCommand.Execute(null);
            UpdateButton.TouchUpInside += (sender, e) => ViewModel.UpdateCommand.Execute(null);
        }
        #endregion

        #region Base Methods

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            MainView.Layer.CornerRadius = 8;
            // The card is raised above its sibling views so it stays on top of anything else in
            // the same root view.
            View.BringSubviewToFront(MainView);
        }

        public override void DidReceiveMemoryWarning () {
            base.DidReceiveMemoryWarning ();
        }

        #endregion
    }
}
