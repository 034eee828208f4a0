/*
 * Gives table cells derived from this base the card look by calling AddDropShadow once the
 * inherited table-cell Setup has run.
 */
using AudioToolbox;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseCardTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            AddDropShadow();
        }

        #endregion
    }
}
