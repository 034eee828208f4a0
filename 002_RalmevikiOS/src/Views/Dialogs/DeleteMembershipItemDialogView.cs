/*
 * Dialog view shell whose designer outlets hold a close button, a message label and yes and no
 * buttons; ApplyBindings is empty, so none of them are wired here.
 */
using MvvmCross.Binding.BindingContext;
using System;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.iOS.Views.Dialogs
{
	public partial class DeleteMembershipItemDialogView : BaseView
	{
		#region Constructors

		public DeleteMembershipItemDialogView()
		{
		}

		public DeleteMembershipItemDialogView(IntPtr handle) : base(handle)
		{
		}

		#endregion

		#region Base Methods

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}

		protected override void ApplyBindings()
		{
		}

		#endregion

	}
}
