/*
 * Shows a line of policy text and two buttons. The buttons open the privacy policy and the terms
 * and conditions through commands on a PrivacyPolicyCellViewModel. Bindings also set the
 * background colour and, through the Selectable property, whether the row highlights when touched.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;


namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register gives the nib this name for instantiating the class.
    /// </summary>
    [Register("PrivacyPolicyTableViewCell")]
    public class PrivacyPolicyTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Key for registering Nib with a table and dequeuing this cell.
        /// </summary>
        public static readonly NSString Key = new NSString("PrivacyPolicyTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Loaded once and shared by every instance.
        /// </summary>
        static PrivacyPolicyTableViewCell()
        {
            Nib = UINib.FromName("PrivacyPolicyTableViewCell", NSBundle.MainBundle);
        }

        /// <summary>
        /// The policy text is the label; the two buttons run the view model's privacy policy and
        /// terms and conditions commands.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = this.CreateBindingSet<PrivacyPolicyTableViewCell, Ralmevik.Core.ViewModels.Cells.PrivacyPolicyCellViewModel>();
            set.Bind(ConditionsButton).To(vm => vm.TermsAndConditionCommand);
            set.Bind(policyButton).To(vm => vm.PrivacyPolicyCommand);
            set.Bind(PolicyLabel).To(vm => vm.PolicyText).OneWay();
            set.Bind(this).For(x => x.Selectable).To(vm => vm.Selectable);
            // StringToCGColorValueConverter turns the view model's colour value into what
            // BackgroundColor accepts.
            set.Bind(this).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<StringToCGColorValueConverter>();
            set.Apply();
            // The button titles are set once from the app's strings, not bound, so later
            // view-model changes do not affect them.
            ConditionsButton.SetTitle(Ralmevik.Core.Tools.Strings.App_Terms_and_Conditions, UIControlState.Normal);
            policyButton.SetTitle(Ralmevik.Core.Tools.Strings.Privacy_and_Security_Policies, UIControlState.Normal);
        }
        /// <summary>A row that is not selectable shows no highlight when touched.</summary>
        public bool Selectable
        {
            // Any selection style other than None counts as selectable.
            get => SelectionStyle != UITableViewCellSelectionStyle.None;
            // Example: binding false sets None, and the getter then reads false; binding true sets
            // Default.
            set => SelectionStyle = value ? UITableViewCellSelectionStyle.Default : UITableViewCellSelectionStyle.None;
        }

        [Outlet]
        UIButton ConditionsButton { get; set; }

        [Outlet]
        UIButton policyButton { get; set; }

        [Outlet]
        UILabel PolicyLabel { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it.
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
