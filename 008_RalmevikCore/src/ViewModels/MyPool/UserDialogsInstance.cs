using Acr.UserDialogs;

namespace Ralmevik.Core.ViewModels
{
    /// <summary>
    /// "UserDialogs.Instance" in a view model whose UserDialogs is the dialogs it was given: those
    /// dialogs.
    /// </summary>
    public static class UserDialogsInstanceExtensions
    {
        extension(IUserDialogs dialogs)
        {
            public IUserDialogs Instance => dialogs;
        }
    }
}
