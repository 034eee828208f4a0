/*
 * Cell model for a price row. It holds a regular price and a promotional price as text, an Affirm
 * price as a number, flags for showing the Affirm and promo parts, and learn-more text.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells;

public class PromoPriceCellViewModel : BaseCellViewModel {
    private string _price;
    public string Price { private get; set; }

    private string _promoPrice;
    public string PromoPrice { private get; set; }

    private double _affirmPrice;
    public double AffirmPrice { private get; set; }

    private bool _showAffirm;
    public bool ShowAffirm { private get; set; }

    private bool _showPromoPrice;
    public bool ShowPromoPrice { private get; set; }

    public string LearnMoreText { get; }

    /// <summary>
    /// Both prices arrive as doubles, while Price and PromoPrice are held as strings and only
    /// AffirmPrice stays numeric.
    /// </summary>
    public PromoPriceCellViewModel(double price, double promotonalPrice) {
    }
}
