using FluentValidation;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.Presenters.Attributes;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntrySecureCodeCellViewModel : EntryCheckoutCellViewModel
    {
        /// <summary>
        /// Hides the base margin with a separate field; the base constructors still write the base
        /// field of 16.
        /// </summary>
        private int _needMargin = 69;

        public new int NeedMargin { get => _needMargin; set => RaiseAndSetIfChanged(ref _needMargin, value); }

        // The names the security-code cell binds by: computed from the entry's own members.
        public bool IsRequired => IsRequiredVisibile;
        private IMvxCommand _editingEndedCommand;
        public IMvxCommand EditingEndedCommand => _editingEndedCommand ??= new MvxCommand(Validate);

        /// <summary>
        /// A required security-code entry under the title.
        /// </summary>
        public EntrySecureCodeCellViewModel(string title) : base(title, string.Empty, isRequired: true)
        {
        }
    }
}
