// What the AccuBlue and Waterlink screens call: the view
// model under the name they read it by, and the typed binding set they create.
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue
{
    public partial class AccuBlueOnboardingViewController
    {
        private AccuBlueOnboardingViewModel _viewModel => ViewModel;

        private MvxFluentBindingDescriptionSet<AccuBlueOnboardingViewController, AccuBlueOnboardingViewModel> CreateBindingSet()
            => this.CreateBindingSet<AccuBlueOnboardingViewController, AccuBlueOnboardingViewModel>();
    }

    public partial class WaterlinkTestProgressViewController
    {
        private WaterlinkTestProgressViewModel _viewModel => ViewModel;

        private MvxFluentBindingDescriptionSet<WaterlinkTestProgressViewController, WaterlinkTestProgressViewModel> CreateBindingSet()
            => this.CreateBindingSet<WaterlinkTestProgressViewController, WaterlinkTestProgressViewModel>();
    }
}

namespace Ralmevik.iOS.Tools.Constants
{
    /// <summary>Names of the bundle images the water-test screens show.</summary>
    public static class ImageConstants
    {
        /// <summary>The light close (X) icon.</summary>
        public const string XLight = "ic_close";
    }
}
