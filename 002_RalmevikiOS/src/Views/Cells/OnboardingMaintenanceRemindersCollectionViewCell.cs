/*
 * Collection view cell registered for the maintenance reminders onboarding page; it declares no
 * outlets or bindings of its own.
 */
using System;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OnboardingMaintenanceRemindersCollectionViewCell")]
    public class OnboardingMaintenanceRemindersCollectionViewCell : Base.BaseCollectionViewCell
    {
        public OnboardingMaintenanceRemindersCollectionViewCell(IntPtr handle) : base(handle)
        {
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
