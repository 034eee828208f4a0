/*
 * Styles an icon view from a WaterTestValueModel bound as "WaterTest". Home tests get a rounded
 * green or red shape; other results get the view's original background, rotated 45 degrees.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Bindings
{
    public class IconViewWaterTestBinding : MvxAndroidTargetBinding<View, WaterTestValueModel>
    {
        private readonly Drawable _defaultBackground;

        public IconViewWaterTestBinding(View target) : base(target)
        {
            // Captured once at construction, so a non-home result can restore the original
            // background after a home test has replaced it.
            _defaultBackground = target.Background;
        }

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<View>("WaterTest", arg => new IconViewWaterTestBinding(arg));
        }

        protected override void SetValueImpl(View target, WaterTestValueModel value)
        {
            if (value.IsHomeTest)
            {
                var shape = new GradientDrawable();
                shape.SetColor(value.IsIdeal
                    ? Colors.HomeTestIdealGreen.ToNativeColor()
                    : Colors.HomeTestNotIdealRed.ToNativeColor());
                // Half the layout width turns a square view into a circle; for example, width 48
                // gives radius 24. LayoutParameters must already be set.
                shape.SetCornerRadius(target.LayoutParameters.Width / 2);
                target.Background = shape;
                target.Rotation = 0f;
            }
            else
            {
                // A view that is reused for a home test has its rotation reset above.
                target.Rotation = 45f;
                target.Background = _defaultBackground;
            }
        }

        protected override bool ShouldSkipSetValueForViewSpecificReasons(View target, WaterTestValueModel value)
        {
            // A null model skips the update and leaves the view as it was.
            return value == null;
        }
    }
}
