using MvvmCross.Commands;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Sign-up consent text. The two links are served by commands supplied by the owning screen.
    /// </summary>
    public class PrivacyPolicyCellViewModel : BaseCellViewModel
    {
        private string _policyText;


        public string PolicyText
        {
            get { return _policyText; }
            set { SetProperty(ref _policyText, value); }
        }

        public IMvxCommand PrivacyPolicyCommand { get; set; }

        public IMvxCommand TermsAndConditionCommand { get; set; }

        /// <summary>Whether a tap on the row selects it; the links are the buttons, so it does not.</summary>
        public bool Selectable { get; set; }

        /// <summary>The row's colour as a hex text ("#RRGGBB"); none keeps the layout's.</summary>
        public string BackgroundColor { get; set; }

        public PrivacyPolicyCellViewModel(IMvxCommand privacyPolicyCommand, IMvxCommand termsAndConditionCommand)
        {
            PrivacyPolicyCommand = privacyPolicyCommand;
            TermsAndConditionCommand = termsAndConditionCommand;
            // The text is fixed here. The view decides which spans trigger each command.
            PolicyText = Strings.By_creating_an_account__you_agree_to_our_privacy_policy_and_terms_And_conditions_;
        }
    }
}
