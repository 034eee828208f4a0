using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using UIKit;


namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell with terms and privacy links shown as buttons and a line of policy text.
    /// </summary>
    [Register("PrivacyPolicyTableViewCell")]
    public class PrivacyPolicyTableViewCell : BaseTableViewCell
    {
        public static readonly NSString Key = new NSString("PrivacyPolicyTableViewCell");
        public static readonly UINib Nib;

        static PrivacyPolicyTableViewCell()
        {
            Nib = UINib.FromName("PrivacyPolicyTableViewCell", NSBundle.MainBundle);
        }

        /// <summary>
        /// The button titles are attributed strings built by AttributedStringConverter from the
        /// view-model text.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<PrivacyPolicyTableViewCell, PrivacyPolicyTableViewCellModel>();

            set.Bind(ConditionsButton).To(vm => vm.ConditionsText).WithConversion<AttributedStringConverter>();
            set.Bind(policyButton).To(vm => vm.PolicyText).WithConversion<AttributedStringConverter>();
            set.Bind(PolicyLabel).To(vm => vm.PolicySubText).OneWay();
            // Whether the cell can be selected is decided by the view model through this binding.
            set.Bind(this).For(x => x.Selectable).To(vm => vm.Selectable);
            set.Bind(this).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<StringToCGColorValueConverter>();

            set.Apply();
        }

        [Outlet]
        UIButton ConditionsButton { get; set; }

        [Outlet]
        UIButton policyButton { get; set; }

        [Outlet]
        UILabel PolicyLabel { get; set; }

        /// <summary>
        /// Disposes each outlet and sets it to null so a repeated call is harmless.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ConditionsButton != null)
            {
                ConditionsButton.Dispose();
                ConditionsButton = null;
            }

            if (policyButton != null)
            {
                policyButton.Dispose();
                policyButton = null;
            }

            if (PolicyLabel != null)
            {
                PolicyLabel.Dispose();
                PolicyLabel = null;
            }
        }
    }
}
