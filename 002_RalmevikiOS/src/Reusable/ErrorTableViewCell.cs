using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Reusable
{
    /// <summary>
    /// Registered under this name so the storyboard or nib can create the cell and connect its
    /// outlets by name.
    /// </summary>
    [Register("ErrorTableViewCell")]
    public class ErrorTableViewCell : BaseTableViewCell
    {
        static ErrorTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        /// <summary>
        /// No bindings are made, so the error label and icon keep whatever the layout file gives
        /// them.
        /// </summary>
        protected override void ApplyBindings()
        {
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UILabel ErrorLabel { get; set; }
        [Outlet]
        UIImageView IconImageView { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
