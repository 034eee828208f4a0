/*
 * Binding named "Image" on UIButton that takes a string and sets the Normal-state image from an
 * image name bundled with the app.
 */
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Converters;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    // Following Method accepts Only Embeded assets.
    public class UIButtonImageBinding : MvxConvertingTargetBinding<UIButton, string>
    {
        public UIButtonImageBinding(UIButton button) : base(button)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIButton>("Image", button => new UIButtonImageBinding(button));
        }
        protected override void SetValueImpl(UIButton target, string value)
        {
            // A numeric string is treated as a key into ImageKeys.Mapper. Once it parses, the
            // method always returns after the lookup and never falls through to use the string
            // itself as a name.
            if (int.TryParse(value, out int valueToAssign))
            {
                var assignedValue = ImageKeys.Mapper.GetValueOrDefault(valueToAssign);
                //  remove .Png extension as UIImage constructor doesn't takes Png as arguement.
                var images = assignedValue?.Split(StringConstants.Period);
                // A null lookup result, or a name without the separator, gives no array or a
                // single piece, so no image is set.
                if (images?.Length > 1)
                {
                    var image = new UIImage(images?[0]);
                    if (image != null)
                        target.SetImage(image, UIControlState.Normal);
                }
                return;
            }
            // A non-numeric value is used directly as a file name. Only the text before the first
            // separator becomes the image name.
            var imageValues = value?.Split(StringConstants.Period);
            if (imageValues?.Length > 1)
            {
                var image = new UIImage(imageValues?[0]);
                if (image != null)
                    target.SetImage(image, UIControlState.Normal);
            }
        }
    }
}
