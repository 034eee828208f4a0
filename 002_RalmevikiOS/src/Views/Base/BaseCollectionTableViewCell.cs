/*
 * Table cell base that clears its own background during Setup, so whatever sits behind the cell
 * shows through; ApplyBindings only passes on to the inherited bindings.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.ViewModels;
using UIKit;
using Prisatix.MAUI.Abstractions;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseCollectionTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            BackgroundColor = UIColor.Clear;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }
        #endregion
    }
}
