/*
 * One-way "InputType" binding on UITextField that passes a TextInputType value to the field's
 * UpdateInputType extension. Any exception is logged instead of being thrown.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Logging;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class UITextFieldInputTypeBinding :
            BaseMvxTargetBinding<UITextField>
    {
        public UITextFieldInputTypeBinding(UITextField textfield) : base(textfield)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UITextField>(
                "InputType",
               (textfield) => new UITextFieldInputTypeBinding(textfield));
        }

        public override void SetValue(object value)
        {
            try
            {
                // Values that are not a TextInputType, including null, are ignored.
                if (this.Target != null && value is TextInputType type)
                {
                    this.Target.UpdateInputType(type);
                }
            }
            catch (Exception ex)
            {
                // Any exception from UpdateInputType is logged and swallowed, so the binding
                // engine never sees it.
                LoggerService.Error("UITextFieldInputTypeBinding SetValue",ex);
            }
        }
    }
}
