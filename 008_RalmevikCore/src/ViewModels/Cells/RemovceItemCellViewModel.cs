/*
 * A remove-item row with a title, which defaults to "Remove Item", and the asynchronous click
 * handler supplied at construction.
 */
using MvvmCross.Commands;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System;
    using System.Threading.Tasks;

    public class RemovceItemCellViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RemovceItemCellViewModel(Func<Task> onClicked, string title = "Remove Item")
        {
            // Set through the public property, which can also be reassigned later to swap the
            // handler.
            OnClicked = onClicked;
            // An explicit null title replaces the default, because the default applies only when
            // the argument is omitted.
            Title = title;
        }

        private string _title = default(string);

        public string Title
        {
            get => _title;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._title = value;
        }

        private IMvxCommand _onClickCommand = default(IMvxCommand);

        public IMvxCommand OnClickCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Func<Task> OnClicked
        {
            get => _onClicked;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._onClicked = value;
        }

        private Func<Task> _onClicked = default(Func<Task>);
    }
}
