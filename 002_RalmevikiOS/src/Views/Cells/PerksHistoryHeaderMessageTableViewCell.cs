/*
 * Single-label cell that shows the perks history header message. After the base bindings run,
 * HeadermsgLabel's text is bound to HeaderMessage on a PerksHistoryHeaderMessageViewModel and the
 * set is applied. Its one designer outlet is disposed and nulled in ReleaseDesignerOutlets, and a
 * null check makes a second call do nothing.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerksHistoryHeaderMessageTableViewCell")]
    public class PerksHistoryHeaderMessageTableViewCell : BaseTableViewCell
    {
        static PerksHistoryHeaderMessageTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PerksHistoryHeaderMessageTableViewCell, PerksHistoryHeaderMessageViewModel>();
            bindingSet.Bind(HeadermsgLabel).For(x => x.Text).To(x => x.HeaderMessage);
            bindingSet.Apply();

        }

        [Outlet]
        private UILabel HeadermsgLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (HeadermsgLabel != null)
            {
                HeadermsgLabel.Dispose();
                HeadermsgLabel = null;
            }
        }
    }
}
