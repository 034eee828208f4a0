/*
 * Backs the empty-cart dialog loaded from a nib. Once the outlets are connected, AwakeFromNib
 * passes the description label and dismiss button to SetupDesign. ApplyBindings then links the
 * shop-now and dismiss buttons to commands on EmptyCartDialogViewModel. ReleaseDesignerOutlets
 * disposes each connected outlet and clears its reference.
 */
using Prisatix.MAUI;
using Foundation;
using Ralmevik.Core;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.ViewModels;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using UIKit;
using static Ralmevik.Core.Helpers.UIControlHelper;

namespace Ralmevik.iOS
{
	[Register("EmptyCartDialogView")]
	public class EmptyCartDialogView : BaseView
	{
		[Outlet]
		private UILabel DiscriptionLabel { get; set; }

		[Outlet]
		private UIButton DismissButton { get; set; }

		[Outlet]
		private UIImageView IconImageView { get; set; }

		[Outlet]
		private UIButton ShopNowButton { get; set; }

		// needed override for nib/storyboard constructors
		public EmptyCartDialogView() : base()
		{
		}
		public EmptyCartDialogView(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Handler method when the UI View is Loaded
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			// Runs after base.AwakeFromNib, so the outlets are already connected when SetupDesign
			// receives them.
			SetupDesign(DiscriptionLabel, DismissButton);
		}

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var set = this.CreateBindingSet<EmptyCartDialogView, EmptyCartDialogViewModel>();

			// No For(...) target is given, so MvvmCross binds each command to the button's default
			// binding target.
			set.Bind(ShopNowButton).To(vm => vm.ShopNowButtonCommand);
			set.Bind(DismissButton).To(vm => vm.DismissCommand);

			// None of the bindings in the set take effect until Apply runs.
			set.Apply();
		}

		private void ReleaseDesignerOutlets()
		{
			if (DiscriptionLabel != null)
			{
				DiscriptionLabel.Dispose();
				DiscriptionLabel = null;
			}
			if (DismissButton != null)
			{
				DismissButton.Dispose();
				DismissButton = null;
			}
			if (IconImageView != null)
			{
				IconImageView.Dispose();
				IconImageView = null;
			}
			if (ShopNowButton != null)
			{
				ShopNowButton.Dispose();
				ShopNowButton = null;
			}
		}
	}
}
