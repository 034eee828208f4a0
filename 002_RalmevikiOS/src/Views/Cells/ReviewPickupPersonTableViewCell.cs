/*
 * Shows the person who will pick up an order: a title, their name, email and phone, and an edit
 * button. All of it is bound to a ReviewPickupPersonCellViewModel. The Root view can be given
 * rounded corners through the write-only CornerRadius property, which nothing in this file sets.
 */
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.Models;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ReviewPickupPersonTableViewCell")]
    public class ReviewPickupPersonTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Clipping to bounds is turned on only for a positive radius. For example, 8 rounds and
        /// clips the Root layer, while 0 squares it and stops clipping.
        /// </summary>
        public int CornerRadius
        {
            set
            {
                Root.Layer.CornerRadius = value;
                Root.Layer.MasksToBounds = value > 0;
            }
        }

        static ReviewPickupPersonTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var b = this.CreateBindingSet<ReviewPickupPersonTableViewCell, ReviewPickupPersonCellViewModel>();
            b.Bind(EmailLabel).To(x => x.PickupPersonEmailLabel);
            b.Bind(NameLabel).To(x => x.PickupPersonNameLabel);
            b.Bind(PhoneLabel).To(x => x.PickupPersonPhoneLabel);
            b.Bind(TitleLabel).To(x => x.PickupPersonTitle);
            // Edit (or Add) changes the pickup person; HideEditButton holds the showEditButton
            // argument as passed, so it is the button's visibility.
            b.Bind(EditButton).For(v => v.BindTitle()).To(x => x.EditButtonTitle);
            // With no For target, the button's default event carries the binding, so a tap runs
            // ChangePickupPersonCommand.
            b.Bind(EditButton).To(x => x.ChangePickupPersonCommand);
            b.Bind(EditButton).For(v => v.BindVisible()).To(x => x.HideEditButton);
            // Apply activates all three EditButton bindings together: title, command and
            // visibility.
            b.Apply();
        }
        #region Designer Outlets

        [Outlet]
        UIButton EditButton { get; set; }

        [Outlet]
        UILabel EmailLabel { get; set; }

        [Outlet]
        UILabel NameLabel { get; set; }

        [Outlet]
        UILabel PhoneLabel { get; set; }

        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }
        #endregion

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
