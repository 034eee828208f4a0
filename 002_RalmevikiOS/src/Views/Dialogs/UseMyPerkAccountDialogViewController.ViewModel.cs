using Ralmevik.Core.ViewModels.Dialog;
using UIKit;

namespace Ralmevik.iOS.Views.Dialogs
{
    public partial class UseMyPerkAccountDialogViewController
    {
        /// <summary>The dialog's view model, once the presenter has bound the view.</summary>
        private UseMyPerkAccountDialogViewModel ViewModel => DataContext as UseMyPerkAccountDialogViewModel;

        /// <summary>A dialog made in code has no nib backdrop: it draws none of its own.</summary>
        private void Init()
        {
            BackgroundColor = UIColor.Clear;
        }
    }
}
