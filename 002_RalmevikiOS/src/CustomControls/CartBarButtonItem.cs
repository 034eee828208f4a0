/*
 * Cart button for a navigation bar that shows the cart icon and draws a numbered round badge over
 * it while the bound count is above zero. Setting Count or BadgeCount stores the number, then
 * either redraws the badge layer on the item's underlying view or removes it. Disposing the item
 * takes the badge off the view.
 */
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Utilities;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
	public class CartBarButtonItem : UIBarButtonItem
	{
		private const float _widthOffset = 0f;
		private const float _heightOffset = 9f;

		private CAShapeLayer _badgeLayer;

		private bool _badgeSet;
		private int _badgeCount;

		/// <summary>The number of items in the cart, as the views bind it.</summary>
		public int Count
		{
			get => _badgeCount;
			set => BadgeCount = value;
		}

		public int BadgeCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_badgeCount = value;
				// A count of zero or less removes the badge instead of showing it.
				if (value > 0) SetBadge(value); else RemoveBadge();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CartBarButtonItem()
		{
			Image = UIImage.FromBundle(Ralmevik.Core.Tools.Constants.ImageNames.ic_cart);
			Style = UIBarButtonItemStyle.Plain;
		}

		/// <summary>A round badge with the count at the icon's top right, on the item's view.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetBadge(int count)
		{
			// The bar item exposes no view publicly, so it is read by key-value coding. Before the
			// item is shown there is no view, so the count stays stored but no badge is drawn.
			if (!(ValueForKey(new NSString("view")) is UIView view))
				return;
			// Clearing the old layer first keeps repeated counts from stacking badges.
			RemoveBadge();
			var size = (nfloat)18f;
			// With an 18-point badge on a 30-point-wide view, x is 30 - 18 + 0 = 12 and y is 9 - 9
			// = 0, which puts the circle at the top right.
			var frame = new CGRect(view.Frame.Width - size + _widthOffset, _heightOffset - size / 2, size, size);
			_badgeLayer = new CAShapeLayer
			{
				Path = UIBezierPath.FromOval(new CGRect(0, 0, size, size)).CGPath,
				FillColor = ColorResources.Primary.CGColor,
				Frame = frame,
			};
			_badgeLayer.AddSublayer(new CATextLayer
			{
				String = count.ToString(),
				FontSize = 11,
				ForegroundColor = UIColor.White.CGColor,
				Frame = new CGRect(5, 3, size - 5, size - 3),
			});
			view.Layer.AddSublayer(_badgeLayer);
			_badgeSet = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveBadge()
		{
			_badgeLayer?.RemoveFromSuperLayer();
			_badgeLayer = null;
			_badgeSet = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && _badgeSet)
				RemoveBadge();
			base.Dispose(disposing);
		}


	}
}
