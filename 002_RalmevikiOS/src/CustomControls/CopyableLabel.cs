/*
 * UITextField subclass, registered under its class name, that declares the text field delegate
 * interface. Its only constructor takes the native handle that interface loading passes in.
 */
using System;
using UIKit;
using CoreGraphics;
using Foundation;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.CustomControls
{
	[Register(nameof(CopyableLabel))]
    public class CopyableLabel : UITextField, IUITextFieldDelegate
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CopyableLabel(IntPtr handle) : base(handle)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ReleaseDesignerOutlets()
		{ }
    }
}
