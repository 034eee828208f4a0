using System;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PromoCodeTableViewCell")]
	public class PromoCodeTableViewCell : BaseTableViewCell
	{
		public int RoundBottom { set => Root.RoundBottomOnly(value, null); }

		protected override void Setup()
		{
			base.Setup();
			CodeEntry.Layer.BorderColor = UIColor.Gray.CGColor;
			CodeEntry.Layer.BorderWidth = 0.5f;
			CodeEntry.Layer.CornerRadius = 4f;
		}

		protected override void ApplyBindings()
		{
			SelectionStyle = UITableViewCellSelectionStyle.None;
			var set = this.CreateBindingSet<PromoCodeTableViewCell, PromoCodeCellViewModel>();
			// The Apply button applies the code typed in the field; it is enabled only while a
			// code is typed.
			set.Bind(Apply).To(vm => vm.ApplyCodeCommand);
			set.Bind(Apply).For(v => v.BindTitle()).To(vm => vm.AddTitle);
			set.Bind(Apply).For(v => v.Enabled).To(vm => vm.ApplyButtonEnabled);
			set.Bind(EntryTitle).To(vm => vm.EntryTitle);
			set.Bind(CodeEntry).To(vm => vm.Code);
			set.Bind(CodeEntry).For(v => v.Placeholder).To(vm => vm.PlaceHolder);
			set.Bind(this).For(nameof(RoundBottom)).To(vm => vm.RoundBottom);
			set.Apply();
		}

		[Outlet]
		RoundedCornerButton Apply { get; set; }

		[Outlet]
		UILabel ApplyLabel { get; set; }

		[Outlet]
		FormatTextField CodeEntry { get; set; }

		[Outlet]
		UILabel EntryTitle { get; set; }

		[Outlet]
		UILabel ErrorLabel { get; set; }

		[Outlet]
		UIStackView ErrorView { get; set; }

		[Outlet]
		UIView Root { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
