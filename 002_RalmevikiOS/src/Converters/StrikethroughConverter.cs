/*
 * Non-generic MvvmCross value converter whose only member is a private helper,
 * SetStrikethroughStyle, which takes a mutable attributed string and a range; the helper has no
 * statements, so the converter applies no styling of its own.
 */
using UIKit;
using MapKit;
using Ralmevik.Core.ViewModels;
using MvvmCross.Converters;
using Ralmevik.DTO.FromResponse;
using Ralmevik.DTO.Sos.Store;
using Ralmevik.Core.Tools.Enums;
using ValvoDor.iOS;
using Ralmevik.DTO.Request;
using Ralmevik.DTO.Sos.Checkout;
using Ralmevik.DTO.Sos.Cart;
using Ralmevik.DTO.FromResponse.SOS;
using Ralmevik.DTO.FromResponse.SOS.Category;
using Ralmevik.DTO.FromResponse.SOS.Product;
using Ralmevik.DTO.Sos.Product;
using Foundation;
using Ralmevik.Core.Tools;

namespace Ralmevik.iOS.Converters
{
    public class StrikethroughConverter : MvxValueConverter
    {
        #region Helpers

        void SetStrikethroughStyle(NSMutableAttributedString attributedString, NSRange range)
        {
        }

        #endregion
    }
}
