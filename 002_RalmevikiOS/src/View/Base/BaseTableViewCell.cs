/*
 * Gives table cells a fixed start-up order: once the nib is loaded, Setup runs first and
 * ApplyBindings second, so a subclass can create views in Setup that its bindings then use.
 */
using Prisatix.MAUI.Abstraction;
using Foundation;
using Ralmevik.Core.ViewModels;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseTableViewCell : MvxTableViewCell
    {
        public override void AwakeFromNib()
        {
            // The base call runs first so the outlets are connected before the subclass hooks
            // touch them.
            base.AwakeFromNib();
            Setup();
            ApplyBindings();
        }

        protected virtual void ApplyBindings()
        { }

        /// <summary>
        /// This only sets Hidden; nothing here shows the separator again.
        /// </summary>
        public void HideSeperator()
        {
            SeparatorContainer.Hidden = true;
        }

        protected virtual void Setup()
        { }
    }
}
