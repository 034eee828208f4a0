using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Infrastructure;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;
public partial class OrderSummaryTermsAndConditionsTableViewCell : BaseTableViewCell
{
    protected override void Setup()
    {
        base.Setup();

        // The description is read-only text; SubscriptionDescriptionTextView is left with its
        // storyboard appearance.
        DescriptionTextView.Editable = false;
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        // This version has one terms model (no subscription terms), so the subscription text
        // stays empty.
        var descriptionSet = this.CreateBindingSet<OrderSummaryTermsAndConditionsTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderSummaryTermsAndConditionsCellViewModel>();
        descriptionSet.Bind(DescriptionTextView).To(x => x.Description);
        descriptionSet.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
        descriptionSet.Apply();
    }
}
