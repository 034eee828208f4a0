using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.StoreLocator
{
    /// <summary>
    /// Shown full screen inside its own navigation controller, so NavigationController is not null
    /// when it appears.
    /// </summary>
    [MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public class StoreDetailViewController : BaseListViewController<StoreDetailViewModel>
    {
        /// <summary>
        /// The phone and hours rows; the location row is shown by the cell named after its view model.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
        {
            new CellMapping<Ralmevik.Core.ViewModels.Cells.ContactStoreCellViewModel, Ralmevik.iOS.Views.Cells.ContactUsTableViewCell>(),
            new CellMapping<Ralmevik.Core.ViewModels.Cells.HoursCollectionCellViewModel, Ralmevik.iOS.Views.Cells.CollectionTableViewCell>(),
        };

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            NavigationController.NavigationBar.TintColor = UIColor.White;
            // The back button is added by hand, because a modal root controller has no system back
            // item; added after the base has set the bar's items on appearing.
            AddNavigationBarItem(UIImage.FromFile("baseline_arrow_back_white_24"), ApplicationNavigationBarSide.Left, OnBackButtonClicked);
        }
    }
}
