/*
 * Toggles a ViewGroup's background between the selected and unselected product-option border
 * drawables, from a bool bound as "VariationSelectedBorder".
 */
using System;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Ralmevik.Droid.Bindings
{
    public class VariationSelectedBorderDrawableLayoutBinding : MvxAndroidTargetBinding
    {
        protected ViewGroup ViewGroup => Target as ViewGroup;

        public VariationSelectedBorderDrawableLayoutBinding(ViewGroup viewGroup)
            : base(viewGroup)
        {
            // A null view is only logged; later updates do nothing because SetValueImpl uses
            // null-conditional calls.
            if (viewGroup == null)
            {
                Console.Error.WriteLine("VariationSelectedBorderDrawableLayoutBinding viewGroup is null");
                return;
            }
        }
        
        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<ViewGroup>("VariationSelectedBorder", viewGroup => new VariationSelectedBorderDrawableLayoutBinding(viewGroup));
        }

        public override Type TargetType
        {
            get { return typeof(bool); }
        }

        protected override void SetValueImpl(object target, object value)
        {
            var viewGroup = target as ViewGroup;

            // Unboxing a null value throws here; true picks the selected border and false the
            // unselected one.
            if ((bool)value)
            {
                viewGroup?.SetBackgroundResource(Resource.Drawable.product_option_selected_border);
            }
            else
            {
                viewGroup?.SetBackgroundResource(Resource.Drawable.product_option_not_selected_border);
            }
        }

        public override MvxBindingMode DefaultMode
        {
            // Nothing here raises a value change, so updates flow only from the source to the
            // view.
            get { return MvxBindingMode.TwoWay; }
        }
    }
}
