/*
 * Spacer cell for lists. The parameterless constructor leaves every property at its default; the
 * other sets text, height and, optionally, a background. Title, Subtitle, the title font, subtitle
 * colour and line-break mode are plain auto-properties that raise no change notification, so set
 * them before the cell is bound.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class EmptyCellViewModel : BaseCellViewModel
    {
        public EmptyCellViewModel() : base()
        {
        }

        /// <summary>
        /// A header gap of the given height and colour, with an optional title and subtitle.
        /// </summary>
        public EmptyCellViewModel(string text, int HeaderHeight = 0, System.Drawing.Color? BackGroundColor = null) : base()
        {
            Text = text;
            this.HeaderHeight = HeaderHeight;
            if (BackGroundColor.HasValue)
                BackgroundColor = BackGroundColor.Value;
        }

        public string Text { get; set; }

        public int HeaderHeight { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public AppFont TitleFont { get; set; }

        public System.Drawing.Color SubtitleColor { get; set; }

        public LineBreakMode SubtitleLineBreakMode { get; set; }
    }
}
