/*
 * Builds a list cell for one product, from either a product item paired with its catalog product
 * or a search suggestion. It copies the name, image link and id, and holds layout settings for the
 * view: a separator flag, top and bottom corner radii, a margin value and a fill color. The pickup
 * status text and its color are set by the caller after construction.
 */
using System.Collections.Generic;
using System.Drawing;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells {
  public class PickupStatusProductCellViewModel : BaseCellViewModel {

    private SearchSuggestion _suggestion;
    private string _productName;
    private string _productImage;
    private string _pickupStatus;
    private Color _pickupStatusColor;
    private string _productId;
    private bool _showSeparator;
    private int _bottomCornerRadius;
    private int _topCornerRadius;
    private int _needMargin;
    private Color _fillColor;

    public SearchSuggestion Suggestion { get; set; }
    public string ProductName { get; set; }
    public string ProductImage { get; set; }
    public string PickupStatus { get; set; }
    public Color PickupStatusColor { get; set; }
    public string ProductId { get; set; }


    public bool ShowSeparator { get; set; }


    public int BottomCornerRadius { get; set; }

    public int TopCornerRadius { get; set; }

    public int NeedMargin { get; set; }

    public Color FillColor { get; set; }

    /// <summary>
    /// The two sides are preferred in opposite orders. The name comes from the Product first and
    /// the item second, while the id takes the item's ProductId first and then Product.Id. If both
    /// Key and Value are null, every copied value is null, yet the separator is still shown.
    /// </summary>
    public PickupStatusProductCellViewModel(KeyValuePair<ProductItem, Product> pair) {
      ProductName = pair.Value?.Name ?? pair.Key?.ProductName;
      ProductImage = pair.Value?.ToImageLink();
      ProductId = pair.Key?.ProductId ?? pair.Value?.Id;
      ShowSeparator = true;

    }

    /// <summary>
    /// A null suggestedProduct or a null Image leaves the name, image and id null. The separator
    /// defaults to shown and both radii default to 0 unless the caller passes them.
    /// </summary>
    public PickupStatusProductCellViewModel(SearchSuggestion searchSuggestion, SuggestedProduct suggestedProduct, bool showSeparator = true, int topCornerRadius = 0, int bottomCornerRadius = 0) {
      Suggestion = searchSuggestion;
      ProductName = suggestedProduct?.ProductName;
      ProductImage = suggestedProduct?.Image?.Link;
      ProductId = suggestedProduct?.ProductId;
      ShowSeparator = showSeparator;
      TopCornerRadius = topCornerRadius;
      BottomCornerRadius = bottomCornerRadius;

    }




  }
}
