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
			{ }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CartBarButtonItem()
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetBadge(int count)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveBadge()
		{ }

		/// <summary>
		/// disposing is true when called from Dispose and false from the finalizer. Managed objects
		/// such as the badge layer may only be touched in the first case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{ }


	}
}
