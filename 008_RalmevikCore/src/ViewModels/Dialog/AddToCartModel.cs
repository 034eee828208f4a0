/*
 * Navigation parameter for AddedToCartDialogViewModel, carrying a Product and a ProductItem
 * together.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class AddToCartModel
    {
        public ProductItem ProductItem { get; set; }

        public Product Product { get; set; }
    }
}
