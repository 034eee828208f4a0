/*
 * Lets bindings set an EditText's keyboard action through a custom "KeyboardAction" target.
 * Register adds the factory, and each bound value is then mapped from the core KeyboardAction enum
 * to Android's ImeAction and written to ImeOptions.
 */
using System;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Droid.Bindings
{
    public class KeyboardActionTargetBinding : MvxAndroidTargetBinding
    {
        public KeyboardActionTargetBinding(object target)
            : base(target)
        {
        }

        public override Type TargetType
        {
            get
            {
                return typeof(KeyboardAction);
            }
        }

        /// <summary>
        /// Must run while binding factories are registered, before any layout binds the
        /// KeyboardAction property.
        /// </summary>
        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<EditText>("KeyboardAction", editText =>
             new KeyboardActionTargetBinding(editText)));
        }

        protected override void SetValueImpl(object target, object value)
        {
            var editText = (EditText)target;

            if (editText == null)
            {
                return;
            }

            if (value == null)
            {
                return;
            }

            ImeAction keyboardAction;

            // A value of any other type is handled like an unmapped enum member.
            if (value is KeyboardAction == false)
            {
                keyboardAction = ImeAction.Unspecified;
            }
            else
            {
                // Only Next, Done and Go are mapped. For example, Done sets ImeOptions to
                // ImeAction.Done.
                switch ((KeyboardAction)value)
                {
                    case KeyboardAction.Next:
                        keyboardAction = ImeAction.Next;
                        break;
                    case KeyboardAction.Done:
                        keyboardAction = ImeAction.Done;
                        break;
                    case KeyboardAction.Go:
                        keyboardAction = ImeAction.Go;
                        break;
                    default:
                        keyboardAction = ImeAction.Unspecified;
                        break;
                }
            }

            // Unspecified leaves ImeOptions unchanged, so a null, foreign or unmapped value keeps
            // the earlier action instead of clearing it.
            if (keyboardAction == ImeAction.Unspecified)
            {
                return;
            }

            // Replaces the whole ImeOptions value, including any flags set in the layout.
            editText.ImeOptions = keyboardAction;
        }
    }
}
