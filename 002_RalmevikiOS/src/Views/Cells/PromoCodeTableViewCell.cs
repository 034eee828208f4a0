/*
 * Shows a promo code entry with an apply button, a title, an error area and a bottom edge that can
 * be rounded. Typing is limited by the view model's validation pattern and forced to upper case.
 * The apply button runs ApplyCodeCommand, while finishing an edit in the field runs ApplyCommand.
 * Whether ApplyCommand is available is fed through a PromoCodeConverter to the button, its label
 * and the field.
 */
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
	public partial class PromoCodeTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// Set through the RoundBottom binding below, and the value is passed to BottomMask.
		/// </summary>
		public int RoundBottom { set => BottomMask(value); }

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
			set.Bind(Apply).For(v => v.BindTouchUpInside()).To(vm => vm.ApplyCodeCommand);
			set.Bind(EntryTitle).To(vm => vm.EntryTitle);
			// The error text and the error view's visibility both come from ApplyCommand.Errors,
			// so they change together.
			set.Bind(ErrorLabel).For(v => v.BindError()).To(vm => vm.ApplyCommand.Errors);
			set.Bind(ErrorView).For(v => v.BindVisibility()).To(vm => vm.ApplyCommand.Errors);
			var converter = new PromoCodeConverter();
			// A null IsAvailable reaches the converter as the string form of false; the button and
			// its label pass an empty parameter, while the field passes "1".
			set.Bind(Apply.Binding()).For(v => v.BindConversion(x => converter.Convert(x ?? false.ToString(), null, "", null))).To(vm => vm.ApplyCommand.IsAvailable);
			set.Bind(ApplyLabel.Binding()).For(v => v.BindConversion(x => converter.Convert(x ?? false.ToString(), null, "", null))).To(vm => vm.ApplyCommand.IsAvailable);
			set.Bind(CodeEntry.Binding()).For(v => v.BindConversion(x => converter.Convert(x ?? false.ToString(), null, "1", null))).To(vm => vm.ApplyCommand.IsAvailable);
			set.Bind(CodeEntry).For(v => v.BindSelectedCommandCompleteEdit()).To(vm => vm.ApplyCommand);
			// The pattern and the upper-case setting are assigned directly rather than bound, so
			// they stay the same for every view model.
			CodeEntry.ValuePattern = PromoCodeCellViewModel.validationPattern;
			CodeEntry.UpperCaseCharactersOnly = true;
			// The field and the view model's code go both ways; the button shows the view model's
			// title and the field its placeholder.
			set.Bind(CodeEntry).To(vm => vm.Code);
			set.Bind(CodeEntry).For(v => v.Placeholder).To(vm => vm.PlaceHolder);
			set.Bind(Apply).For(v => v.BindTitle()).To(vm => vm.AddTitle);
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
