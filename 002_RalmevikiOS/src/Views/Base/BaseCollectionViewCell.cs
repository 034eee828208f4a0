using System;
using Ralmevik.iOS.Extensions;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Base for MvvmCross collection cells. After the nib loads it runs Setup and then
    /// ApplyBindings on the main thread.
    /// </summary>
    public abstract class BaseCollectionViewCell : MvxCollectionViewCell
    {
        #region Public Methods

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Setup must run before ApplyBindings because subclasses style their outlets first;
            // the outlets exist only after AwakeFromNib.
            new Action(() =>
            {
                Setup();
                ApplyBindings();
            }).SafeInvokeOnMainThread();
        }

        #endregion
        #region Protected Methods

        protected virtual void Setup()
        {
        }

        protected virtual void ApplyBindings()
        {
        }

        #endregion
    }
}
