/*
 * A tappable member-deal row with a title, an upper-cased description, an icon source and an
 * expiration line formatted from the date. The chevron is shown, and taps run the delegate the
 * creator passes in. Selection is always handled, but the property is virtual so a subclass can
 * change that.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class MemberDealListCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _titleLabelText;
        private string _descriptionLabelText;
        private string _iconImageViewSource;
        private string _expirationLabelText;
        private bool _chevronVisible;
        
        public virtual bool HandleSelection => true;

        public Func<Task> OnCellSelected { get; private set; }

        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        public string DescriptionLabelText
        {
            get => _descriptionLabelText;
            set => SetProperty(ref _descriptionLabelText, value);
        }

        public string IconImageViewSource
        {
            get => _iconImageViewSource;
            set => SetProperty(ref _iconImageViewSource, value);
        }

        public string ExpirationLabelText
        {
            get => _expirationLabelText;
            set => SetProperty(ref _expirationLabelText, value);
        }

        public bool ChevronVisible
        {
            get => _chevronVisible;
            set => SetProperty(ref _chevronVisible, value);
        }

        public MemberDealListCellViewModel(
            string title,
            string description,
            string imageSource,
            DateTime expirationDate,
            Func<Task> navigationAction)
        {
            TitleLabelText = title;
            // A null description stays null instead of throwing, and ToUpper uses the current
            // culture.
            DescriptionLabelText = description?.ToUpper();
            IconImageViewSource = imageSource;
            // The date goes into the expiration text month first with a four-digit year, and '/'
            // follows the current culture's date separator.
            ExpirationLabelText = string.Format(Strings.Expiration_Text, expirationDate.ToString("MM/dd/yyyy"));
            OnCellSelected = navigationAction;
            ChevronVisible = true;
        }
    }
}
