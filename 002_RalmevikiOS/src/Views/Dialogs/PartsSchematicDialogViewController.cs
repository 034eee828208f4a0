/*
 * Modal dialog that shows a product schematic image in a rounded card, and its dismiss button runs
 * the view model's dismiss command. On load, when the view model has a product image, that image
 * is turned into a device-sized image URL and loaded lazily into the image view.
 */
using Foundation;
using UIKit;
using Microsoft.Maui.Networking;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.Core.Common.Helpers;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Services.Caching;
using Ralmevik.iOS.Tools.Services.Caching.Model;
using Ralmevik.iOS.Tools.Services.ImageService;
using Ralmevik.iOS.Tools.Utility;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.iOS.Views.Dialogs
{
    [MvxModalDialogPresentation]
    public partial class PartsSchematicDialogViewController :
        BaseViewController<PartsSchematicDialogViewModel>
    {

        #region Properties


        #endregion


        #region Methods

        protected override void ApplyBindings()
        {
            DismissButton.TouchUpInside += (sender, e) => ViewModel.OnDismissCommand.Execute(null);
        }


        #endregion

        #region Base Methods

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            MainView.Layer.CornerRadius = 8;

            // If there is no view model or no image, the image view gets no URL. The
            // load-completed handler lays the view out again once the image arrives, so its size
            // can update.
            if (ViewModel?.ProductImage != null)
            {
                var hi = BundleHelper.GetMaximizedImageUrlForDevice(ViewModel?.ProductImage);
                ProductImage.ImageUrl = hi;
                ProductImage.LoadCompletedCommand += () => { ProductImage?.SetNeedsLayout(); };
            }
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        #endregion
    }
}
