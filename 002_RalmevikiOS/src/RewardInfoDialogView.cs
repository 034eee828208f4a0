/*
 * Backs a reward-info dialog loaded from a nib. AwakeFromNib hands four labels and the dismiss
 * button to UIControlHelper.SetupDesign. ApplyBindings connects the dismiss button's tap and
 * title, the icon image and three labels to RewardInfoDialogViewModel. ReleaseDesignerOutlets
 * disposes and clears each connected outlet.
 */
using Prisatix.MAUI;
using Foundation;
using Ralmevik.Core;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using Ralmevik.Core.Utilities;
using UIKit;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.iOS
{
	[Register("RewardInfoDialogView")]
	public class RewardInfoDialogView : BaseView
	{
		[Outlet]
		private UIButton DismissButton { get; set; }

		[Outlet]
		private UILabel DollarSpentLabel { get; set; }

		[Outlet]
		private UIImageView IconImageView { get; set; }

		[Outlet]
		private UILabel MaxPointsLabel { get; set; }

		[Outlet]
		private UILabel PointsPerDollarSpentLabel { get; set; }

		[Outlet]
		private UILabel RewardAmountLabel { get; set; }

		// needed override for nib/storyboard constructors
		public RewardInfoDialogView() : base()
		{
		}
		public RewardInfoDialogView(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Handler method when the UI View is Loaded
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			// Called after base.AwakeFromNib, so all five outlets are connected when they are
			// styled.
			UIControlHelper.SetupDesign(RewardAmountLabel, PointsPerDollarSpentLabel, DollarSpentLabel, MaxPointsLabel, DismissButton);
		}

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var set = this.CreateBindingSet<RewardInfoDialogView, RewardInfoDialogViewModel>();

			// The dismiss button maps to the dialog's DismissCommand.
			set.Bind(DismissButton).For(nameof(UIButton.TouchUpInside)).To(vm => vm.DismissCommand);
			// Binds by the target name "Title", so MvvmCross sets the button's title from
			// DismissButtonTitle.
			set.Bind(DismissButton).For("Title").To(vm => vm.DismissButtonTitle);
			// The converter turns the view model's ImageSource into a UIImage before the value
			// reaches the image view.
			set.Bind(IconImageView).For(v => v.Image).To(vm => vm.ImageSource).WithConversion(StringToUIImageValueConverter.Instance);
			// Each label's Text follows a view-model property with a different name:
			// DollarSpentLabel from DollarsSpent, PointsPerDollarSpentLabel from EqualsText, and
			// RewardAmountLabel from UseYourRewards.
			set.Bind(DollarSpentLabel).For(v => v.Text).To(vm => vm.DollarsSpent);
			set.Bind(PointsPerDollarSpentLabel).For(v => v.Text).To(vm => vm.EqualsText);
			set.Bind(RewardAmountLabel).For(v => v.Text).To(vm => vm.UseYourRewards);

			// None of the bindings above are live until Apply runs.
			set.Apply();
		}

		private void ReleaseDesignerOutlets()
		{
			// The null checks let this run even when some outlets were never connected.
			if (DismissButton != null)
			{
				DismissButton.Dispose();
				DismissButton = null;
			}
			if (DollarSpentLabel != null)
			{
				DollarSpentLabel.Dispose();
				DollarSpentLabel = null;
			}
			if (IconImageView != null)
			{
				IconImageView.Dispose();
				IconImageView = null;
			}
			if (MaxPointsLabel != null)
			{
				MaxPointsLabel.Dispose();
				MaxPointsLabel = null;
			}
			if (PointsPerDollarSpentLabel != null)
			{
				PointsPerDollarSpentLabel.Dispose();
				PointsPerDollarSpentLabel = null;
			}
			if (RewardAmountLabel != null)
			{
				RewardAmountLabel.Dispose();
				RewardAmountLabel = null;
			}
		}
	}
}
