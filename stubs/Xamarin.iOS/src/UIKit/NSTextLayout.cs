// Stand-in for UIKit's text layout classes NSTextStorage and NSLayoutManager (NSTextContainer is in
// UITextInput.cs): one glyph per character, each as wide and high as NSString.StringSize measures
// it in its run's font, laid out in lines broken at the container's width (none when the width is
// zero) and cut off after its maximum number of lines.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public class NSTextStorage : NSMutableAttributedString
	{
		public void AddLayoutManager (NSLayoutManager manager)
		{
			manager.TextStorage = this;
		}
	}

	public class NSLayoutManager : NSObject
	{
		public NSTextStorage TextStorage { get; internal set; }

		// Each layout call is given its container, so none is kept here.
		public void AddTextContainer (NSTextContainer container) { }

		public NSRange GetGlyphRange (NSRange characterRange, out NSRange actualCharacterRange)
		{
			nint length = TextStorage?.Length ?? 0;
			var start = (nint) Math.Min (Math.Max (0, (long) characterRange.Location), length);
			var end = (nint) Math.Min (Math.Max (start, (long) (characterRange.Location + characterRange.Length)), length);
			actualCharacterRange = new NSRange (start, end - start);
			return actualCharacterRange;
		}

		public CGRect GetUsedRect (NSTextContainer container) => Union (Layout (container));

		public CGRect GetBoundingRect (NSRange glyphRange, NSTextContainer container)
			=> Union (Layout (container).Where ((rect, i) => i >= glyphRange.Location && i < glyphRange.Location + glyphRange.Length));

		static CGRect Union (IEnumerable<CGRect> rects)
		{
			var all = rects.Where (r => r.Width > 0 || r.Height > 0).ToList ();
			if (all.Count == 0)
				return CGRect.Empty;
			var x = all.Min (r => r.X);
			var y = all.Min (r => r.Y);
			return new CGRect (x, y, all.Max (r => r.X + r.Width) - x, all.Max (r => r.Y + r.Height) - y);
		}

		// The glyph rectangles of the container's text; a glyph past the last line gets an empty one.
		List<CGRect> Layout (NSTextContainer container)
		{
			var glyphs = new List<CGRect> ();
			var text = TextStorage?.Value ?? "";
			double padding = container.LineFragmentPadding, width = container.Size.Width;
			double x = padding, y = 0, lineHeight = 0;
			int line = 1;
			for (int i = 0; i < text.Length; i++) {
				var size = new NSString (text [i] == '\n' ? " " : text [i].ToString ()).StringSize (TextStorage.GetUIKitAttributes (i, out _).Font);
				if (text [i] == '\n' || (width > 0 && x > padding && x + size.Width > width - padding)) {
					y += lineHeight;
					x = padding;
					lineHeight = 0;
					line++;
				}
				bool shown = container.MaximumNumberOfLines == 0 || line <= (int) container.MaximumNumberOfLines;
				glyphs.Add (shown && text [i] != '\n' ? new CGRect (x, y, size.Width, size.Height) : CGRect.Empty);
				if (text [i] != '\n') {
					x += (double) size.Width;
					lineHeight = Math.Max (lineHeight, (double) size.Height);
				}
			}
			return glyphs;
		}
	}
}
