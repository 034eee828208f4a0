/*
 * Drives one expandable credit-card row. Setup gives the edit and delete buttons borders and hides
 * the error label, and ApplyBindings ties labels, buttons and section visibility to a
 * CreditCardExpandableCellViewModel. IsExpanded reaches the cell through the Expanded setter,
 * which picks ToggleExpanded or ToggleCollapsed. ShowCVVViewVisibilty reaches it through ShowCVV,
 * which writes a static flag on CreditCardHeaderTableViewCell, so every header cell shares one
 * value. At the end of ApplyBindings the nested OptionTable is registered to dequeue
 * CreditCardHeaderTableViewCell rows under that class's Key.
 */
using UIKit;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.DataSource;
using Ralmevik.SAL.Entities.Profile;
using Ralmevik.SAL.Entities.Cart;
using Ralmevik.Core.Services;
using MvvmCross;
using FFImageLoading;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CreditCardExpandableTableViewCell")]
    public partial class CreditCardExpandableTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Both buttons get a 1-point border: edit in the Cart screen's dark color, delete in
        /// TermsTextColor. The error label starts hidden, and the ErrorText visibility binding in
        /// ApplyBindings can show it later.
        /// </summary>
        protected override void Setup()
        {

            EditButton.Layer.BorderWidth = 1;
            EditButton.Layer.BorderColor = Ralmevik.iOS.Config.AppColors.GetDarkColor(Ralmevik.iOS.Helpers.AppScreens.Cart,true).CGColor;

            DeleteButton.Layer.BorderWidth = 1;
            DeleteButton.Layer.BorderColor = Ralmevik.iOS.Config.AppColors.TermsTextColor().CGColor;

            ErrorMessage.Hidden = true;

        }

        /// <summary>
        /// These colors are assigned directly each time this runs, so they do not follow the view
        /// model.
        /// </summary>
        protected override void ApplyBindings()
        {
            CreditView.BackgroundColor = Ralmevik.iOS.Config.AppColors.SecondaryBackgroundColor();
            Title.TextColor = Ralmevik.iOS.Config.AppColors.PrimaryTextColor();
            Chevron.TintColor = Ralmevik.iOS.Config.AppColors.GetDarkColor(Ralmevik.iOS.Helpers.AppScreens.Cart);

            var set = this.CreateBindingSet<CreditCardExpandableTableViewCell, CreditCardExpandableCellViewModel>();

            // Title text is bound only when the CityState key exists. Without the key, Title gets
            // no binding and keeps whatever text it had. The localized string is the fallback used
            // when the Title path gives no value.
            if (LocalizedText.TryGetValue("CityState", out var cityStateLocalized))
                set.Bind(Title).For(v => v.Text).To(vm => vm.Title).WithFallback(cityStateLocalized);

            set.Bind(TotalAmount).For(v => v.Text).To(vm => vm.OrderTotal);

            // The same rule as Title applies here: a missing Edit key leaves EditButton without
            // EditButtonCommand.
            if (LocalizedText.TryGetValue("Edit", out var editLocalized))
                set.Bind(EditButton).To(vm => vm.EditButtonCommand).WithFallback(editLocalized);

            // A missing Delete key leaves DeleteButton without DeleteButtonCommand.
            if (LocalizedText.TryGetValue("Delete", out var deleteLocalized))
                set.Bind(DeleteButton).To(vm => vm.DeleteButtonCommand).WithFallback(deleteLocalized);

            // IsExpanded feeds CreditView, Chevron and AppleMessageView, each through its own
            // converter, so one flag changes all three.
            set.Bind(CreditView)
                .For("Visibility")
                .To(vm => vm.IsExpanded)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(Chevron)
                .For("Visibility")
                .To(vm => vm.IsExpanded)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToInvertedGoneConverter>();

            // The option table (the card's own rows) shows only while the card view does.
            set.Bind(OptionTable)
                .For("Visibility")
                .To(vm => vm.ShowCreditCardViewVisibility)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(AppleMessageView)
                .For("Visibility")
                .To(vm => vm.IsExpanded)
                .WithConversion<CreditCardExpandableTableViewCell.InverseBoolToGoneConverter>();

            set.Bind(ExpiredDateLabel)
                .For("Visibility")
                .To(vm => vm.IsExpired)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(EditStackView)
                .For("Visibility")
                .To(vm => vm.ShowEditViewVisibilty)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(ErrorMessage)
                .For(v => v.Text)
                .To(vm => vm.ErrorText);

            // Visibility is bound to the ErrorText string itself through BoolToGoneConverter, the
            // same source that fills the label's text.
            set.Bind(ErrorMessage)
                .For("Visibility")
                .To(vm => vm.ErrorText)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            // ShowEditViewVisibilty also drives EditStackView, CreditCardStackView, CardTypeLabel,
            // CardNumber and ExpiredCardLabel, so this one flag shows or hides the whole
            // card-detail block.
            set.Bind(TotalAmount).For("Visibility").To(vm => vm.ShowEditViewVisibilty).WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(CreditCardStackView)
                .For("Visibility")
                .To(vm => vm.ShowEditViewVisibilty)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Bind(CVVInfoButton).To(vm => vm.CVVInfoButtonCommand);

            // This binding targets Hidden rather than Visibility, and
            // BoolToInvertedVisibilityConverter turns ShowCVVViewVisibilty into the value Hidden
            // receives.
            set.Bind(CvvStackView)
                .For("Hidden")
                .To(vm => vm.ShowCVVViewVisibilty)
                .WithConversion<CreditCardExpandableTableViewCell.BoolToInvertedVisibilityConverter>();

            // Binding the cell itself makes every IsExpanded change call the Expanded setter
            // below.
            set.Bind(this)
                .For("Expanded")
                .To(vm => vm.IsExpanded);

            // Each ShowCVVViewVisibilty change passes through ShowCVV into the static header-cell
            // flag, so the last expandable cell to push a value decides it for all header rows.
            set.Bind(this)
                .For("ShowCVV")
                .To(vm => vm.ShowCVVViewVisibilty);

            set.Bind(CardTypeLabel).For(v => v.Text).To(vm => vm.CardType);
            set.Bind(CardTypeLabel).For("Visibility").To(vm => vm.ShowEditViewVisibilty).WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();
            set.Bind(CardNumber).For(v => v.Text).To(vm => vm.CardNumber);
            set.Bind(CardNumber).For("Visibility").To(vm => vm.ShowEditViewVisibilty).WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();
            // ExpiredCardLabel has two visibility bindings, one from ShowExpiryDate and one from
            // ShowEditViewVisibilty, and whichever source updates last sets it.
            set.Bind(ExpiredCardLabel).For("Visibility").To(vm => vm.ShowExpiryDate).WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();
            set.Bind(ExpiredCardLabel).For(v => v.Text).To(vm => vm.ExpirationDate);
            set.Bind(ExpiredCardLabel).For("Visibility").To(vm => vm.ShowEditViewVisibilty).WithConversion<CreditCardExpandableTableViewCell.BoolToGoneConverter>();

            set.Apply();

            // This runs after Apply, so the 100-point constant is set no matter what the bindings
            // push. LayoutIfNeeded then lays out OptionTable at once.
            HeightConstraint.Constant = 100;
            OptionTable.LayoutIfNeeded();
            // The header cell class is registered again each time bindings are applied, so
            // OptionTable can always dequeue rows by CreditCardHeaderTableViewCell.Key.
            OptionTable.RegisterClassForCellReuse(typeof(CreditCardHeaderTableViewCell), CreditCardHeaderTableViewCell.Key);

        }

        /// <summary>
        /// This property is write-only and serves as a binding target. True calls ToggleExpanded
        /// and false calls ToggleCollapsed, and every assignment runs one of them even when the
        /// value has not changed.
        /// </summary>
        public bool Expanded
        {
            set
            {
                if (value)
                {
                    ToggleExpanded();
                }
                else
                {
                    ToggleCollapsed();
                }
            }
        }

        /// <summary>
        /// This is write-only and stores the value in a static on CreditCardHeaderTableViewCell,
        /// not on this cell.
        /// </summary>
        public bool ShowCVV
        {
            set
            {
                CreditCardHeaderTableViewCell.ShowCvvField = value;
            }
        }

    }
}
