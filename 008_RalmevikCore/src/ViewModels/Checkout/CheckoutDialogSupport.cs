using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// The keyboard a checkout dialog's entry asks for.
    /// </summary>
    public enum EntryKeyboardType
    {
        Default,
        NumbersAndPunctuation,
    }

    /// <summary>
    /// The keyboard a checkout dialog's entry asks for.
    /// </summary>
    public enum ETKeyBoardType
    {
        Default,
        Number,
        Phone,
    }
}

namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// How an order's address is fulfilled.
    /// </summary>
    public enum FfmTypeEnum
    {
        Shipping,
        Pickup,
    }
}

namespace Ralmevik.Core.Tools
{
    /// <summary>
    /// Texts of the checkout shipping page.
    /// </summary>
    public static class StringConstants
    {
        public static string CHECKOUT_SHIPPINGPAGE_FOOTER2 => Strings.Apt_Suite_Other;
    }

    /// <summary>
    /// Texts of the shipping address dialog's store-change question.
    /// </summary>
    public static class CheckoutDialogStrings
    {
        extension(Strings strings)
        {
            public string StoreChange => "Change Store";
            public string StoreChangeDesc => "This address is served by another store. Change your store to it?";
            public string StoreChangeYes => "Yes";
            public string StoreChangeNo => "No";
        }
    }

    /// <summary>
    /// The checkout dialogs' confirm question, asked through the navigation service.
    /// </summary>
    public static class CheckoutDialogNavigation
    {
        /// <summary>
        /// Asks the question; the answer runs <paramref name="onYes"/> or <paramref name="onNo"/>.
        /// </summary>
        public static async System.Threading.Tasks.Task GoToCheckoutListPopUp(this MvvmCross.Navigation.IMvxNavigationService navigationService, string title, string message, string yesText, string noText, ButtonStyle yesStyle, System.Func<System.Threading.Tasks.Task> onYes, System.Func<System.Threading.Tasks.Task> onNo)
        {
            var yes = await MvvmCross.Mvx.IoCProvider.Resolve<Acr.UserDialogs.IUserDialogs>().ConfirmAsync(message, title, yesText, noText);
            await (yes ? onYes() : onNo());
        }
    }

    /// <summary>
    /// Text style helpers of the dialog headers.
    /// </summary>
    public static class LesUtils
    {
        /// <summary>Headings (H1 to H4) and the bold body styles are bold; the rest regular.</summary>
        public static TextStyleEnum ConvertTextStyleToTextStyleEnum(TextStyle textStyle)
        {
            switch (textStyle)
            {
                case TextStyle.H1:
                case TextStyle.H2:
                case TextStyle.H3:
                case TextStyle.H4:
                case TextStyle.B1Bold:
                case TextStyle.B2Bold:
                case TextStyle.B3Bold:
                    return TextStyleEnum.Bold;
                default:
                    return TextStyleEnum.Regular;
            }
        }
    }
}
