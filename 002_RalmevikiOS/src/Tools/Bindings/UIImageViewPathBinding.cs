using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    /// <summary>
    /// The "ImagePath" binding the cells name (BindingNames.ImagePath): an image view shows the
    /// bundled image of the name it is given.
    /// </summary>
    public class UIImageViewPathBinding : MvxConvertingTargetBinding<UIImageView, string>
    {
        public UIImageViewPathBinding(UIImageView imageView) : base(imageView)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIImageView>(BindingNames.ImagePath, imageView => new UIImageViewPathBinding(imageView));
        }

        protected override void SetValueImpl(UIImageView target, string value)
        {
            target.Image = string.IsNullOrEmpty(value) ? null : UIImage.FromBundle(value);
        }
    }
}
