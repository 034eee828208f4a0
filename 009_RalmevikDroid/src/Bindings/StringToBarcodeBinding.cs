/*
 * Renders a bound string as a CODE_128 barcode in an ImageView through a one-way "Barcode"
 * binding. SetValue cleans the text, and EncodeTextToImage has ZXing build a bit matrix that is
 * copied cell by cell into a black-and-white bitmap.
 */
using System;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZXing;
using ZXing.Common;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace Ralmevik.Droid.Bindings
{
    public class StringToBarcodeBinding : MvxTargetBinding
    {
        protected ImageView ImageView => (ImageView) Target;

        public StringToBarcodeBinding(ImageView imageView) : base(imageView)
        {
        }

        public override Type TargetType => typeof (string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>("Barcode", target => new StringToBarcodeBinding(target)));
        }

        public override void SetValue(object value)
        {
            // Any value is converted with ToString. Null or empty text returns early and leaves
            // the previous barcode showing.
            var barcodeValue = value?.ToString();

            if (ImageView == null || string.IsNullOrEmpty(barcodeValue))
            {
                return;
            }

            // Strips every '#', so "12#34" is encoded as "1234".
            barcodeValue = barcodeValue.Replace("#", "");

            ImageView.SetImageBitmap(EncodeTextToImage(barcodeValue));
        }

        private Bitmap EncodeTextToImage(string value)
        {
            var barcodeWriter = new BarcodeWriterPixelData {Format = BarcodeFormat.CODE_128};

            var bitMatrix = barcodeWriter.Encode(value);
            var width = bitMatrix.Width;
            var height = bitMatrix.Height;
            var pixels = new int[width * height];
            // Copies in row-major order: cell (j, i) goes to index i * width + j, so in a matrix
            // 200 wide, cell (5, 2) lands at 405.
            for (var i = 0; i < height; i++) {
                var offset = i * width;
                for (var j = 0; j < width; j++) {
                    pixels[offset + j] = bitMatrix[j, i] ? Color.Black.ToArgb() : Color.White.ToArgb();
                }
            }

            var finalBitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            // The stride equals width because the array has no padding between rows.
            finalBitmap.SetPixels(pixels, 0, width, 0, 0, width, height);

            return finalBitmap;
        }
    }
}
