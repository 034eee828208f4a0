/*
 * One-way "Source" binding on UIImageView that assigns the bound UIImage to the view's Image.
 */
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class UIImageViewBinding:MvxTargetBinding
    {
        public UIImageViewBinding(UIImageView image) : base(image)
        {
        }

        public override Type TargetType => typeof(UIImage);

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIImageView>("Source", image => new UIImageViewBinding(image));
        }
        public override void SetValue(object value)
        {
            var uiImage = Target as UIImageView;
            if (uiImage != null)
            {
                // Null is allowed through the cast and clears the image. A value of any other type
                // throws InvalidCastException, and this method does not catch it.
                uiImage.Image = (UIImage)value;
            }
        }
    }
}
