/*
 * Backs a help prompt cell: a fixed localized title, a subtitle from the caller, a button style
 * that defaults to Primary, and a command the view binds to its button. All four values are set
 * once in the constructor.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class NeedHelpCellViewModel : BaseCellViewModel
    {
        private string _titleLabelText;
        private string _subTitleLabelText;
        private ButtonStyle _style;
        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        public string SubTitleLabelText
        {
            get => _subTitleLabelText;
            set => SetProperty(ref _subTitleLabelText, value);
        }
        
        /// <summary>
        /// A plain auto-property, so reassigning it raises no change notice and bound views keep
        /// the old command.
        /// </summary>
        public IMvxAsyncCommand StoreLocatorCommand { get; set; }
        
        public ButtonStyle Style
        {
            get => _style;
            set => SetProperty(ref _style, value);
        }
        
        public NeedHelpCellViewModel(string subtitle, IMvxAsyncCommand storeLocatorCommand, ButtonStyle style = ButtonStyle.Primary)
        {
            TitleLabelText = Strings.Need_Help;
            SubTitleLabelText = subtitle;
            StoreLocatorCommand = storeLocatorCommand;
            Style = style;
        }
    }
}
