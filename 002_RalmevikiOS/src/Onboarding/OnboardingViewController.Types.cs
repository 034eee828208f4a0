// Types OnboardingViewController.cs names that the first commit declares nowhere.
namespace Ralmevik.iOS.Onboarding
{
    /// <summary>The page model the onboarding screen maps its page cell to; it holds nothing the screen reads.</summary>
    public class OnboardingCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The page cell the onboarding screen names; it binds nothing.</summary>
    [Foundation.Register(nameof(OnboardingCell))]
    public class OnboardingCell : Ralmevik.iOS.Views.Base.BaseCollectionViewCell
    {
        public OnboardingCell()
        {
        }
    }
}
