/*
 * Smaller variant of RoundedCornerButton that differs only in height, font size and corner radius,
 * which it sets by overriding those three properties. Its constructors hand every creation path
 * straight to the base.
 */
using CoreGraphics;
using Foundation;
using System;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
	[Register (nameof(CompactRoundedButton))]
	public class CompactRoundedButton : RoundedCornerButton
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton()
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton(UIButtonType type) : base(type)
        { }

		/// <summary>
		/// The coder constructor is the one used when the button is loaded from a storyboard or
		/// XIB.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton(NSCoder coder) : base(coder)
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton(CGRect frame) : base (frame)
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton(NSObjectFlag t) : base (t)
        { }

		/// <summary>
		/// The handle constructor is used by the runtime when it wraps an existing native button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedButton(IntPtr handle) : base(handle)
        { }

		protected override float Height
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

		protected override float FontSize
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

		protected override int CornerRadius
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get;  
        }

	}
}
