/*
 * Shows a search field beside a cart icon that carries an orange count badge. ApplyBindings ties
 * the field to the view model's query and a tap on the icon to its open command. Each time the
 * cell gets a new data context, it reads the selected cart's product count from the IoC container
 * and redraws the badge. SetBadge and RemoveBadge find the badge only through its view tag 34009,
 * so the two must keep using the same tag.
 */
using System.Collections.Generic;
using System.Linq;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.ItemListing;
using CoreGraphics;
using System;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("ProductSearchViewCell")]
	public class ProductSearchViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			base.Setup();

			BackgroundColor = Ralmevik.iOS.UIConstants.BackgroundLightBlue;
			SearchTextField.Layer.BorderColor = UIColor.Gray.CGColor;
			SearchTextField.Layer.BorderWidth = 0.5f;
		}

		protected override void ApplyBindings()
		{
			Tag = (nint)Ralmevik.iOS.UIConstants.SearchCellTag;

			var set = this.CreateBindingSet<ProductSearchViewCell, SearchCellViewModel>();
			set.Bind(SearchTextField).To(vm => vm.SearchQuery);
			set.Bind(CartImageView).For(p => p.BindGesture()).To(vm => vm.OpenCommand);
			set.Apply();

			// The count is read once on each data context change rather than bound, so it shows
			// the cart as it was at that moment; the cast turns it into an int.
			BindingContext.DataContextChanged += (sender, e) =>
			{
				RemoveBadge();
				this.BadgeCount = (int)Mvx.IoCProvider.Resolve<ICartInteractor>().SelectedCart.ProductCount;
			};
		}

		public int BadgeCount
		{
			set => SetBadge(value);
		}
		/// <summary>
		/// Any earlier badge is removed first, so repeated calls leave at most one badge; a count
		/// of zero or less only clears it.
		/// </summary>
		private void SetBadge(int count)
		{
			RemoveBadge();
			if (count > 0)
			{
				// Corner radius 9 on an 18-by-18 view makes the badge a circle, and the
				// constraints below place it 14 points in from the icon's leading edge and 2
				// points above its top.
				UIView badge = new()
				{
					BackgroundColor = UIConstants.ButtonOrange,
					ClipsToBounds = true,
					Layer = { CornerRadius = 9 },
					TranslatesAutoresizingMaskIntoConstraints = false,
					Tag = 34009
				};

				UILabel badgeCountView = new()
				{
					TextColor = UIColor.White,
					TextAlignment = UITextAlignment.Center,
					BackgroundColor = UIColor.Clear,
					TranslatesAutoresizingMaskIntoConstraints = false,
					Font = UIFont.FromName(UIConstants.FontFamilySemiSans, UIConstants.X_SmallFont - 2),
					Lines = 1,
					Text = count.ToString()
				};

				badge.AddSubview(badgeCountView);
				CartImageView.AddSubview(badge);

				// The label is pinned to fill the badge, so its centred text sits in the middle of
				// the circle.
				foreach (var constraint in new List<NSLayoutConstraint>
				{
					badge.WidthAnchor.ConstraintEqualTo(18),
					badge.HeightAnchor.ConstraintEqualTo(18),
					badge.LeadingAnchor.ConstraintEqualTo(CartImageView.LeadingAnchor, 14),
					badge.TopAnchor.ConstraintEqualTo(CartImageView.TopAnchor, -2),
					badgeCountView.LeadingAnchor.ConstraintEqualTo(badge.LeadingAnchor),
					badgeCountView.TopAnchor.ConstraintEqualTo(badge.TopAnchor),
					badgeCountView.WidthAnchor.ConstraintEqualTo(badge.WidthAnchor),
					badgeCountView.HeightAnchor.ConstraintEqualTo(badge.HeightAnchor)
				})
					NSLayoutConstraint.ActivateConstraints(new NSLayoutConstraint[] { constraint });
			}
		}

		public void RemoveBadge()
		{
			var existingBadge = CartImageView.Subviews.FirstOrDefault(s => s.Tag == 34009);
			existingBadge?.RemoveFromSuperview();
		}

		[Outlet]
		UIView StackView { get; set; }

		[Outlet]
		UITextField SearchTextField { get; set; }

		[Outlet]
		UIImageView MicSearchImage { get; set; }

		[Outlet]
		UIImageView CartImageView { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
