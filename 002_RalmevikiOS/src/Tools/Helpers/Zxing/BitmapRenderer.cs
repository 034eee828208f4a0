/*
 * Turns a ZXing bit matrix into a UIImage. The three-argument Render passes null options to the
 * four-argument one, which draws without reading the options.
 */
using CoreGraphics;
using UIKit;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace Ralmevik.iOS.Tools.Helpers.Zxing
{
    /// <summary>
    /// Renders ZXing barcode matrices as UIImage: one filled point for each dark module.
    /// </summary>
    public class BitmapRenderer : IBarcodeRenderer<UIImage>
    {
        public UIImage Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public UIImage Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            // The image context has scale 1 and is not opaque. A 25 by 25 matrix therefore gives a
            // 25 by 25 pixel image, and modules that are not filled stay transparent.
            UIGraphics.BeginImageContext(new CGSize(matrix.Width, matrix.Height));
            var context = UIGraphics.GetCurrentContext();
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    if (matrix[x, y])
                        context.FillRect(new CGRect(x, y, 1, 1));
            var image = UIGraphics.GetImageFromCurrentImageContext();
            UIGraphics.EndImageContext();
            return image;
        }
    }
}
