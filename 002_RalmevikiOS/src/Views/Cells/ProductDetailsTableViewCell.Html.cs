namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The details cell's HTML, shown in its web view.</summary>
    public partial class ProductDetailsTableViewCell
    {
        private string _html;

        public string Html
        {
            get => _html;
            set
            {
                _html = value;
                ProductDetailWebView.ProductDetails = value;
            }
        }
    }
}
