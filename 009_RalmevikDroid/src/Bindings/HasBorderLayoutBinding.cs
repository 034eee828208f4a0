/*
 * Switches a ViewGroup's background between the List_Item_Background drawable (true) and plain
 * white (false), from a bool bound as "HasBorder".
 */
using System;
using Android.Graphics;
using Android.Views;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using TextAlignment = Ralmevik.Core.Tools.Enums.TextAlignment;

namespace Ralmevik.Droid.Bindings
{
    public class HasBorderLayoutBinding : MvxAndroidTargetBinding
    {
        protected ViewGroup ViewGroup => Target as ViewGroup;

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<ViewGroup>("HasBorder", viewGroup => new HasBorderLayoutBinding(viewGroup));
        }

        public HasBorderLayoutBinding(ViewGroup viewGroup)
            : base(viewGroup)
        {
            // A null view is only logged. The binding is still built, and later updates do nothing
            // because SetValueImpl uses null-conditional calls.
            if (viewGroup == null)
            {
                Console.Error.WriteLine("HasBorderLayoutBinding viewGroup is null");
                return;
            }
        }

        public override Type TargetType
        {
            get { return typeof(bool); }
        }

        protected override void SetValueImpl(object target, object value)
        {
            var viewGroup = target as ViewGroup;

            // Unboxing a null value throws here.
            if ((bool)value)
            {
                viewGroup?.SetBackgroundResource(Resource.Drawable.List_Item_Background);
            }
            else
            {
                viewGroup?.SetBackgroundColor(Color.White);
            }
        }

        public override MvxBindingMode DefaultMode
        {
            // Nothing in this class raises a value change, so only updates from the source reach
            // the view.
            get { return MvxBindingMode.TwoWay; }
        }
    }
}
