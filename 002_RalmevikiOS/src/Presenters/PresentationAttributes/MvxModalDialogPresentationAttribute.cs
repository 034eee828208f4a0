/*
 * Class-only attribute derived from MvvmCross's modal presentation attribute, giving views a
 * separate marker that a presenter can recognise as dialog presentation.
 */
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.Presenters.PresentationAttributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class MvxModalDialogPresentationAttribute : MvxModalPresentationAttribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MvxModalDialogPresentationAttribute() 
		{ }
	}
}
