/*
 * Maps the app's TextAlignment enum, bound as "TextAlignment", onto a TextView's Gravity.
 * TextAlignment is aliased to the app's enum because Android.Views, which is also imported,
 * declares a type with that name.
 */
using System;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using TextAlignment = Ralmevik.Core.Tools.Enums.TextAlignment;

namespace Ralmevik.Droid.Bindings
{
    public class TextAlignmentBinding : MvxAndroidTargetBinding
    {
        protected TextView ViewGroup => Target as TextView;

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("TextAlignment", tv => new TextAlignmentBinding(tv));
        }

        public TextAlignmentBinding(TextView textView)
            : base(textView)
        {
            // A null view is only logged; the binding is still created, and SetValueImpl then
            // returns early.
            if (textView == null)
            {
                Console.Error.WriteLine("TextAlignmentBinding textView is null");
                return;
            }
        }

        public override Type TargetType
        {
            // Tells the binding engine to deliver values as the app's TextAlignment enum.
            get { return typeof(TextAlignment); }
        }

        /// <summary>
        /// Gravity also sets vertical placement. Left, Right and the default align to the top,
        /// Center centres on both axes, and LeftAndCenterVertical centres vertically but stays left-aligned.
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            var textAlignment = target as TextView;
            
            if (textAlignment == null){ 
                return;
            }
            
            // A null value fails on this unboxing cast; a numeric value with no named case falls
            // to default and gets Left gravity.
            switch ((TextAlignment) value)
            {
                case TextAlignment.Left:
                    textAlignment.Gravity = GravityFlags.Left;
                    break;
                
                case TextAlignment.Center:
                    textAlignment.Gravity = GravityFlags.Center;
                    break;
                case TextAlignment.Right:
                    textAlignment.Gravity = GravityFlags.Right;
                    break;
                case TextAlignment.LeftAndCenterVertical:
                    textAlignment.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                    break;
                default:
                    textAlignment.Gravity = GravityFlags.Left;
                    break;
            }
        }

        public override MvxBindingMode DefaultMode
        {
            // No code here raises a value change, so in practice values flow only from the source
            // to the view.
            get { return MvxBindingMode.TwoWay; }
        }
    }
}
