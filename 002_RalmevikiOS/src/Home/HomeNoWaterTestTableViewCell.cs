/*
 * Binds the labels and the single button of a home card to a HomeNoWaterTestHistoryCellViewModel.
 * The cell derives from BaseCardTableViewCell and overrides only ApplyBindings, where one binding
 * set is built and applied; it keeps no state of its own.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Home
{
    [Register("HomeNoWaterTestTableViewCell")]
    public class HomeNoWaterTestTableViewCell : BaseCardTableViewCell
    {
        static HomeNoWaterTestTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            // The set is typed to HomeNoWaterTestHistoryCellViewModel, so CardTitle,
            // CardDescription, ButtonTitle and GetStartedButtonCommand are checked against it at
            // compile time.
            var set = this.CreateBindingSet<HomeNoWaterTestTableViewCell, Ralmevik.Core.ViewModels.Cells.HomeNoWaterTestHistoryCellViewModel>();

            // Core lists this card only while there is no water test, so its container is always
            // shown.
            set.Bind(CardTitle).For(x => x.Text).To(x => x.CardTitle);
            set.Bind(CardDescription).For(x => x.Text).To(x => x.CardDescription);
            // BindTitle puts ButtonTitle on the button, and the next line makes a touch-up-inside
            // tap run GetStartedButtonCommand.
            set.Bind(GetStartedButton).For(x => x.BindTitle()).To(x => x.ButtonTitle);
            set.Bind(GetStartedButton).For(x => x.BindTouchUpInside()).To(x => x.GetStartedButtonCommand);
            // None of these bindings take effect until Apply runs.
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UILabel CardDescription { get; set; }
        [Outlet]
        UILabel CardTitle { get; set; }
        [Outlet]
        UIView ContainerView { get; set; }
        /// <summary>
        /// Starts the first water test (Core's GetStartedButtonCommand).
        /// </summary>
        [Outlet]
        RoundedCornerButton GetStartedButton { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
