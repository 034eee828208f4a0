/*
 * Gives BaseAnnotation its id, title, subtitle and image as get-only overrides, which can only be
 * assigned during construction.
 */
namespace Ralmevik.iOS.CustomControls
{
    using CoreLocation;
    using UIKit;
    using MapKit;

    class StoreAnnotation : BaseAnnotation
    {
        private readonly string _title;
        private readonly string _subtitle;
        private readonly UIImage _image;

        public override string AnnotationId { get; }

        public override string Title { get; }

        public override string Subtitle { get; }

        public override UIImage Image { get; }
    }
}
