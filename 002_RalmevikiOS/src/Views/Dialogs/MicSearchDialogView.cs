/*
 * Empty dialog view shell with no outlets or bindings; its constructors and nib hook only pass
 * through to the base view.
 */
using MvvmCross.Binding.BindingContext;
using System;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.iOS.Views.Dialogs
{
	public partial class MicSearchDialogView : BaseView
	{
		#region Constructors

		public MicSearchDialogView()
		{
		}

		public MicSearchDialogView(IntPtr handle) : base(handle)
		{
		}

		#endregion

		#region Base Methods

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}

		#endregion

	}
}
