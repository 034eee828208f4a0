/*
 * Another compact RoundedCornerButton variant, registered under its own name so interface files
 * can choose it separately. Like CompactRoundedButton, it only overrides height, font size and
 * corner radius.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Utilities;
using System;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this exact name, which interface
    /// files use to instantiate it.
    /// </summary>
    [Register (nameof(CompactRoundedCornerButton))]
    public class CompactRoundedCornerButton : RoundedCornerButton
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton()
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton(UIButtonType type) : base(type)
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton(NSCoder coder) : base(coder)
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton(CGRect frame) : base(frame)
        { }

		/// <summary>
		/// The NSObjectFlag constructor skips creating the native object, leaving that step to the
		/// caller's own initialisation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton(NSObjectFlag t) : base(t)
        { }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CompactRoundedCornerButton(IntPtr handle) : base(handle)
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
