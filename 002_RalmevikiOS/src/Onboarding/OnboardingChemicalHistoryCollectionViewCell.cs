/*
 * Registers a collection view cell with the Objective-C runtime under the name
 * OnboardingChemicalHistoryCollectionViewCell, so a nib or native code can create it; it declares
 * no outlets or bindings of its own.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Onboarding
{
    [Register("OnboardingChemicalHistoryCollectionViewCell")]
    public class OnboardingChemicalHistoryCollectionViewCell : BaseCollectionViewCell
    {
        static OnboardingChemicalHistoryCollectionViewCell()
        {
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649

#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
