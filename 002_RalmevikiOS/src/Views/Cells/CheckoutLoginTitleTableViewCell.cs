/*
 * Checkout cell that shows one title label bound to a CheckoutLoginTitleCellViewModel.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Sign-in title row in checkout: its title label.
/// </summary>
[Register(nameof(CheckoutLoginTitleTableViewCell))]
public class CheckoutLoginTitleTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        // Nothing is bound until Apply runs. After that, the label follows the view model's Title.
        var set = this.CreateBindingSet<CheckoutLoginTitleTableViewCell, Ralmevik.Core.ViewModels.Cells.CheckoutLoginTitleCellViewModel>();
        set.Bind(Title).To(vm => vm.Title);
        set.Apply();
    }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Disposes the title label and clears it; the null check makes a repeat call skip it.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
