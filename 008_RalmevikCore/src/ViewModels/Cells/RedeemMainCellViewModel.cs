/*
 * A tappable banner row with a title, an icon and a banner colour. Choosing it runs the action
 * supplied by the creator.
 */
using MvvmCross.Commands;
using System;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels;
using System.Threading.Tasks;


namespace Ralmevik.Core.ViewModels.Cells
{
    public class RedeemMainCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _titleLabelText;
        private string _iconImageViewSource;
        private Color _bannerColor;
        /// <summary>
        /// Marks the row as selectable, so selection goes through OnCellSelected.
        /// </summary>
        public bool HandleSelection => true;
        public Func<Task> OnCellSelected { get; private set; }

        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        public string IconImageViewSource
        {
            get => _iconImageViewSource;
            set => SetProperty(ref _iconImageViewSource, value);
        }

        public Color BannerColor
        {
            get => _bannerColor;
            set => SetProperty(ref _bannerColor, value);
        }

        public RedeemMainCellViewModel(string titleText, string iconSource, Func<Task> navigationAction, Color bannerColor)
        {
            // The action is stored as given; the cell does no navigation of its own.
            OnCellSelected = navigationAction;
            BannerColor = bannerColor;
            IconImageViewSource = iconSource;
            TitleLabelText = titleText;
        }
    }
}
