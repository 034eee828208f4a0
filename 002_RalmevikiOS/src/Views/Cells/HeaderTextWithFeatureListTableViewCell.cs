/*
 * Cell that pairs a title label with a nested DynamicHeightTableView for a list of features. It
 * binds nothing itself.
 */
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("HeaderTextWithFeatureListTableViewCell")]
    public partial class HeaderTextWithFeatureListTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        /// <summary>
        /// Unlike most cells here, these outlets are public with private setters. Other code can
        /// read the nested table and the title to fill them, but only outlet wiring assigns them.
        /// </summary>
        [Outlet]
        public DynamicHeightTableView TableView { get; private set; }

        [Outlet]
        public UILabel TitleText { get; private set; }

        #endregion DesignerOutlets

        static HeaderTextWithFeatureListTableViewCell() { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
