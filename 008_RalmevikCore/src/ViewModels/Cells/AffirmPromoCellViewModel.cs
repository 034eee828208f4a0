/*
 * Holds a total price and an optional background colour for a promotional row, plus a learn-more
 * label read from the string resources by key. Price and PromoPrice are write-only aliases that
 * copy into Name and Description.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AffirmPromoCellViewModel : BaseCellViewModel
    {
        string _perMonthKey = "text_Shop_AffirmPromoCell_Per_Month";
        string _aprMinKey = "text_Shop_AffirmPromoCell_APR_Min";
        private double _affirmPrice;

        // The price and the promotional price as the row tells them.
        public string Name { get; private set; }

        public string Description { get; private set; }

        private static string GetLanguageForSelectedKey(string key) => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key);

        /// <summary>
        /// Write-only: the value lands in Name, an auto-property, so no change is raised and a view
        /// already bound keeps the old text.
        /// </summary>
        public string Price
        {
            set => Name = value;
        }


        public string PromoPrice
        {
            set => Description = value;
        }

        public double AffirmPrice { get => _affirmPrice; set => RaiseAndSetIfChanged(ref _affirmPrice, value); }

        public string LearnMoreText
        {
            get => GetLanguageForSelectedKey("text_Shop_AffirmPromoCell_Learn_More_Link");
        }

        /// <summary>
        /// Without bgColor the row gets Color's default, which equals Color.Empty.
        /// </summary>
        public AffirmPromoCellViewModel(double totalPrice, System.Drawing.Color bgColor = default)
        {
            BackgroundColor = bgColor;
            AffirmPrice = totalPrice;
        }


    }
}
