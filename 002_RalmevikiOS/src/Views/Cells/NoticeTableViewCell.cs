/*
 * Notice cell showing a title and a text view bound to Title and OnlyAvailableAt on
 * NoticeCellViewModel, with the title styled in Setup.
 */
using System;
using System.CodeDom.Compiler;

using Foundation;
using Ralmevik.Core.ViewModels.Settings;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("NoticeTableViewCell")]
	public class NoticeTableViewCell : BaseTableViewCell
	{
		static NoticeTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

			TitleLabel.Font = FormHelpers.FormTitleFont;
			TitleLabel.TextColor = FormHelpers.FormTitleColor;

			UpdateConstraints();
			LayoutIfNeeded();
		}

		/// <summary>
		/// Applies the given attribute dictionary to the whole current text, so Text must not be
		/// null; a 12-character text gives range (0, 12). Color and font are set first, and the
		/// attributed text replaces them wherever the dictionary defines its own.
		/// </summary>
		private static void FormatTextView(UITextView textView, NSDictionary dict)
		{
			var attr = new NSMutableAttributedString(textView.Text);
			attr.SetAttributes(dict, new NSRange((nint) 0, (nint) textView.Text.Length));
			textView.TextColor = FormHelpers.FormParagraphColor;
			textView.Font      = FormHelpers.FontParagraphNormal;
			textView.AttributedText = attr;
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<NoticeTableViewCell, NoticeCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			// The text view receives OnlyAvailableAt as its plain text through the default
			// binding.
			set.Bind(OnlyAvailableAtTextView).To(vm => vm.OnlyAvailableAt);
			set.Apply();
		}

		[Outlet]
		private UITextView OnlyAvailableAtTextView { get; set; }

		[Outlet]
		private UILabel TitleLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
