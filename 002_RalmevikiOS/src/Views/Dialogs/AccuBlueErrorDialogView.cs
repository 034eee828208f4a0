/*
 * Dialog view that shows an error's title and description from AccuBlueErrorDialogViewModel and
 * offers two buttons: restore runs ResolveCommand and cancel runs OnClosedCommand. The nib fills
 * the outlets, ApplyBindings connects them to the view model, and ReleaseDesignerOutlets disposes
 * them again.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.CustomControls;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Dialogs
{
	[Register("AccuBlueErrorDialogView")]
	public class AccuBlueErrorDialogView : BaseView
	{
		#region Iboutlets

		[Outlet]
		RoundedCornerButton cancelButton { get; set; }

		[Outlet]
		UIView contentView { get; set; }

		[Outlet]
		UILabel dialogTitle { get; set; }

		[Outlet]
		UILabel errorDescription { get; set; }

		[Outlet]
		RoundedCornerButton restoreButton { get; set; }

		#endregion

		#region Constructor

		public AccuBlueErrorDialogView()
        {
        }

        /// <summary>
        /// The runtime calls this with the native object's handle when the view comes from a nib;
        /// passing the handle to the base makes this managed object wrap that native view.
        /// </summary>
        public AccuBlueErrorDialogView(nint handle) : base(handle)
        {
        }

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}
        #endregion

        #region Methods

        protected override void ApplyBindings()
		{
			// The bindings added to this set take effect only when Apply runs at the end.
			var bindingSet = this.CreateBindingSet<AccuBlueErrorDialogView, AccuBlueErrorDialogViewModel>();

			bindingSet.Bind(this.dialogTitle).To(x => x.ErrorTitle);
			bindingSet.Bind(this.errorDescription).To(x => x.ErrorDescription);
			bindingSet.Bind(this.restoreButton).To(x => x.ResolveCommand);
			// Cancel takes both its title (CancelButtonText) and its action (OnClosedCommand) from
			// the view model; restore keeps its title from the nib.
			bindingSet.Bind(this.cancelButton).For(v => v.Title).To(x => x.CancelButtonText);
			bindingSet.Bind(this.cancelButton).To(x => x.OnClosedCommand);
			bindingSet.Apply();
		}

		/// <summary>
		/// Disposes each outlet that is still set and then nulls it, so a second call does nothing
		/// more.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (cancelButton != null)
			{
				cancelButton.Dispose();
				cancelButton = null;
			}

			if (contentView != null)
			{
				contentView.Dispose();
				contentView = null;
			}

			if (dialogTitle != null)
			{
				dialogTitle.Dispose();
				dialogTitle = null;
			}

			if (errorDescription != null)
			{
				errorDescription.Dispose();
				errorDescription = null;
			}

			if (restoreButton != null)
			{
				restoreButton.Dispose();
				restoreButton = null;
			}
		}
		#endregion
	}
}
