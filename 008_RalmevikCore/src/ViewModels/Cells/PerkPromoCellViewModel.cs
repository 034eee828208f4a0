/*
 * Holds the text, icon, colours and optional tap command for a perk promotion cell. When the
 * caller omits the colours, the constructor substitutes defaults. The outer colour is written to
 * the base class BackgroundColor rather than to a field of this class.
 */
using MvvmCross.Commands;
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerkPromoCellViewModel : BaseCellViewModel
    {
        private string _icon;
        private string _title;
        private string _details;
        private Color _innerBackroundColor;
        private IMvxAsyncCommand _tapCommand;

        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        public string Details
        {
            get => _details;
            set => SetProperty(ref _details, value);
        }
        public Color InnerBackroundColor
        {
            get => _innerBackroundColor;
            set => SetProperty(ref _innerBackroundColor, value);
        }
        public IMvxAsyncCommand OnTapCommand
        {
            get => _tapCommand;
            set => SetProperty(ref _tapCommand, value);
        }
        public PerkPromoCellViewModel(string title, string details, string icon, Color? backgroundColor = null, Color? outerBackgroundColor = null, IMvxAsyncCommand tapCommand = null)
        {
            Title = title;
            Details = details;
            Icon = icon;
            // The nullable parameters let callers omit a colour. ?? substitutes the default only
            // for null, so an explicitly passed colour is kept as given.
            InnerBackroundColor = backgroundColor ?? Color.FromArgb(28, 50, 93, 85);
            BackgroundColor = outerBackgroundColor ?? Color.White;
            // With no tap command the cell has no tap action.
            OnTapCommand = tapCommand;
        }
    }
}
