using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Layout changes of the warranty list: made together, then the row of the enclosing table
    /// that holds this cell is laid out again so it takes the new height.
    /// </summary>
    public partial class ProductWarrantiesTableViewCell
    {
        private double _layoutAnimationSeconds;

        /// <summary>Starts a group of layout changes, laid out together over the time given (milliseconds).</summary>
        private void StartAnimatingLayoutChanges(int milliseconds)
        {
            _layoutAnimationSeconds = milliseconds / 1000.0;
        }

        /// <summary>Lays the group of changes out.</summary>
        private void StopAnimatingLayoutChanges()
        {
            if (_layoutAnimationSeconds > 0)
                UIView.Animate(_layoutAnimationSeconds, LayoutIfNeeded);
            else
                LayoutIfNeeded();
        }

        /// <summary>Lets the enclosing table lay out its rows again, over the time given (milliseconds).</summary>
        private void ReloadSuperviewRowLayoutAnimated(int milliseconds)
        {
            for (var view = Superview; view != null; view = view.Superview)
            {
                if (view is UITableView table)
                {
                    UIView.Animate(milliseconds / 1000.0, () =>
                    {
                        table.BeginUpdates();
                        table.EndUpdates();
                    });
                    return;
                }
            }
        }
    }
}
