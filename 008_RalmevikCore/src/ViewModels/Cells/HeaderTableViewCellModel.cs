/*
 * Backs a table header cell with a title and a subtitle, their visibility flags, a text colour,
 * text styles and a margin value. Two constructors cover the two uses. One takes title visibility
 * and the header style from the caller. The other derives both visibilities from the texts and
 * applies fixed bold and medium styles together with a margin.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HeaderTableViewCellModel : BaseCellViewModel
    {
        string _titleText;
        string _subtitleText;
        Color _textColor;
        bool _titleVisibility;
        bool _subtitleVisibility;
        TextStyleEnum _titleHeaderTextStyle;
        TextStyle _subTextStyle;
        TextStyle _titleStyle;
        /// <summary>
        /// Zero unless the margin constructor or a caller sets it.
        /// </summary>
        int _needMargin = 0;
        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                RaisePropertyChanged(() => TitleText);
            }
        }

        public string SubTitleText
        {
            get => _subtitleText;
            set
            {
                _subtitleText = value;
                RaisePropertyChanged(() => SubTitleText);
            }
        }

        public Color TextColor
        {
            get => _textColor;
            set
            {
                _textColor = value;
                RaisePropertyChanged(() => TextColor);

            }
        }

        public bool TitleVisibility
        {
            get => _titleVisibility;
            set
            {
                _titleVisibility = value;
                RaisePropertyChanged(() => TitleVisibility);
            }
        }

        public bool SubTitleVisibility

        {
            get => _subtitleVisibility;
            set
            {
                _subtitleVisibility = value;
                RaisePropertyChanged(() => SubTitleVisibility);
            }
        }

        public TextStyleEnum TitleHeaderTextStyle
        {
            get => _titleHeaderTextStyle;
            set
            {
                _titleHeaderTextStyle = value;
                RaisePropertyChanged(() => TitleHeaderTextStyle);
            }
        }
        public TextStyle SubTextStyle
        {
            get => _subTextStyle;
            set
            {
                _subTextStyle = value;
                RaisePropertyChanged(() => SubTextStyle);
            }
        }

        public TextStyle TitleStyle
        {
            get => _titleStyle;
            set
            {
                _titleStyle = value;
                RaisePropertyChanged(() => TitleStyle);
            }
        }

        public int NeedMargin
        {
            get => _needMargin;
            set
            {
                _needMargin = value;
                
                RaisePropertyChanged(() => NeedMargin);
            }
        }
        /// <summary>
        /// Writes fields directly, so no notifications fire. The subtitle is shown only when it has
        /// non-whitespace text, so null, "" and "  " all hide it. SubTextStyle, TitleStyle and
        /// TextColor keep their default values here.
        /// </summary>
        public HeaderTableViewCellModel(string titleText,
                                        string subtitleText,  bool titleVisibility = true,TextStyleEnum textStyleEnum = TextStyleEnum.Regular)
        {

            _titleText = titleText;
            _subtitleText = subtitleText;
            _titleVisibility = titleVisibility;
            _subtitleVisibility = string.IsNullOrWhiteSpace(subtitleText) ? false : true;
            _titleHeaderTextStyle = textStyleEnum;

        }
        /// <summary>
        /// Both visibilities come from the texts, so an empty or whitespace title hides the title
        /// as well. The header style is always Bold, the subtitle style LargeMedium and the title
        /// style Medium.
        /// </summary>
        public HeaderTableViewCellModel(string titleText,
                                       string subtitleText, int margin)
        {

            _titleText = titleText;
            _subtitleText = subtitleText;
            _titleVisibility = string.IsNullOrWhiteSpace(titleText) ? false : true;
            _subtitleVisibility = string.IsNullOrWhiteSpace(subtitleText) ? false : true;
            _titleHeaderTextStyle = TextStyleEnum.Bold;
            _subTextStyle = TextStyle.LargeMedium;
            _titleStyle = TextStyle.Medium;
            // Set through the property, so only the margin raises a change notification in this
            // constructor.
            NeedMargin = margin;

        }
    }
}
