/*
 * Backs a plain row in the manage pool list with a text and two icon sources. It implements
 * IHandleSelection so that a tap on the row runs the callback it was given.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ManagePoolBasicTableCellViewModel : BaseCellViewModel, IHandleSelection
    {
        string _itemText;

        string _primaryIconSource;

        string _secondaryIconSource;

        public string ItemText
        {
            get => _itemText;
            set
            {
                _itemText = value;
                RaisePropertyChanged(() => ItemText);
            }
        }

        public string PrimaryIconSource
        {
            get => _primaryIconSource;
            set
            {
                _primaryIconSource = value;
                RaisePropertyChanged(() => PrimaryIconSource);
            }
        }
        public string SecondaryIconSource
        {
            get => _secondaryIconSource;
            set
            {
                _secondaryIconSource = value;
                RaisePropertyChanged(() => SecondaryIconSource);
            }
        }
        /// <summary>
        /// Always true, so this row always claims selection handling.
        /// </summary>
        public bool HandleSelection { get; } = true;

        public Func<Task> OnCellSelected { get; private set; }

        /// <summary>
        /// Sets only the text and the selection callback; both icon sources stay null until
        /// assigned.
        /// </summary>
        public ManagePoolBasicTableCellViewModel(string titleText, Func<Task> onCellSelected)           
        {
            _itemText = titleText;
            OnCellSelected = onCellSelected;
        }
    }
}
