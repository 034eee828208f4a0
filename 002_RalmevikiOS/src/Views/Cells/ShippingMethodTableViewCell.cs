/*
 * Shows one shipping option row with an underlined title, a price text and a radio image that
 * reflects whether the option is selected. The static constructor loads the cell's nib from the
 * main bundle once for the type. Setup turns off the base cell's top border. ApplyBindings waits
 * with DelayBind until a binding context exists. It then binds the title and price text, turns
 * IsSelected into a radio image, and makes a tap on the title run the view model's shipping-info
 * command.
 */
#region

using System;
using System.Runtime.CompilerServices;
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.MvxConverters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.Cells.Checkout;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using UIKit;
using ShippingMethodsOptionsCellViewModel = Ralmevik.Core.ViewModels.Cells.ShippingMethodCellViewModel;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(ShippingMethodTableViewCell))]
public class ShippingMethodTableViewCell : BaseTableViewCell
{
    #region Construction

    /// <summary>
    /// Shared by every instance and loaded once, in the static constructor, from the nib named
    /// after the class.
    /// </summary>
    public static readonly UINib Nib;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ShippingMethodTableViewCell()
    {
        Nib = UINib.FromName(nameof(ShippingMethodTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Properties

    [Outlet]
    UILabel PriceLabel { get; set; }

    [Outlet]
    UIImageView RadioButtonImage { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        AddTopBorder = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // DelayBind runs this lambda only once the data context is set, so the underline and the
        // binding set attach to a cell that already has its view model.
        this.DelayBind(() =>
        {
            // The underlined text is built from whatever the label holds at this moment, before
            // the Name binding below has been applied.
            TitleLabel.AttributedText = new NSAttributedString(TitleLabel.Text, new UIStringAttributes
            {
                UnderlineStyle = NSUnderlineStyle.Single
            });
            var set = this.CreateBindingSet<ShippingMethodTableViewCell, ShippingMethodsOptionsCellViewModel>();
            set
                .CreateInlineBinding(TitleLabel, button => button.Text, viewModel => viewModel.Name)
                .CreateInlineBinding(PriceLabel, button => button.Text, viewModel => viewModel.Description)
                .CreateBinding(RadioButtonImage).For(targ => targ.Image).To(viewModel => viewModel.IsSelected)
                .WithConversion<SelectRadioButtonValueConverter>()
                .CreateBinding(TitleLabel.GetTapGestureRecognizer()).For(ges => ges.WeakBindCommand).To<ShippingMethodsOptionsCellViewModel>(vm => vm.OnShippingMethodInfoRequestCommand)
                .Apply();
        });
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
