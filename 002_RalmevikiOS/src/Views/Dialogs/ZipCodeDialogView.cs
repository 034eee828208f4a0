/*
 * Zip code dialog view shell. Its designer outlets hold a text field, an error label, a container
 * view and close, dismiss and update buttons. ApplyBindings is empty, so none of them are wired
 * here.
 */
using MvvmCross.Binding.BindingContext;
using System;
using Ralmevik.iOS.CustomControls;
using UIKit;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Foundation;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.Tools.Analytics;

namespace Ralmevik.iOS.Views.Dialogs
{
	public partial class ZipCodeDialogView : BaseView
	{
		#region Constructors

		public ZipCodeDialogView()
		{
		}

		public ZipCodeDialogView(IntPtr handle) : base(handle)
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
