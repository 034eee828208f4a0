/*
 * Fixes ZXing's generic barcode writer to produce UIImage results.
 */
using UIKit;
using ZXing;

namespace Ralmevik.iOS.Tools.Helpers.Zxing
{
    public class BarcodeWriter : BarcodeWriter<UIImage>, IBarcodeWriter
    {
    }
}
