/*
 * Sets a TextView's typeface style from a TextStyleEnum bound as "TextStyle", always on the
 * default typeface family.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using Typeface = Android.Graphics.Typeface;

namespace Ralmevik.Droid.Bindings
{
    public class TextStyleBinding : MvxAndroidTargetBinding
    {
        protected TextView ViewGroup => Target as TextView;

        public override Type TargetType
        {
            // Tells the binding engine to deliver values as TextStyleEnum.
            get { return typeof(TextStyleEnum); }
        }

        public TextStyleBinding(TextView textView)
            : base(textView)
        {
            // A null view is only logged; SetValueImpl later returns early for it.
            if (textView == null)
            {
                Console.Error.WriteLine("TextStyleBinding textView is null");
                return;
            }
        }

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("TextStyle", tv => new TextStyleBinding(tv));
        }

        protected override void SetValueImpl(object target, object value)
        {
            var textStyle = target as TextView;

            if (textStyle == null)
            {
                return;
            }

            // A null value throws on this unboxing. Values not listed here fall back to Regular.
            switch ((TextStyleEnum)value)
            {
                case TextStyleEnum.Regular:
                    // Passing Typeface.Default with a style replaces any custom font family the
                    // view had.
                    textStyle.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                    break;
                case TextStyleEnum.Bold:
                    textStyle.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    break;
                // Semibold has no style of its own here and renders the same as Bold.
                case TextStyleEnum.Semibold:
                    textStyle.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    break;
                default:
                    textStyle.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                    break;
            }
        }
    }
}
