/*
 * Checkout row with one title label bound to a CheckoutPlainTextCellViewModel's Title.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Checkout row showing a single title label.
/// </summary>
[Register(nameof(CheckoutPlainTextTableViewCell))]
public class CheckoutPlainTextTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        // The label is bound only once Apply runs. From then on it follows Title as the view model
        // reports changes.
        var set = this.CreateBindingSet<CheckoutPlainTextTableViewCell, Ralmevik.Core.ViewModels.Cells.CheckoutPlainTextCellViewModel>();
        set.Bind(Title).To(vm => vm.Title);
        set.Apply();
    }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Disposes the title label and clears it; the null check makes a repeat call harmless.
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
