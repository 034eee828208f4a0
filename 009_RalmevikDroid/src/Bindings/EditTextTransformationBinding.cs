/*
 * Toggles password masking on an EditText from a bool bound as "Transformation": true masks the
 * characters and false shows them plainly.
 */
using Android.Text.Method;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Ralmevik.Droid.Bindings
{
    public class EditTextTransformationBinding : MvxAndroidTargetBinding<EditText, bool>
    {
        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<EditText>("Transformation", arg => new EditTextTransformationBinding(arg));
        }

        public EditTextTransformationBinding(EditText target) : base(target)
        {

        }

        protected override void SetValueImpl(EditText target, bool value)
        {
            if (value)
            {
                target.TransformationMethod = new PasswordTransformationMethod();
            }
            else
            {
                target.TransformationMethod = null;
            }

            // Moves the cursor to the end of the text after the switch; null text puts it at
            // position 0.
            target.SetSelection(target.Text?.Length ?? 0);
        }
    }
}
