/*
 * Shows a header row with a title and a cross button: Setup gives the title a semi-bold 14-point
 * app font, and ApplyBindings ties the title text and the button to a
 * TitleHeaderWithCrossViewModel.
 */
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("TitleHeaderWithCrossTableViewCell")]
    public class TitleHeaderWithCrossTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            Title.Font = Fonts.AppFont(FontType.SemiBold, 14);
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<TitleHeaderWithCrossTableViewCell, Ralmevik.Core.ViewModels.Cells.TitleHeaderWithCrossViewModel>();
            set.Bind(Title).To(vm => vm.TitleText);
            // With no For target, MvvmCross binds a UIButton to its command through the
            // touch-up-inside event, so a tap on the cross runs CrossButtonCommand.
            set.Bind(CrossButton).To(vm => vm.CrossButtonCommand);
            set.Apply();
        }

        [Foundation.Outlet]
        UIKit.UIButton CrossButton { get; set; }

        [Foundation.Outlet]
        UIKit.UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (CrossButton != null)
            {
                CrossButton.Dispose();
                CrossButton = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
