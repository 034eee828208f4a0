using UIKit;

namespace Ralmevik.Core.Helpers
{
    /// <summary>
    /// The look the dialogs give their labels and buttons:
    /// labels wrap over as many lines as they need, buttons get rounded corners.
    /// </summary>
    public static class UIControlHelper
    {
        public static void SetupDesign(params UIView[] views)
        {
            foreach (var view in views)
            {
                switch (view)
                {
                    case UILabel label:
                        label.Lines = 0;
                        label.LineBreakMode = UILineBreakMode.WordWrap;
                        break;
                    case UIButton button:
                        button.Layer.CornerRadius = 20;
                        button.ClipsToBounds = true;
                        break;
                }
            }
        }
    }
}
