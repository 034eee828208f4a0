/*
 * Header cell with a title and a close (cross) button. Both parameterized constructors set the
 * title, alignment, text style, optional color, size and background, then derive a TextStyleEnum
 * and a (style, size) pair for the view. The first takes an async command as given; the second
 * wraps a synchronous command in an async one that waits 100 ms before running it. A parameterless
 * constructor plus the TitleLabel, CrossButtonCommand and Margin properties let callers fill the
 * header by property assignment instead.
 */
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using System;
using System.Drawing;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TitleHeaderWithCrossViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Default for the textSize parameter; 28 applies unless the caller passes another value.
        /// </summary>
        private const int DefaultTextSize = 28;
        private string _TitleText;
        public string TitleText { get => _TitleText; set => SetProperty(ref _TitleText, value); }
        private Color _textColor;
        public Color TextColor { get => _textColor; set => SetProperty(ref _textColor, value); }
        private TextAlignment _textAlignment;
        public TextAlignment TextAlignment
        {
            get => _textAlignment;
            set => SetProperty(ref _textAlignment, value);
        }
        private TextStyle _textStyle;
        public TextStyle TextStyle
        {
            get => _textStyle;
            set => SetProperty(ref _textStyle, value);
        }
        private Tuple<TextStyleEnum, int> _textStyleEnumWithSize;
        public Tuple<TextStyleEnum, int> TextStyleEnumWithSize
        {
            get => _textStyleEnumWithSize;
            set => SetProperty(ref _textStyleEnumWithSize, value);
        }
        private TextStyleEnum _titleTextStyle;
        public TextStyleEnum TitleTextStyle
        {
            get => _titleTextStyle;
            set => SetProperty(ref _titleTextStyle, value);
        }
        private TextStyleEnum _textStyleEnum;
        public TextStyleEnum TextStyleEnum
        {
            get => _textStyleEnum;
            set => SetProperty(ref _textStyleEnum, value);
        }
        private int _textSize;
        public int TextSize
        {
            get => _textSize;
            set => SetProperty(ref _textSize, value);
        }

        public TitleHeaderWithCrossViewModel(string title, IMvxAsyncCommand onClicked,
            int textSize = DefaultTextSize,
            Color? color = default,
            TextAlignment textAlignment = TextAlignment.Left,
            TextStyle textStyle = TextStyle.H2,
            Color? backgroundColor = default)
        {
            closeCommand = onClicked;
            TitleText = title;
            TextAlignment = textAlignment;
            // A supplied color switches the title to the CustomColor style and is copied into
            // TextColor; without one the Header style is used and TextColor keeps its default.
            TitleTextStyle = color.HasValue ? TextStyleEnum.CustomColor : TextStyleEnum.Header;
            if (color.HasValue) TextColor = color.Value;
            TextStyle = textStyle;
            // Zero or negative sizes are ignored, and no other assignment sets TextSize, so it
            // stays 0; for example, textSize -1 gives a pair of (style, 0).
            if (textSize > 0) this.TextSize = textSize;
            if (backgroundColor.HasValue) BackgroundColor = backgroundColor.Value;
            TextStyleEnum = LesUtils.ConvertTextStyleToTextStyleEnum(textStyle);
            // The pair is built after TextSize and TextStyleEnum are final, so it holds the size
            // actually stored; later changes to either property do not update it.
            TextStyleEnumWithSize = new Tuple<TextStyleEnum, int>(TextStyleEnum, TextSize);
        }

        /// <summary>
        /// This is separate from closeCommand, which CrossButtonCommand exposes; no constructor
        /// assigns it.
        /// </summary>
        private IMvxAsyncCommand _onClosedCommand;
        public IMvxAsyncCommand OnClosedCommand
        {
            get => _onClosedCommand;
            set => SetProperty(ref _onClosedCommand, value);
        }

        public TitleHeaderWithCrossViewModel(string title, IMvxCommand onClicked,
            int textSize = DefaultTextSize,
            Color? color = default,
            TextAlignment textAlignment = TextAlignment.Left,
            TextStyle textStyle = TextStyle.H2,
            Color? backgroundColor = default)
        {
            // The synchronous command is wrapped so CrossButtonCommand stays async. The 100 ms
            // wait runs before Execute, and a null onClicked makes a tap do nothing after the
            // delay.
            var command = new MvxAsyncCommand(new Func<Task>(async () =>
            {
                await Task.Delay(100);
                onClicked?.Execute();
            }));
            closeCommand = command;
            TitleText = title;
            TextAlignment = textAlignment;
            TitleTextStyle = color.HasValue ? TextStyleEnum.CustomColor : TextStyleEnum.Header;
            if (color.HasValue) TextColor = color.Value;
            TextStyle = textStyle;
            // Same size rule as the async overload: a non-positive textSize leaves TextSize at 0.
            if (textSize > 0) this.TextSize = textSize;
            if (backgroundColor.HasValue) BackgroundColor = backgroundColor.Value;
            TextStyleEnum = LesUtils.ConvertTextStyleToTextStyleEnum(textStyle);
            TextStyleEnumWithSize = new Tuple<TextStyleEnum, int>(TextStyleEnum, TextSize);
        }

        // The names the checkout dialogs fill the header by.
        private IMvxAsyncCommand closeCommand;
        /// <summary>
        /// Leaves every property at its default, including TextSize 0 and a null close command,
        /// until the caller sets them.
        /// </summary>
        public TitleHeaderWithCrossViewModel() { }
        public string TitleLabel { get => TitleText; set => TitleText = value; }
        /// <summary>
        /// Reads and writes the same closeCommand field the constructors fill, so setting it
        /// replaces the command given at construction.
        /// </summary>
        public IMvxAsyncCommand CrossButtonCommand { get => closeCommand; set => SetProperty(ref closeCommand, value); }
        private int _margin;
        public int Margin { get => _margin; set => SetProperty(ref _margin, value); }
    }
}
