/*
 * Shows a form section header with optional subtext, storing the texts and a text colour for
 * binding.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class EditFormHeaderCellViewModel : BaseCellViewModel
    {
        private string _headerText;
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        private string _subText;
        public string SubText
        {
            get => _subText;
            set => SetProperty(ref _subText, value);
        }

        private bool _isSubTextVisible;
        public bool IsSubTextVisible
        {
            get => _isSubTextVisible;
            set => SetProperty(ref _isSubTextVisible, value);
        }

        private Color _textColor;
        public Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }

        public EditFormHeaderCellViewModel(string headerText, string subText = "", Color textColor = default(Color))
        {
            HeaderText = headerText;
            SubText = subText;
            // default(Color) is empty, so callers that pass no colour get the dark grey constant.
            TextColor = textColor.IsEmpty ? Colors.DarkGreyText : textColor;
            // The subtext shows only when it is non-null and non-empty, so the default "" hides
            // it.
            IsSubTextVisible = !string.IsNullOrEmpty(subText);
        }
    }
}
