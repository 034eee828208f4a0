/*
 * Named colors for the shared core, as System.Drawing.Color values. Each property getter calls
 * Color.FromArgb on every read and returns a fresh value. The three-argument overload takes red,
 * green and blue and fixes alpha at 255. Apart from Clear, only Azure25, ProgressBackground and
 * IndicatorGray use the four-argument form and are translucent. Gold alone is a static field, set
 * once when the class is first used, rather than a getter. Several names hold identical RGB
 * values, and gradients are built from two entries: a GradientBeginColor and a GradientEndColor
 * with the same prefix.
 */
using System.Drawing;

namespace Ralmevik.Core.Tools.Constants
{
    public static class Colors
    {
        /// <summary>
        /// The three-argument overload makes this opaque black. IndicatorGray starts from the same
        /// zeros but passes them as the four-argument (alpha, red, green, blue) form.
        /// </summary>
        public static Color Black { get => Color.FromArgb(0, 0, 0); }
        public static Color StatusRed { get => Color.FromArgb(206, 11, 36); }
        public static Color AppleGreen { get => Color.FromArgb(126, 211, 33); }
        public static Color DarkGrassGreen { get => Color.FromArgb(65, 117, 5); }
        public static Color PeacockBlue { get => Color.FromArgb(0, 83, 159); }
        public static Color Azure { get => Color.FromArgb(0, 174, 231); }
        public static Color AzureDark { get => Color.FromArgb(0, 136, 193); }
        /// <summary>
        /// The four-argument FromArgb takes red, green, blue and then alpha here? No:
        /// System.Drawing's four-int overload is (alpha, red, green, blue), so this is alpha 64 with
        /// R=0, G=174, B=231, which is azure at about quarter opacity.
        /// </summary>
        public static Color Azure25 { get => Color.FromArgb(64, 0, 174, 231); }
        public static Color White { get => Color.FromArgb(255, 255, 255); }
        /// <summary>
        /// Color.Transparent is a named known color with alpha 0. Color equality also compares
        /// known-color state, so == against a FromArgb color with the same ARGB is false; compare
        /// ToArgb() values when matching by value.
        /// </summary>
        public static Color Clear { get => Color.Transparent; }
        public static Color LightGrayBackgroundColor { get => Color.FromArgb(242, 243, 244); }
        public static Color WarmGrey { get => Color.FromArgb(155, 155, 155); }
        public static Color Grey238 { get => Color.FromArgb(238, 238, 238); }
        public static Color Grey200 { get => Color.FromArgb(200, 200, 200); }

        /// <summary>
        /// These plain swatches share prefixes with the gradient pairs further down, but none of
        /// them is built from those pairs.
        /// </summary>
        public static Color PHOrange { get => Color.FromArgb(255, 127, 106); }
        public static Color TACGreen { get => Color.FromArgb(148, 214, 116); }
        public static Color CYAOrange { get => Color.FromArgb(255, 155, 60); }
        public static Color FACPurple { get => Color.FromArgb(220, 180, 255); }
        public static Color TDSBlue { get => Color.FromArgb(120, 178, 234); }
        public static Color ALKGreen { get => Color.FromArgb(88, 165, 142); }
        public static Color FEBlue { get => Color.FromArgb(129, 137, 156); }
        public static Color CUBlue { get => Color.FromArgb(91, 126, 224); }
        public static Color PHOYellow { get => Color.FromArgb(214, 211, 136); }
        public static Color CHPurple { get => Color.FromArgb(185, 94, 140); }
        public static Color SaltGrey { get => Color.FromArgb(209, 209, 209); }
        public static Color BromineRed { get => Color.FromArgb(223, 127, 121); }
        public static Color BiguanideGreen { get => Color.FromArgb(116, 154, 115); }

        public static Color Scarlet { get => Color.FromArgb(208, 2, 27); }
        public static Color CoolGrey { get => Color.FromArgb(138, 151, 155); }

        public static Color HintTextColor { get => Color.FromArgb(192, 199, 201); }
        public static Color DarkGrey { get => Color.FromArgb(74, 74, 74); }
        public static Color MediumPink { get => Color.FromArgb(240, 93, 122); }
        public static Color LightGrayBorderColor { get => Color.FromArgb(215, 216, 217); }
        /// <summary>
        /// Same RGB as DarkGrey, (74, 74, 74); the two names give equal values.
        /// </summary>
        public static Color GreyishBrown { get => Color.FromArgb(74, 74, 74); }
        public static Color IdealGreen { get => Color.FromArgb(184, 233, 134); }
        public static Color GradientBlue { get => Color.FromArgb(0, 172, 255); }
        public static Color MyStoreGreen { get => Color.FromArgb(0, 194, 199); }
        public static Color Cerulean { get => Color.FromArgb(0, 162, 215); }
        public static Color PaleGrey { get => Color.FromArgb(223, 227, 233); }
        /// <summary>
        /// Four-argument FromArgb is (alpha, red, green, blue): alpha 100 with R=255, G=255, B=255,
        /// a translucent white.
        /// </summary>
        public static Color ProgressBackground { get => Color.FromArgb(100, 255, 255, 255); }
        /// <summary>
        /// Same RGB as CHPurple, (185, 94, 140).
        /// </summary>
        public static Color DuskyRose { get => Color.FromArgb(185, 94, 140); }
        public static Color DarkGreyText { get => Color.FromArgb(142, 155, 159); }

