/*
 * Backs one row of a rewards list. The constructor turns a reward's title, issue and expiry dates
 * and used flag into display strings and flags, and keeps the given navigation callback as
 * OnCellSelected. Selection state is handled apart from that: each assignment to IsSelected
 * recomputes the checkbox image in SelectedImage, so the two stay in step.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardListCellViewModel : BaseCellViewModel, IHandleSelection
    {
        public virtual bool HandleSelection => true;

        public virtual bool IsMultiSelect => false;
        public Func<Task> OnCellSelected { get; private set; }

        private string _titleLabelText;
        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        private string _issueDateText;
        public string IssueDateText
        {
            get => _issueDateText;
            set => SetProperty(ref _issueDateText, value);
        }

        private string _expirationLabelText;
        public string ExpirationLabelText
        {
            get => _expirationLabelText;
            set => SetProperty(ref _expirationLabelText, value);
        }

        private bool _isUsed;
        public bool IsUsed
        {
            get => _isUsed;
            set => SetProperty(ref _isUsed, value);
        }

        private bool _chevronVisible;
        public bool ChevronVisible
        {
            get => _chevronVisible;
            set => SetProperty(ref _chevronVisible, value);
        }

        private string _selectedImage;

        public string SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }

        /// <summary>
        /// Until IsSelected is first assigned, SelectedImage stays null, since the constructor
        /// never sets it.
        /// </summary>
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // SetImage runs after SetProperty even when the value did not change, so
                // SelectedImage is recomputed on every assignment.
                SetProperty(ref _isSelected, value);
                SetImage();
            }
        }

        public RewardListCellViewModel(string title, DateTime issueDate, DateTime expirationDate, bool isUsed, Func<Task> navigationAction)
        {
            TitleLabelText = title;
            // The "/" in a custom format is the current culture's date separator, so this gives a
            // two-digit month, a two-digit day and a four-digit year, joined by that separator.
            IssueDateText = issueDate.ToString("MM/dd/yyyy");
            ExpirationLabelText = string.Format(Strings.Expiration_Text, expirationDate.ToString("MM/dd/yyyy"));
            IsUsed = isUsed;
            OnCellSelected = navigationAction;
            
            // Used rewards hide the chevron. The flag is set once here and does not follow later
            // changes to IsUsed.
            ChevronVisible = !isUsed;
        }

        private void SetImage()
        {
            SelectedImage = IsSelected ? "ic_checkbox_checked" : "ic_checkbox_unchecked";
        }
    }
}
