using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.Core.Enums
{
    /// <summary>
    /// Which buttons an error pop-up offers: a single dismiss button (None, Dismiss) or reload
    /// plus cancel (Refresh).
    /// </summary>
    public enum DialogueActionsEnum
    {
        None,
        Dismiss,
        Refresh
    }
}

namespace Ralmevik.iOS
{
    using Ralmevik.Core.Enums;

    public static class ErrorPopupDialogViewModelActions
    {
        extension(ErrorPopupDialogViewModel vm)
        {
            /// <summary>
            /// The buttons the pop-up offers, from the visibilities its view model holds: reload
            /// wins over dismiss.
            /// </summary>
            public DialogueActionsEnum ActionType => vm.ReloadVisibility
                ? DialogueActionsEnum.Refresh
                : vm.DismissTitleVisibility ? DialogueActionsEnum.Dismiss : DialogueActionsEnum.None;
        }
    }
}
