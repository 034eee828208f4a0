// Stand-in for FFImageLoading on Android (FFImageLoading.Cross.MvxCachedImageView, the
// transformations), written from the Android app's callers: an image view subclass that sets its
// transformations. The bindable ImagePath shows a drawable named by it; a web image is kept as
// the view's source (the text device draws no pixels).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading.Work;

namespace FFImageLoading
{
    /// <summary>Keeps the namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace FFImageLoading.Views
{
    /// <summary>Keeps the namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace FFImageLoading.Work
{
    /// <summary>A change applied to a loaded image; Key tells cached results apart.</summary>
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Transformations
{
    public enum CornerTransformType
    {
        TopLeftCut = 1,
        TopRightCut = 2,
        BottomLeftCut = 4,
        BottomRightCut = 8,
        TopLeftRounded = 16,
        TopRightRounded = 32,
        BottomLeftRounded = 64,
        BottomRightRounded = 128,
        AllCut = TopLeftCut | TopRightCut | BottomLeftCut | BottomRightCut,
        LeftCut = TopLeftCut | BottomLeftCut,
        RightCut = TopRightCut | BottomRightCut,
        TopCut = TopLeftCut | TopRightCut,
        BottomCut = BottomLeftCut | BottomRightCut,
        AllRounded = TopLeftRounded | TopRightRounded | BottomLeftRounded | BottomRightRounded,
        LeftRounded = TopLeftRounded | BottomLeftRounded,
        RightRounded = TopRightRounded | BottomRightRounded,
        TopRounded = TopLeftRounded | TopRightRounded,
        BottomRounded = BottomLeftRounded | BottomRightRounded,
    }

    /// <summary>Rounds or cuts the chosen corners by a size.</summary>
    public class CornersTransformation : ITransformation
    {
        public CornersTransformation(double cornersSize, CornerTransformType cornersTransformType)
        {
            TopLeftCornerSize = TopRightCornerSize = BottomLeftCornerSize = BottomRightCornerSize = cornersSize;
            CornersTransformType = cornersTransformType;
        }

        public double TopLeftCornerSize { get; set; }
        public double TopRightCornerSize { get; set; }
        public double BottomLeftCornerSize { get; set; }
        public double BottomRightCornerSize { get; set; }
        public CornerTransformType CornersTransformType { get; set; }

        public string Key => $"CornersTransformation,size={TopLeftCornerSize},{TopRightCornerSize},{BottomLeftCornerSize},{BottomRightCornerSize},type={CornersTransformType}";
    }
}

namespace FFImageLoading.Cross
{
    [Register("ffimageloading/cross/MvxCachedImageView")]
    public class MvxCachedImageView : ImageView
    {
        private string _imagePath;

        public MvxCachedImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MvxCachedImageView(Context context)
            : base(context)
        {
        }

        public MvxCachedImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>Applied, in order, to every image the view loads.</summary>
        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        /// <summary>Shown while there is no image, or when ImagePath names none.</summary>
        public string DefaultImagePath { get; set; }

        public string ErrorImagePath { get; set; }

        /// <summary>The image shown: a web address, or the name of a drawable.</summary>
        public string ImagePath
        {
            get => _imagePath;
            set
            {
                if (_imagePath == value)
                    return;
                _imagePath = value;
                Load();
                ImagePathChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ImagePathChanged;

        /// <summary>Raised once the view shows the image of the current path.</summary>
        public event EventHandler Success;

        public event EventHandler Error;

        private void Load()
        {
            var path = string.IsNullOrEmpty(_imagePath) ? DefaultImagePath : _imagePath;
            ContentDescription = path;
            if (string.IsNullOrEmpty(path))
            {
                SetImageDrawable(null);
                return;
            }

            if (Uri.TryCreate(path, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
            {
                // A web image is only named: the text device shows the view's source.
                Success?.Invoke(this, EventArgs.Empty);
                return;
            }

            var name = System.IO.Path.GetFileNameWithoutExtension(path);
            var id = Context?.Resources?.GetIdentifier(name, "drawable", Context.PackageName) ?? 0;
            if (id == 0 && !string.IsNullOrEmpty(ErrorImagePath))
                id = Context?.Resources?.GetIdentifier(System.IO.Path.GetFileNameWithoutExtension(ErrorImagePath), "drawable", Context.PackageName) ?? 0;
            if (id == 0)
            {
                Error?.Invoke(this, EventArgs.Empty);
                return;
            }
            SetImageResource(id);
            Success?.Invoke(this, EventArgs.Empty);
        }
    }
}
