/*
 * Shows order terms text in an HTML-capable text view under a title, hiding a second subscription
 * text view while still binding it. Both alias names refer to the same cell view-model type, so
 * the two binding sets and the two title bindings all read one view model's Description and Title.
 */
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Infrastructure;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using OrderTermsAndConditionsViewModel = Ralmevik.Core.ViewModels.Cells.OrderSummaryTermsAndConditionsCellViewModel;
using OrderTermsAndConditionsSubscriptionViewModel = Ralmevik.Core.ViewModels.Cells.OrderSummaryTermsAndConditionsCellViewModel;

namespace Ralmevik.iOS.Views.Cells;
public partial class OrderSummaryTermsAndConditionsTableViewCell : BaseTableViewCell
{
    protected override void Setup()
    {
        base.Setup();

        ApplyStyles(DescriptionTextView);
        // This version's summary has no subscription terms of their own.
        SubscriptionDescriptionTextView.Hidden = true;
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var descriptionSet = this.CreateBindingSet<OrderSummaryTermsAndConditionsTableViewCell, OrderTermsAndConditionsViewModel>();
        descriptionSet.BindEditableHtmlTextTraditional(DescriptionTextView, Converters.Zero, x => x.Description);

        var subscriptionDescriptionSet = this.CreateBindingSet<OrderSummaryTermsAndConditionsTableViewCell, OrderTermsAndConditionsSubscriptionViewModel>();
        subscriptionDescriptionSet.BindEditableHtmlTextTraditional(SubscriptionDescriptionTextView, Converters.Zero, x => x.Description);

        this.CreateBinding(TitleLabel).For(v => v.Text).To((OrderTermsAndConditionsSubscriptionViewModel vm) => vm.Title).Apply();
        this.CreateBinding(TitleLabel).For(v => v.Text).To((OrderTermsAndConditionsViewModel vm) => vm.Title).Apply();


        // Neither set binds anything until Apply is called here; the two title bindings above
        // already took effect through their own Apply calls.
        descriptionSet.Apply();
        subscriptionDescriptionSet.Apply();
    }
}
