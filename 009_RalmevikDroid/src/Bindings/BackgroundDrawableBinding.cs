/*
 * Custom "BackgroundDrawable" binding that swaps a view's background to a rounded drawable chosen
 * by the bound color. Register must be called on the binding registry before layouts use the name.
 */
using Android.Views;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Platforms.Android.Binding.Target;
using System.Drawing;

namespace Ralmevik.Droid.Bindings
{
    public class BackgroundDrawableBinding : MvxAndroidTargetBinding<View, Color>
    {
        public BackgroundDrawableBinding(View target) : base(target)
        {
        }

        public static void Register(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<View>(
                "BackgroundDrawable", (v) => new BackgroundDrawableBinding(v));
        }

        protected override void SetValueImpl(View target, Color value)
        {
            // Only two colors are mapped: PeacockBlue and MediumPink. Any other color leaves the
            // current background untouched instead of clearing it.
            if (value == Colors.PeacockBlue)
            {
                target.SetBackgroundResource(Resource.Drawable.rounded_bg_peacock_blue);
            }
            else if (value == Colors.MediumPink)
            {
                target.SetBackgroundResource(Resource.Drawable.rounded_bg_medium_pink);
            }
        }
    }
}
