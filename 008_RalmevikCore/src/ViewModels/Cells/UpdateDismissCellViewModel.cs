/*
 * Row with two buttons, update and dismiss, styled Primary and Secondary. The constructor takes
 * both titles, both commands, an optional background color and a margin that defaults to 16. A
 * parameterless constructor and the UpdateButtonCommand and Margin aliases let callers set the row
 * up by property assignment.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class UpdateDismissCellViewModel : BaseCellViewModel
    {
        public UpdateDismissCellViewModel(string updateTitle, string dismissTitle, IMvxAsyncCommand dismissCommand, IMvxAsyncCommand updateCommand, Color? backgroundColor = default, int margin = 16)
        {
            UpdateButtonTitle = updateTitle;
            DismissButtonTitle = dismissTitle;
            // Both styles are get-only, so they are fixed at construction and callers cannot swap
            // which button is primary.
            DismissButtonStyle = ButtonStyle.Secondary;
            UpdateButtonStyle = ButtonStyle.Primary;
            // Commands arrive as IMvxAsyncCommand but are stored as IMvxCommand, so later
            // assignments through the setters can also take non-async commands.
            DismissCommand = dismissCommand;
            UpdateCommand = updateCommand;
            NeedMargin = margin;
            // Without a color, the background inherited from the base cell is left unchanged.
            if (backgroundColor.HasValue) BackgroundColor = backgroundColor.Value;
        }

        public ButtonStyle UpdateButtonStyle { get; }
        public ButtonStyle DismissButtonStyle { get; }

        private IMvxCommand _dismissCommand;
        public IMvxCommand DismissCommand
        {
            get => _dismissCommand;
            set => SetProperty(ref _dismissCommand, value);
        }

        private IMvxCommand _updateCommand;
        public IMvxCommand UpdateCommand
        {
            get => _updateCommand;
            set => SetProperty(ref _updateCommand, value);
        }

        private int _needMargin;
        public int NeedMargin
        {
            get => _needMargin;
            set => SetProperty(ref _needMargin, value);
        }

        /// <summary>
        /// No constructor sets this, so it starts false until a caller assigns it.
        /// </summary>
        private bool _IsEnabled;
        public bool IsEnabled
        {
            get => _IsEnabled;
            set => SetProperty(ref _IsEnabled, value);
        }

        private string _dismissButtonTitle;
        public string DismissButtonTitle
        {
            get => _dismissButtonTitle;
            set => SetProperty(ref _dismissButtonTitle, value);
        }

        private string _updateButtonTitle;
        public string UpdateButtonTitle
        {
            get => _updateButtonTitle;
            set => SetProperty(ref _updateButtonTitle, value);
        }

        // The names the checkout dialogs fill the row by.
        public UpdateDismissCellViewModel() : this(Strings.Update, Strings.Cancel, null, null) { }
        /// <summary>
        /// Reads and writes through UpdateCommand, so both names share one backing field.
        /// </summary>
        public IMvxCommand UpdateButtonCommand { get => UpdateCommand; set => UpdateCommand = value; }
        /// <summary>
        /// Shares NeedMargin's backing field; the constructor default of 16 is what this returns
        /// until changed.
        /// </summary>
        public int Margin { get => NeedMargin; set => NeedMargin = value; }
        private bool _takeSpaceOnHidden;
        /// <summary>
        /// Not set by any constructor, so it starts false.
        /// </summary>
        public bool TakeSpaceOnHidden { get => _takeSpaceOnHidden; set => SetProperty(ref _takeSpaceOnHidden, value); }
    }
}
