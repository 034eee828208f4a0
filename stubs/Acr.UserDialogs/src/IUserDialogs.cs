// Stand-in for Acr.UserDialogs: the dialog service the code resolves, and its shared instance.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);

        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);

        Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null);

        Task<TimePromptResult> TimePromptAsync(TimePromptConfig config, CancellationToken? cancelToken = null);

        IDisposable Toast(string title, TimeSpan? dismissTimer = null);

        void ShowSuccess(string title);

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();

        IProgressDialog Progress(ProgressDialogConfig config);
    }

    public static class UserDialogs
    {
        /// <summary>
        /// This property is set to UserDialogsImpl from the start, so reading it needs no Init
        /// call; the library's Android build throws when Instance is read before Init.
        /// </summary>
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }
}
