using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The update row of a saved card: an info callback, the update and the dismiss callbacks,
    /// and the cell that owns the row.
    /// </summary>
    public partial class UpdateDismissCellViewModel
    {
        public UpdateDismissCellViewModel(string updateTitle, bool takeSpaceOnHidden, Func<Task> info,
            Func<Task> update, Func<Task> dismiss, BaseCellViewModel owner)
            : this(updateTitle, Strings.Cancel, new MvxAsyncCommand(dismiss), new MvxAsyncCommand(update))
        {
            TakeSpaceOnHidden = takeSpaceOnHidden;
            InfoCommand = new MvxAsyncCommand(info);
            Owner = owner;
        }

        public IMvxAsyncCommand InfoCommand { get; }

        public BaseCellViewModel Owner { get; }
    }
}

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class UpdateDismissCellViewModel
    {
        /// <summary>An update row whose buttons show only when asked (ButtonVisibility, DissmissButtonVisibility).</summary>
        public UpdateDismissCellViewModel(string updateTitle, string dismissTitle, Func<Task> update)
            : this(updateTitle, dismissTitle, null, new MvxAsyncCommand(update))
        {
        }

        private bool _buttonVisibility;
        public bool ButtonVisibility
        {
            get => _buttonVisibility;
            set => SetProperty(ref _buttonVisibility, value);
        }

        private bool _dissmissButtonVisibility;
        public bool DissmissButtonVisibility
        {
            get => _dissmissButtonVisibility;
            set => SetProperty(ref _dissmissButtonVisibility, value);
        }
    }
}
