/*
 * One-way "Barcode" binding on a UIImageView: a non-empty string value is passed to the view's
 * QrCodeScan extension.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Logging;
using System;
using MvvmCross.Binding.Bindings.Target.Construction;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class StringToBarcodeBinding : BaseMvxTargetBinding<UIImageView>
    {
        public StringToBarcodeBinding(UIImageView target) : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIImageView>("Barcode", (target) => new StringToBarcodeBinding(target));
        }

        public override void SetValue(object value)
        {
            try
            {
                if (this.Target != null)
                {
                    string text = value as string;
                    // Null, empty and non-string values leave the image view untouched.
                    if (!string.IsNullOrEmpty(text))
                    {
                        Target.QrCodeScan(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure inside QrCodeScan is logged and swallowed, so it never reaches the
                // binding engine.
                LoggerService.Error("StringToBarcodeBinding",ex);
            }
        }
    }
}
