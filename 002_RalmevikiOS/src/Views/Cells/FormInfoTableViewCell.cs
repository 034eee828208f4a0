/*
 * Shows a header and a detail line in a table view cell, with each label's text bound to a
 * property reached through the DataContext's ViewModel member.
 */
using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(FormInfoTableViewCell))]
    public class FormInfoTableViewCell : BaseTableViewCell
    {
        static FormInfoTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<FormInfoTableViewCell, string>();

            // The path is text and resolves at run time: ViewModel is read from the DataContext,
            // then HeaderLabel from that object. The compiler checks neither step.
            set.Bind(HeaderLabel).For(v => v.BindText()).To("ViewModel.HeaderLabel");
            set.Bind(DetailLabel)
                .For(v => v.BindText())
                .To("ViewModel.DetailLabel");

            set.Apply();
        }

        [Outlet]
        UILabel DetailLabel { get; set; }

        [Outlet]
        UILabel HeaderLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (DetailLabel != null)
            {
                DetailLabel.Dispose();
                DetailLabel = null;
            }

            if (HeaderLabel != null)
            {
                HeaderLabel.Dispose();
                HeaderLabel = null;
            }
        }
    }
}
