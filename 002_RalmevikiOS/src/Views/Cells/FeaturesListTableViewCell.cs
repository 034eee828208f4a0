/*
 * Declares a table view cell holding a single DynamicHeightTableView outlet connected from its
 * designer layout. Register exposes the class to the Objective-C runtime under its own name, and
 * ReleaseDesignerOutlets disposes the table and clears the property.
 */
using Foundation;
using Ralmevik.Core.Services;
using UIKit;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(FeaturesListTableViewCell))]
    public class FeaturesListTableViewCell : BaseTableViewCell
    {
        static FeaturesListTableViewCell()
        { 
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<FeaturesListTableViewCell, string>();


            set.Apply();
        }

        [Outlet]
        DynamicHeightTableView TableView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (TableView != null)
            {
                TableView.Dispose();
                TableView = null;
            }
        }

    }
}
