/*
 * A map annotation view that swaps its look on selection. When a MarkerAnnotation is selected, the
 * view flags it as Selected and strips all subviews. When it is deselected, the view clears the
 * flag and restores the marker image. Other annotation types are left untouched by SetSelected.
 * The Annotation override only passes values to the base setter.
 */
using CoreGraphics;
using Ralmevik.Core.DTO;
using Ralmevik.iOS.CustomControls.Annotations;
using MapKit;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Ralmevik.Core.Resources;
using Microsoft.Extensions.DependencyInjection;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.iOS.CustomControls
{
    using System.Runtime.CompilerServices;
    class StoreAnnotationView : MKAnnotationView
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public override void SetSelected (bool selected, bool animated) {
            base.SetSelected (selected, animated);
            if (selected  && this.Annotation != null && this.Annotation is MarkerAnnotation) {
                ((MarkerAnnotation)this.Annotation).Selected = true;
                RemoveCustomView ();
            } 
			else if (this.Annotation is MarkerAnnotation)  
			{
                ((MarkerAnnotation)this.Annotation).Selected = false;
                // The image comes from a new MarkerAnnotation built on the same StoreMarker, which
                // the cast requires to be a Marker.
                Image = new MarkerAnnotation((Marker)((MarkerAnnotation)this.Annotation).StoreMarker).Image;
            }
        }
		[MethodImpl (MethodImplOptions.NoInlining)]
public override void PrepareForReuse () {
	    base.PrepareForReuse();
	}
		public override IMKAnnotation Annotation { 
            [MethodImpl (MethodImplOptions.NoInlining)] 
            set { base.Annotation = value; } 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveCustomView()
		{
            // Every subview is removed, including any callout or custom content added while the
            // view was shown.
            foreach (var suv in Subviews) 
                suv.RemoveFromSuperview();
            
        }
    }
}
