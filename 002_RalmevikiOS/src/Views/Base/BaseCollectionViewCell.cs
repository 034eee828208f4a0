/*
 * Base for MvvmCross collection cells. When the cell wakes from its nib it runs Setup and then
 * ApplyBindings, in that order, inside one action handed to SafeInvokeOnMainThread. Subclasses
 * override these two empty hooks for styling and bindings, and AddDropShadow lets any subclass use
 * the shared shadow.
 */
using System;
using Ralmevik.iOS.Extensions;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseCollectionViewCell : MvxCollectionViewCell
    {
        protected BaseCollectionViewCell()
        {
        }

        protected BaseCollectionViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>Gives the cell a soft shadow below it (the card look).</summary>
        protected void AddDropShadow()
        {
            Layer.ShadowColor = UIKit.UIColor.Black.CGColor;
            Layer.ShadowOpacity = 0.15f;
            Layer.ShadowRadius = 4;
            Layer.ShadowOffset = new CoreGraphics.CGSize(0, 2);
            // Clipping must stay off, or the shadow drawn outside the layer's bounds would be cut
            // away.
            Layer.MasksToBounds = false;
        }

        #region Public Methods

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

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
