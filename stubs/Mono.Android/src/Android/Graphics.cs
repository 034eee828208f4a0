// Stand-in for Android.Graphics and Android.Graphics.Drawables. The text device draws nothing:
// paints, paths, shapes and canvases keep the values set on them and drawing calls are no-ops.
// A drawable made from a resource keeps the resource's name, which the screen text shows.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb) { _argb = argb; }

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a) { _argb = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff); }

        public Color(byte r, byte g, byte b, byte a) : this((int)r, g, b, a) { }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public int ToArgb() => _argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color LightGray => new Color(unchecked((int)0xffcccccc));
        public static Color Gray => new Color(unchecked((int)0xff888888));
        public static Color Transparent => new Color(0);
        public static Color Red => new Color(unchecked((int)0xffff0000));

        public static implicit operator int(Color color) => color._argb;

        internal static Color FromResource(int id) => new Color(ResourceTable.ColorValue(id));

        public override string ToString() => $"#{_argb:x8}";
    }

    public enum PaintFlags
    {
        AntiAlias = 1,
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public enum Format
    {
        Rgba8888 = 1,
        Translucent = -3,
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(TypefaceStyle style) { Style = style; }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface(TypefaceStyle.Normal);

        public static Typeface DefaultBold { get; } = new Typeface(TypefaceStyle.Bold);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(style);
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PathEffect : Java.Lang.Object { }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase) { }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0,
            Repeat = 1,
            Mirror = 2,
        }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { }
    }

    public class Matrix : Java.Lang.Object
    {
        /// <summary>
        /// PostRotate and PostTranslate leave the matrix unchanged and only return true, while
        /// Android concatenates the rotation or translation onto the matrix.
        /// </summary>
        public bool PostRotate(float degrees) => true;
        public bool PostTranslate(float dx, float dy) => true;
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }

        public Paint(PaintFlags flags) { AntiAlias = flags.HasFlag(PaintFlags.AntiAlias); }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public int Alpha { get; set; } = 255;
        public float StrokeWidth { get; set; }
        public float StrokeMiter { get; set; }
        public float TextSize { get; set; } = 12;
        public Align TextAlign { get; set; }
        public Typeface Typeface { get; private set; } = Typeface.Default;
        public Shader Shader { get; private set; }
        public Style PaintStyle { get; private set; } = Style.Fill;

        public void SetStyle(Style style) => PaintStyle = style;
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
        public Shader SetShader(Shader shader) => Shader = shader;
        /// <summary>
        /// The effect is returned but not kept, unlike Android, which stores it on the paint; the
        /// shadow layer below is ignored in the same way.
        /// </summary>
        public PathEffect SetPathEffect(PathEffect effect) => effect;
        public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor) { }

        /// <summary>Text measures as 0.6 of the text size per character and one text size high.</summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds)
            => bounds.Set(0, -(int)TextSize, (int)(TextSize * 0.6f * (end - start)), 0);

        /// <summary>
        /// Each character is a fixed 0.6 of the text size wide, rather than the measured glyph
        /// advances Android returns: text size 20 and "abcd" give 20 × 0.6 × 4 = 48.
        /// </summary>
        public float MeasureText(string text) => TextSize * 0.6f * (text?.Length ?? 0);

        public enum Align
        {
            Left = 0,
            Center = 1,
            Right = 2,
        }

        public enum Style
        {
            Fill = 0,
            Stroke = 1,
            FillAndStroke = 2,
        }
    }

    public class Path : Java.Lang.Object
    {
        public void MoveTo(float x, float y) { }
        public void LineTo(float x, float y) { }
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
        public void AddRect(RectF rect, Direction dir) { }
        public void AddOval(RectF oval, Direction dir) { }
        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir) { }
        public void Close() { }

        public enum Direction
        {
            Cw = 0,
            Ccw = 1,
        }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) => Set(left, top, right, bottom);

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void SetEmpty() => Set(0, 0, 0, 0);
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
        public float CenterX() => (Left + Right) / 2;
        public float CenterY() => (Top + Bottom) / 2;
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }

        /// <summary>
        /// Save always returns 1, whereas Android returns a save count that grows with each
        /// unrestored Save; ClipRect always reports true.
        /// </summary>
        public int Save() => 1;
        public void Restore() { }
        public void Translate(float dx, float dy) { }
        public void Rotate(float degrees) { }
        public bool ClipRect(RectF rect) => true;
        public bool ClipRect(Rect rect) => true;
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawRect(RectF rect, Paint paint) { }
        public void DrawRect(Rect rect, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
    }

    /// <summary>A bitmap keeps its pixels (ARGB ints).</summary>
    public class Bitmap : Java.Lang.Object
    {
        int[] _pixels;

        Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            _pixels = new int[width * height];
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// The config is ignored; a zero width or height gives an empty bitmap here, where Android
        /// throws IllegalArgumentException.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        /// <summary>
        /// Only Array.Copy bounds the copy, so a rectangle past the right edge runs into the next
        /// row instead of throwing as Android does; GetPixel does no check either.
        /// </summary>
        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
                Array.Copy(pixels, offset + row * stride, _pixels, (y + row) * Width + x, width);
        }

        public int GetPixel(int x, int y) => _pixels[y * Width + x];

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb8888 { get; } = new Config();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>The resource this drawable was made from (null if made in code).</summary>
        internal string ResourceName { get; set; }

        public Rect Bounds { get; set; } = new Rect();

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public abstract int Opacity { get; }

        public ColorFilter ColorFilter { get; private set; }

        internal void KeepColorFilter(ColorFilter filter) => ColorFilter = filter;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        public virtual Drawable Mutate() => this;

        public void InvalidateSelf() => Device.Invalidate();

        /// <summary>The placeholder drawable of a resource (the app's drawables are blank shapes;
        /// a layer list's layers keep their ids).</summary>
        internal static Drawable FromResource(int id)
        {
            var name = ResourceTable.NameOf(id) ?? throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}");
            if (name.EndsWith("_badge", StringComparison.Ordinal))
                return new LayerDrawable(new Drawable[] { new ShapeDrawable() }) { ResourceName = name };
            return new ShapeDrawable { ResourceName = name };
        }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
    }

    /// <summary>A blank shape, as the app's placeholder drawables are.</summary>
    public class ShapeDrawable : Drawable
    {
        public override void Draw(Canvas canvas) { }
        /// <summary>
        /// Alpha is ignored and Opacity is always translucent, unlike Android's ShapeDrawable,
        /// which applies the alpha to its paint and derives the opacity from it.
        /// </summary>
        public override void SetAlpha(int alpha) { }
        public override void SetColorFilter(ColorFilter colorFilter) => KeepColorFilter(colorFilter);
        public override int Opacity => (int)Format.Translucent;
    }

    public class ColorDrawable : ShapeDrawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class BitmapDrawable : ShapeDrawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    public class GradientDrawable : ShapeDrawable
    {
        public GradientDrawable() { }

        public GradientDrawable(Orientation orientation, int[] colors) { Colors = colors; }

        public int[] Colors { get; private set; }
        public ShapeType Shape { get; private set; }
        public float CornerRadius { get; private set; }

        public void SetColor(int argb) => Colors = new[] { argb };
        public void SetColor(Color color) => Colors = new[] { color.ToArgb() };
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetCornerRadii(float[] radii) { }
        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetStroke(int width, int color) { }
        public void SetStroke(int width, Color color) { }

        public enum Orientation
        {
            TopBottom = 0,
            LeftRight = 6,
        }
    }

    public class LayerDrawable : ShapeDrawable
    {
        readonly Dictionary<int, Drawable> _layers = new Dictionary<int, Drawable>();

        /// <summary>
        /// The given layers are dropped, so FindDrawableByLayerId finds only drawables set by id;
        /// SetDrawableByLayerId adds any id and returns true, where Android replaces only an
        /// existing layer and returns false otherwise.
        /// </summary>
        public LayerDrawable(Drawable[] layers) { }

        public bool SetDrawableByLayerId(int id, Drawable drawable)
        {
            _layers[id] = drawable;
            return true;
        }

        public Drawable FindDrawableByLayerId(int id) => _layers.TryGetValue(id, out var d) ? d : null;
    }
}
