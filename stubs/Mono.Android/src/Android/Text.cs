// Stand-in for Android.Text (spans, editable text, text watchers, input types, HTML), Android.Text.Method
// and Android.Text.Style. Spans are kept but change nothing on the text device; HTML becomes its
// plain text, with tag handlers called for the tags the converter does not know, as Android does.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence { }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(ICharSequence text);
        IEditable Append(string text);
        IEditable Replace(int st, int en, ICharSequence text);
        IEditable Replace(int st, int en, string text);
        void Clear();
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberFlagDecimal = 8192,
        TextFlagCapSentences = 16384,
        TextFlagNoSuggestions = 524288,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        protected readonly string Value;

        public SpannedString(string text) { Value = text ?? string.Empty; }

        public SpannedString(ICharSequence text) : this(text?.ToString()) { }

        public int Length() => Value.Length;

        public char CharAt(int index) => Value[index];

        public override string ToString() => Value;
    }

    public class SpannableString : SpannedString, ISpannable
    {
        readonly List<(Java.Lang.Object What, int Start, int End)> _spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string source) : base(source) { }

        public SpannableString(ICharSequence source) : base(source) { }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Value.Length || start > end)
                throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {Value.Length}");
            _spans.Add((what, start, end));
        }
    }

    public class IndexOutOfBoundsException : Java.Lang.RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    /// <summary>Growing text for HTML conversion and tag handlers.</summary>
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly StringBuilder _text = new StringBuilder();

        public SpannableStringBuilder() { }

        public SpannableStringBuilder(string text) { _text.Append(text); }

        public int Length() => _text.Length;
        public char CharAt(int index) => _text[index];
        public IEditable Append(ICharSequence text) { _text.Append(text?.ToString()); return this; }
        public IEditable Append(string text) { _text.Append(text); return this; }
        public IEditable Replace(int st, int en, ICharSequence text) => Replace(st, en, text?.ToString());
        public IEditable Replace(int st, int en, string text) { _text.Remove(st, en - st).Insert(st, text); return this; }
        public void Clear() => _text.Clear();
        /// <summary>
        /// Spans are dropped here, unlike Android, which keeps them and checks their bounds.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() => _text.ToString();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public static class Selection
    {
        /// <summary>
        /// This is always the text length (0 for null), where Android returns -1 when no selection
        /// is set; SetSelection does nothing.
        /// </summary>
        public static int GetSelectionEnd(ICharSequence text) => text?.Length() ?? 0;

        public static void SetSelection(ISpannable text, int index) { }
    }

    public class TextPaint : Paint
    {
    }

    public class Layout : Java.Lang.Object
    {
        public enum Alignment
        {
            AlignNormal = 0,
            AlignOpposite = 1,
            AlignCenter = 2,
        }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            // Lines are estimated from MeasureText instead of by word wrapping: text size 12, 20
            // characters and width 100 give ceil(144 / 100) = 2 lines, and with spacing 1 and 0 a
            // height of 24.
            var lines = width <= 0 ? 1 : (int)System.Math.Ceiling(paint.MeasureText(source) / width);
            Height = (int)(System.Math.Max(1, lines) * paint.TextSize * spacingmult + spacingadd);
        }

        public int Height { get; }

        public void Draw(Canvas canvas) { }
    }

    public static class Html
    {
        public interface ITagHandler : IJavaObject
        {
            void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader);
        }

        public interface IImageGetter : IJavaObject { }

        static readonly HashSet<string> Known = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "b", "strong", "i", "em", "u", "a", "p", "div", "br", "span", "font", "h1", "h2", "h3", "h4", "h5", "h6",
            "big", "small", "sub", "sup", "tt", "blockquote", "ul", "li", "html", "body", "head", "strike", "del", "s",
        };

        /// <summary>The plain text of an HTML fragment: block tags end lines, entities are decoded,
        /// tags Android does not handle itself go to the tag handler.</summary>
        internal static ISpanned FromHtml(string source, ITagHandler tagHandler)
        {
            var output = new SpannableStringBuilder();
            source ??= string.Empty;
            source = Regex.Replace(source, "<(script|style)[\\s\\S]*?</\\1>", "", RegexOptions.IgnoreCase);
            var pos = 0;
            foreach (Match m in Regex.Matches(source, "<(/?)([a-zA-Z0-9]+)[^>]*?(/?)>"))
            {
                output.Append(Collapse(WebUtility.HtmlDecode(source.Substring(pos, m.Index - pos))));
                pos = m.Index + m.Length;
                var closing = m.Groups[1].Value == "/";
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (tagHandler != null && (!Known.Contains(tag) || tag == "li" || tag == "ul"))
                {
                    // The XML reader is null here, whereas Android passes the parser's reader to
                    // the handler.
                    tagHandler.HandleTag(!closing, tag, output, null);
                    if (m.Groups[3].Value == "/")
                        tagHandler.HandleTag(false, tag, output, null);
                    if (!Known.Contains(tag))
                        continue;
                }
                if (tag == "br" || ((tag == "p" || tag == "div" || tag.StartsWith("h", StringComparison.Ordinal) && tag.Length == 2) && closing) || (tag == "li" && tagHandler == null && !closing))
                    output.Append("\n");
            }
            output.Append(Collapse(WebUtility.HtmlDecode(source.Substring(pos))));
            // Formatting tags add no spans, so bold, italic and links are lost here, unlike
            // Android's converter, which marks them with spans.
            return new SpannedString(output.ToString().Trim('\n', ' '));
        }

        static string Collapse(string text) => Regex.Replace(text, "\\s+", " ");
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }

    public interface ITransformationMethod : IJavaObject { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    /// <summary>Shows the text as dots on the screen text.</summary>
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Text.Style
{
    public class CharacterStyle : Java.Lang.Object { }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public ForegroundColorSpan(int color) { ForegroundColor = new Color(color); }
        public Color ForegroundColor { get; }
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }
}
