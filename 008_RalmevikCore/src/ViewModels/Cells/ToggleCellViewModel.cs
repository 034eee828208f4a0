/*
 * A list cell with a title, a description and an on/off value. Its toggle command does not change
 * Enabled. It hands the cell to a callback supplied by the owner, which decides what the new state
 * should be and sets it. With no callback, a toggle does nothing. The title's text style defaults
 * to bold unless the caller passes another one.
 */
using System;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ToggleCellViewModel : BaseCellViewModel
    {
        private IMvxCommand _toggleCommand;
        private string _title, _description;
        private bool _enabled;
        /// <summary>
        /// Receives this cell, so one handler can serve many cells and tell them apart by the
        /// instance.
        /// </summary>
        private readonly Action<ToggleCellViewModel> _onToggled;
        private TextStyleEnum _titleTextStyle;

        public IMvxCommand ToggleCommand
        {
            // Built on first read and cached, so every binding gets the same command instance.
            get { return _toggleCommand ?? (_toggleCommand = new MvxCommand(DoToggle)); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }

        public TextStyleEnum TitleTextStyle
        {
            get { return _titleTextStyle; }
            set { SetProperty(ref _titleTextStyle, value); }
        }

        /// <summary>
        /// Enabled only sets the starting value. Later changes must come from the onToggled
        /// callback or from other code that sets Enabled.
        /// </summary>
        public ToggleCellViewModel(string title, string description, bool enabled, Action<ToggleCellViewModel> onToggled = null, TextStyleEnum textStyleEnum = TextStyleEnum.Bold)
        {
            Title = title;
            Description = description;
            Enabled = enabled;
            _onToggled = onToggled;
            TitleTextStyle = textStyleEnum;
        }

        /// <summary>
        /// Enabled is left unchanged here. If no callback was supplied, the null-conditional makes
        /// the toggle do nothing.
        /// </summary>
        private void DoToggle()
        {
            _onToggled?.Invoke(this);
        }

    }
}
