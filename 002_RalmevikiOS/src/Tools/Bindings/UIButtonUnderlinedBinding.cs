/*
 * One-way "IsUnderlined" binding on UIButton: a true value swaps the title label's text for an
 * underlined attributed copy of the current title.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Logging;
using MvvmCross.Binding.Bindings.Target.Construction;
using System;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class UIButtonUnderlinedBinding :
            BaseMvxTargetBinding<UIButton>
    {
        public UIButtonUnderlinedBinding(UIButton button) : base(button)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIButton>(
                "IsUnderlined",
               (button) => new UIButtonUnderlinedBinding(button));
        }

        public override void SetValue(object value)
        {
            try
            {
                if (this.Target != null && value != null)
                {
                    // A value that is not a bool throws an InvalidCastException here, which the
                    // catch below logs.
                    var isUnderlined = (bool)value;
                    // A false value does not remove an underline that was applied earlier, and a
                    // button without title text is skipped.
                    if (isUnderlined && this.Target.TitleLabel?.Text != null)
                        this.Target.TitleLabel.AttributedText = NSExtensions.GetUnderlineString(this.Target.TitleLabel.Text);
                    
                }
            }
            catch (Exception ex)
            {
                LoggerService.Error("UIButtonUnderlinedBinding SetValue",ex);
            }
        }
    }
}
