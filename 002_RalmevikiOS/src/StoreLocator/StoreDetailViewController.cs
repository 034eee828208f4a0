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
    /// in ViewDidLoad.
    /// </summary>
    [MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public class StoreDetailViewController : BaseListViewController<StoreDetailViewModel>
    {
        /// <summary>
        /// No cell mappings are registered, so the base list has no cell types to map.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>();

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            NavigationController.NavigationBar.TintColor = UIColor.White;
            // The back button is added by hand, because a modal root controller has no system back
            // item.
            AddNavigationBarItem(UIImage.FromFile("baseline_arrow_back_white_24"), ApplicationNavigationBarSide.Left, OnBackButtonClicked);
        }
    }
}
