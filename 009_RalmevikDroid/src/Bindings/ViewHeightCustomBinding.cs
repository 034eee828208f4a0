/*
 * Custom "ViewHeight" binding that sets a view's height from a numeric value. It replaces the
 * view's layout parameters with LinearLayout parameters, keeping the existing width.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using System;
using Android.App;

namespace Ralmevik.Droid.Bindings
{
    public class ViewHeightCustomBinding : MvxAndroidTargetBinding
    {
        public ViewHeightCustomBinding(object target) : base(target)
        {
        }

        public static void Register(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<View>(
                "ViewHeight", (v) => new ViewHeightCustomBinding(v));
        }

        /// <summary>
        /// Tells the binding engine to supply a float.
        /// </summary>
        public override Type TargetType => typeof(float);

        protected override void SetValueImpl(object target, object value)
        {
            var targetView = target as View;
            if (target == null)
            {
                return;
            }
            // The cast applies before the doubling, so fractions are truncated first: 12.7 becomes
            // 12 and then a height of 24.
            var height = (int)Convert.ToSingle(value) * 2;

            // Fresh LinearLayout.LayoutParams replace the view's current layout parameters, so any
            // margins or weight they held are dropped; width comes from the existing parameters.
            targetView.LayoutParameters = new LinearLayout.LayoutParams(targetView.LayoutParameters.Width, height);
        }
    }
}
