/*
 * Registers the class RewardProgressView with the runtime; its only method is empty.
 */
using Foundation;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    [Register ("RewardProgressView")]
	class RewardProgressView
    {
		void ReleaseDesignerOutlets ()
		{
		}
	}
}
