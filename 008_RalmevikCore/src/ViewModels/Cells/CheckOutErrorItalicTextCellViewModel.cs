/*
 * A checkout error text cell that has the same fields, defaults and constructor as
 * CheckOutErrorCellViewModel but is a separate type. It holds header text, a System.Drawing color
 * defaulting to white, a size defaulting to 12, and an alignment fixed at construction. Only the
 * text, color and size can change afterwards with notification.
 */
using System.Drawing;

using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckOutErrorItalicTextCellViewModel : BaseCellViewModel
    {
        // Default text size
        private const int DefaultTextSize = 12;
        
        private string _headerText;
        private Color _textColor;
        private int _textSize;
        /// <summary>
        /// Readonly, so the alignment set in the constructor stays for the cell's lifetime.
        /// </summary>
        private readonly TextAlignment _textAlignemnt;

        #region Lifecycle
                [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckOutErrorItalicTextCellViewModel(string headerText,
            int textSize = DefaultTextSize,
            Color? color = null,
            TextAlignment textAlignment = TextAlignment.Left,
            TextStyleEnum textStyleEnum = TextStyleEnum.Regular,
            Color? backgroundColor = null)
        {
            HeaderText = headerText;
            TextSize = textSize;
            _textAlignemnt = textAlignment;
            // Passing no color gives Color.White.
            TextColor = color ?? Color.White;
        }

        #endregion

        #region Public methods

        #endregion

        #region Commands

		#endregion

        #region Methods

        #endregion

        #region Properties

        public string HeaderText { get => _headerText; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _headerText, value); } }
        public Color TextColor { get => _textColor; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _textColor, value); } }
        public int TextSize { get => _textSize; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _textSize, value); } }
        /// <summary>
        /// Getter only, so there is no notification and no way to change the value after
        /// construction.
        /// </summary>
        public TextAlignment TextAlignment { [MethodImpl(MethodImplOptions.NoInlining)]get => _textAlignemnt; }

        #endregion
    }
}
