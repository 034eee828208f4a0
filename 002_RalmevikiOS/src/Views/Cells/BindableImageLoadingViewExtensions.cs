using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Cells
{
    public static class BindableImageLoadingViewExtensions
    {
        /// <summary>Makes the image keep to the view's shape: what lies outside its rounded corners is cut off.</summary>
        public static void Configure(this BindableImageLoadingView imageView)
        {
            imageView.ClipsToBounds = true;
        }
    }
}
