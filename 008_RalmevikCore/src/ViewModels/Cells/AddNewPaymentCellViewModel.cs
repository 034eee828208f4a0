/*
 * Gives an add-payment row its tap command and display values. Tapping runs the async callback
 * passed in, so the owner decides what adding a card does, while the icon and colour are fixed.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AddNewPaymentCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _addNewCardButtonCommand;
        private readonly Func<Task> _AddCommand;
        private string _title;

        /// <summary>
        /// Created on first read and reused; each execution awaits the callback given to the
        /// constructor.
        /// </summary>
        public IMvxAsyncCommand AddNewCardButtonCommand => _addNewCardButtonCommand ?? (_addNewCardButtonCommand = new MvxAsyncCommand(() => _AddCommand()));

        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }

        // The names the add-payment cell binds by: its icon, its title and the title's colour.
        public string Image => "ic_add";
        public string Text => Title;
        public string TextColour => "#005CA9";

        public AddNewPaymentCellViewModel(Func<Task> addNewCardAsyc) => _AddCommand = addNewCardAsyc;

        
    }
}
