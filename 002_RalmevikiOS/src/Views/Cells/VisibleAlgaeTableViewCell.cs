using Foundation;
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The registered name is the class name; renaming it breaks lookup by name from the interface
    /// file.
    /// </summary>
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
        }

        /// <summary>
        /// The Top, Bottom and None groups each need their own image, label and stack outlets
        /// connected by these exact names.
        /// </summary>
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
