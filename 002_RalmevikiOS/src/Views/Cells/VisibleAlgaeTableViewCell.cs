/*
 * Offers three tappable choices under a shared title, bound to the GreenYellowBrown, Black and
 * None members of a VisibleAlgaeCellViewModel. Each choice is a stack view holding an image and a
 * label. ApplyBindings binds that choice's label text, its image and a tap on its container, so
 * each choice is wired the same way and differs only in which view model members it reads.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(VisibleAlgaeTableViewCell))]
    public class VisibleAlgaeTableViewCell : BaseTableViewCell
    {
        static VisibleAlgaeTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<VisibleAlgaeTableViewCell, Ralmevik.Core.ViewModels.Cells.VisibleAlgaeCellViewModel>();
            set.Bind(Title).To(vm => vm.Title);
            set.Bind(TopLabel).To(vm => vm.GreenYellowBrownTitle);
            // Image values pass through the shared ImageNameValueConverter.Instance, so the view
            // model can change which picture a choice shows by changing that value alone.
            set.Bind(TopImage).For(v => v.Image).To(vm => vm.GreenYellowBrownImage).WithConversion(ImageNameValueConverter.Instance);
            // BindTap puts a tap gesture on the whole container, so a tap anywhere on the choice's
            // stack view runs that choice's command.
            set.Bind(TopContainer).For(v => v.BindTap()).To(vm => vm.GreenYellowBrownCommand);
            set.Bind(BottomLabel).To(vm => vm.BlackTitle);
            set.Bind(BottomImage).For(v => v.Image).To(vm => vm.BlackImage).WithConversion(ImageNameValueConverter.Instance);
            set.Bind(BottomContainer).For(v => v.BindTap()).To(vm => vm.BlackCommand);
            set.Bind(NoneLabel).To(vm => vm.NoneLabel);
            set.Bind(NoneImage).For(v => v.Image).To(vm => vm.NoneImage).WithConversion(ImageNameValueConverter.Instance);
            set.Bind(NoneContainer).For(v => v.BindTap()).To(vm => vm.NoneCommand);
            set.Apply();
        }

        [Outlet]
        UIStackView BottomContainer { get; set; }

        [Outlet]
        UIImageView BottomImage { get; set; }

        [Outlet]
        UILabel BottomLabel { get; set; }

        [Outlet]
        UIStackView NoneContainer { get; set; }

        [Outlet]
        UIImageView NoneImage { get; set; }

        [Outlet]
        UILabel NoneLabel { get; set; }

        [Outlet]
        UIView OuterView { get; set; }

        [Outlet]
        UIStackView StackViewContainer { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        [Outlet]
        UIStackView TopContainer { get; set; }

        [Outlet]
        UIImageView TopImage { get; set; }

        [Outlet]
        UILabel TopLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
