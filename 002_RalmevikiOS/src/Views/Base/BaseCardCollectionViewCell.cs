/*
 * Adds the card drop shadow to collection cells derived from this base, on top of whatever the
 * inherited Setup does.
 */
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.Extensions;
using Ralmevik.Core.Extensions;
using Ralmevik.iOS.Resources;
using UIKit;
using Foundation;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseCardCollectionViewCell : BaseCollectionViewCell
    {
        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            this.AddDropShadow();
        }

        #endregion
    }
}
