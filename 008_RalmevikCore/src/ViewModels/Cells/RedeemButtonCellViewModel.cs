/*
 * Holds the look of a redeem header cell: its text, size, colour and alignment, all taken from
 * constructor arguments or their defaults.
 */
using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System.Drawing;

    public class RedeemButtonCellViewModel : BaseCellViewModel
    {
        public int TextSize
        {
            get => _textSize;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._textSize = value;
        }

        public TextAlignment TextAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Size used when the caller passes no textSize.
        /// </summary>
        private const int DefaultTextSize = 18;
        private string _headerText = default(string);

        public string HeaderText
        {
            get => _headerText;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._headerText = value;
        }

        private Color _textColor = default(Color);

        public Color TextColor
        {
            get => _textColor;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._textColor = value;
        }

        private int _textSize = default(int);
        private readonly Ralmevik.Core.Tools.Enums.TextAlignment _textAlignment;

        /// <summary>
        /// The colour parameters are nullable because Color is a struct with no compile-time
        /// constant, so null stands for the default and is resolved in the body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RedeemButtonCellViewModel(string headerText,
                                         int textSize = DefaultTextSize,
                                         Color? color = null,
                                         Ralmevik.Core.Tools.Enums.TextAlignment textAlignment = Ralmevik.Core.Tools.Enums.TextAlignment.Left,
                                         TextStyleEnum textStyleEnum = Ralmevik.Core.Tools.Enums.TextStyleEnum.Regular,
                                         Color? backgroundColor = null)
        {
            HeaderText = headerText;
            TextSize = textSize;
            // No colour given means black text, so new RedeemButtonCellViewModel("Redeem") ends
            // with TextColor Color.Black and TextSize 18.
            TextColor = color ?? Color.Black;
            _textAlignment = textAlignment;
        }
    }
}
