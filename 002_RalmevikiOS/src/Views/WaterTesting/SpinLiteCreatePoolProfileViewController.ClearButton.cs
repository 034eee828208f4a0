using System.Linq;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    /// <summary>The bar button and helpers the pool profile screen uses.</summary>
    public partial class SpinLiteCreatePoolProfileViewController
    {
        private readonly UIButton clearDataButton = new UIButton(UIButtonType.System);

        /// <summary>
        /// The base screen puts its cart button on the right at each appearance; this screen keeps
        /// its clear-data button there.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            NavigationItem.RightBarButtonItem = new UIBarButtonItem(clearDataButton);
        }

        /// <summary>The text of the navigation bar's clear-data button.</summary>
        private void SetTextForBarButtonItem(string text) => clearDataButton.SetTitle(text, UIControlState.Normal);

        /// <summary>Empties what was typed into the form's entries.</summary>
        private void ClearCustomer()
        {
            foreach (var entry in ViewModel.ListItems?.OfType<EntryCellViewModel>() ?? Enumerable.Empty<EntryCellViewModel>())
                entry.Value = null;
        }
    }
}
