/*
 * A checkout row with a secure checkout button and a sign-in label whose "signIn" link runs the
 * view model's SignInCommand. It also has an optional ABH section that changes the height of the
 * root view when it is shown or hidden.
 */
using System;
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SecureCheckoutButtonTableViewCell")]
    public partial class SecureCheckoutButtonTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Write-only. True shows ABHView and sets the root height to 290, and false hides it and
        /// sets the height to 180, so toggling moves the height by 110 points.
        /// </summary>
        public bool ABHViewVisible
        {
            set
            {
                if (value)
                {
                    this.ABHView.Hidden = false;
                    this.RootViewHeightConstraint.Constant = 290;
                }
                else
                {
                    this.ABHView.Hidden = true;
                    this.RootViewHeightConstraint.Constant = 180;
                }
            }
        }

        static SecureCheckoutButtonTableViewCell()
        {
        }

        protected override void Setup()
        {
            // Connects the label's "signIn" link to OnSignInTapGesture once, in Setup.
            this.SigninLabel.Linked("signIn", new Action(this.OnSignInTapGesture));
        }

        /// <summary>
        /// Nothing is bound here. The sign-in handler reads DataContext only when a tap happens, so
        /// if that context is not a SecureCheckoutButtonCellViewModel or its SignInCommand is null,
        /// the tap does nothing.
        /// </summary>
        protected override void ApplyBindings()
        {
        }

        /// <summary>Signs in through the row's view model.</summary>
        void OnSignInTapGesture() => (DataContext as Ralmevik.Core.ViewModels.Cells.SecureCheckoutButtonCellViewModel)?.SignInCommand?.Execute(null);

        [Outlet]
        private UIStackView ABHStackView { get; set; }

        [Outlet]
        private UIView ABHView { get; set; }

        [Outlet]
        private UILabel JoininLabel { get; set; }

        [Outlet]
        private UIView RootView { get; set; }

        /// <summary>
        /// Only ABHViewVisible changes this constraint, and it uses one of its two fixed constants.
        /// </summary>
        [Outlet]
        private NSLayoutConstraint RootViewHeightConstraint { get; set; }

        [Outlet]
        private RoundedCornerButton SecureCheckoutButton { get; set; }

        [Outlet]
        private UILabel SigninLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
