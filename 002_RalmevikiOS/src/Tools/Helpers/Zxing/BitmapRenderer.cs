using UIKit;
using ZXing.Rendering;

namespace Ralmevik.iOS.Tools.Helpers.Zxing
{
    /// <summary>
    /// Renders ZXing barcode matrices as UIImage; it declares no members.
    /// </summary>
    public class BitmapRenderer : IBarcodeRenderer<UIImage>
    {
    }
}
