/*
 * One-way "BackgroundImage" binding on UIButton that sets the button's Normal-state background
 * image from a UIImage value.
 */
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class UIButtonBackgroundImageBinding:MvxTargetBinding
    {
        public UIButtonBackgroundImageBinding(UIButton button) : base(button)
        {
        }

        public override Type TargetType => typeof(UIImage);

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIButton>("BackgroundImage", button => new UIButtonBackgroundImageBinding(button));
        }
        public override void SetValue(object value)
        {
            var uiButton = Target as UIButton;
            if (uiButton != null)
            {
                // The cast accepts a UIImage or null. A value of any other type throws
                // InvalidCastException, and this method does not catch it.
                uiButton.SetBackgroundImage((UIImage)value, UIControlState.Normal);
            }
        }
    }
}
