/*
 * Gives DeleteItemDialogView one ViewBindingBuilder for its view model. It is made on the first
 * use of BindingBuilder and kept in the field for later calls.
 */
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS;

public partial class DeleteItemDialogView
{
    private ViewBindingBuilder<DeleteItemDialogViewModel> _bindingBuilder;

    /// <summary>Binds this dialog's views to its DeleteItemDialogViewModel.</summary>
    private ViewBindingBuilder<DeleteItemDialogViewModel> BindingBuilder => _bindingBuilder ??= new ViewBindingBuilder<DeleteItemDialogViewModel>(this);
}