        /// <summary>
        /// Each Begin color here pairs with the End color of the same prefix below, for example PH
        /// runs from (255, 201, 129) to (246, 85, 134). The ALK pair is spelled ALKradient in both
        /// halves.
        /// </summary>
        public static Color PHGradientBeginColor { get => Color.FromArgb(255, 201, 129); }
        public static Color FACGradientBeginColor { get => Color.FromArgb(239, 233, 226); }
        public static Color ALKradientBeginColor { get => Color.FromArgb(223, 212, 145); }
        public static Color CYAGradientBeginColor { get => Color.FromArgb(255, 187, 111); }
        public static Color TDSGradientBeginColor { get => Color.FromArgb(211, 211, 211); }
        public static Color TACGradientBeginColor { get => Color.FromArgb(243, 247, 129); }
        public static Color CUGradientBeginColor { get => Color.FromArgb(203, 255, 222); }
        public static Color FEGradientBeginColor { get => Color.FromArgb(249, 252, 255); }
        public static Color PHOGradientBeginColor { get => Color.FromArgb(214, 211, 136); }
        /// <summary>
        /// CH and InStore begin on the same (107, 174, 216), which is also TDSGradientEndColor.
        /// </summary>
        public static Color CHGradientBeginColor { get => Color.FromArgb(107, 174, 216); }
        public static Color InStoreGradientBeginColor { get => Color.FromArgb(107, 174, 216); }
        public static Color DefaultGradientBeginColor { get => Color.FromArgb(255, 255, 255); }

        public static Color PHGradientEndColor { get => Color.FromArgb(246, 85, 134); }
        public static Color FACGradientEndColor { get => Color.FromArgb(175, 114, 169); }
        public static Color ALKradientEndColor { get => Color.FromArgb(55, 137, 144); }
        public static Color CYAGradientEndColor { get => Color.FromArgb(213, 0, 138); }
        public static Color TDSGradientEndColor { get => Color.FromArgb(107, 174, 216); }
        public static Color TACGradientEndColor { get => Color.FromArgb(52, 152, 71); }
        public static Color CUGradientEndColor { get => Color.FromArgb(91, 126, 224); }
        /// <summary>
        /// Differs from FEBlue only in green (136 here, 137 there), so the two are not equal
        /// colors.
        /// </summary>
        public static Color FEGradientEndColor { get => Color.FromArgb(129, 136, 156); }
        public static Color PHOGradientEndColor { get => Color.FromArgb(39, 129, 176); }
        public static Color CHGradientEndColor { get => Color.FromArgb(152, 52, 105); }
        public static Color InStoreGradientEndColor { get => Color.FromArgb(152, 52, 105); }
        public static Color DefaultGradientEndColor { get => Color.FromArgb(187, 187, 187); }

        public static Color RewardGradientStartColor { get => Color.FromArgb(0, 200, 255); }

        public static Color AquaMarine { get => Color.FromArgb(80, 227, 194); }

        /// <summary>
        /// Same RGB as AppleGreen, (126, 211, 33).
        /// </summary>
        public static Color HomeTestIdealGreen { get => Color.FromArgb(126, 211, 33); }
        public static Color HomeTestNotIdealRed { get => Color.FromArgb(239, 93, 121); }

        public static Color WeirdGreen { get => Color.FromArgb(76, 217, 100); }
        /// <summary>
        /// Same RGB as HintTextColor, (192, 199, 201).
        /// </summary>
        public static Color Silver { get => Color.FromArgb(192, 199, 201); }
        /// <summary>
        /// Four-argument form: alpha 30 over black (0, 0, 0), a faint dark overlay rather than an
        /// opaque gray.
        /// </summary>
        public static Color IndicatorGray { get => Color.FromArgb(30, 0, 0, 0); }
        public static Color TitleBlue { get => Color.FromArgb(51, 63, 82); }
        /// <summary>
        /// Same RGB as TitleBlue, (51, 63, 82).
        /// </summary>
        public static Color DarkBlue { get => Color.FromArgb(51, 63, 82); }

        public static Color DisableGray { get => Color.FromArgb(241, 244, 248); }
        public static Color ProgressBarBackground { get => Color.FromArgb(226, 231, 238); }

        public static Color AvailableGreen { get => Color.FromArgb(62, 134, 53); }
        public static Color AvailableRed { get => Color.FromArgb(225, 31, 39); }

        public static Color WaterLinkNotConnected { get => Color.FromArgb(237, 53, 36); }
        public static Color WaterLinkConnected { get => Color.FromArgb(109, 191, 103); }

        public static Color CircularProgress { get => Color.FromArgb(0, 171, 232); }

        public static Color RoundedHeaderText { get => Color.FromArgb(0, 82, 159); }
        /// <summary>
        /// Unlike the other members, this is a field rather than a getter, so it is evaluated once
        /// and every reader sees that one stored value.
        /// </summary>
        public static Color Gold = Color.FromArgb(247, 181, 0);

    }
}
