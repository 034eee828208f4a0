/*
 * Table cell with a text label and an image view from the interface file. ApplyBindings binds
 * nothing, so neither outlet gets data here.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckboxTableViewCell))]
public class CheckboxTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel LabelText { get; set; }

    [Outlet]
    UIImageView Image { get; set; }

    /// <summary>
    /// Disposes each outlet and clears it; the null checks let a second call pass without touching
    /// a disposed view.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (LabelText != null)
        {
            LabelText.Dispose();
            LabelText = null;
        }

        if (Image != null)
        {
            Image.Dispose();
            Image = null;
        }
    }
}
