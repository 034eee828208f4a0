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
    /// <summary>
    /// Card shown when there is no water test; it uses the card base class.
    /// </summary>
    [Register("HomeNoWaterTestTableViewCell")]
    public class HomeNoWaterTestTableViewCell : BaseCardTableViewCell
    {
        static HomeNoWaterTestTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<HomeNoWaterTestTableViewCell, HomeNoWaterTestTableCellViewModel>();

            // The container follows IsVisible, so the card can stay in the list while showing
            // nothing.
            set.Bind(ContainerView).For(x => x.BindVisible()).To(x => x.IsVisible);
            set.Bind(CardTitle).For(x => x.Text).To(x => x.Title);
            set.Bind(CardDescription).For(x => x.Text).To(x => x.Description);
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
        /// GetStartedButton is connected as an outlet but is not bound in this class.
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
