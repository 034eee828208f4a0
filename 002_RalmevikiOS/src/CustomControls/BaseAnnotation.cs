/*
 * Abstract map annotation that ties a pin at a coordinate to an MvvmCross view model. Subclasses
 * supply the identifier and the image, and the view model is held only through a weak reference.
 */
using CoreLocation;
using MapKit;
using MvvmCross.ViewModels;
using System;
using System.Runtime.CompilerServices;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
	abstract class BaseAnnotation : MKAnnotation
	{
		UIView leftCalloutAccessoryView;
		/// <summary>
		/// A weak reference lets the map keep the annotation without also keeping the view model
		/// alive.
		/// </summary>
		WeakReference<MvxViewModel> viewModelWeakReference;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected BaseAnnotation(CLLocationCoordinate2D coord, MvxViewModel dataContext)
		{ }

		public abstract string AnnotationId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

		public UIView LeftCalloutAccessoryView { 
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { } 
		}

		public abstract UIImage Image { [MethodImpl(MethodImplOptions.NoInlining)] get; }

		public virtual bool CanShowCallout { [MethodImpl(MethodImplOptions.NoInlining)] get; }

		public WeakReference<MvxViewModel> ViewModelWeakReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{ }
		}
	}
}
