/*
 * Provides the shared base for the app's dialogs: bindable image, description and dismiss-button
 * texts, a dismiss command that hides the dialog through a presentation hint, and helpers that
 * close a view model with or without a result. A generic variant adds a parameter and a result,
 * and cancels the pending result task when the view is destroyed before a result is set.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
namespace Ralmevik.Core.ViewModels.Dialog
{
    public abstract class BaseDialogViewModel : MvxViewModel
    {
        protected IMvxNavigationService NavigationService;

        public BaseDialogViewModel(IMvxNavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        /// <summary>For dialogs that take no services of their own: the navigation service comes from the container.</summary>
        protected BaseDialogViewModel() : this(Mvx.IoCProvider.Resolve<IMvxNavigationService>())
        {
        }

        /// <summary>Closes the dialog without a result.</summary>
        protected Task<bool> CloseAsync(IMvxViewModel viewModel)
        {
            // Passes the close straight to the navigation service and returns its success flag.
            return NavigationService.Close(viewModel);
        }

        /// <summary>Closes the dialog, handing the result to a caller that awaits one.</summary>
        protected Task<bool> CloseAsync<TResult>(IMvxViewModel viewModel, TResult result)
        {
            // The result is delivered only when the view model implements the matching result
            // interface; otherwise it closes plainly and the result is dropped.
            return viewModel is IMvxViewModelResult<TResult> resultViewModel
                ? NavigationService.Close(resultViewModel, result)
                : NavigationService.Close(viewModel);
        }


        /// <summary>
        /// Dismissing changes presentation with a hide hint instead of closing a specific view
        /// model, so subclasses reuse it to get rid of the dialog.
        /// </summary>
        public IMvxAsyncCommand DismissCommand => _dismissCommand ?? (_dismissCommand = new MvxAsyncCommand(DoDismiss));



        public string ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }
        public string DescriptionText
        {
            get => _descriptionText;
            set => SetProperty(ref _descriptionText, value);
        }
        public string DismissButtonTitle
        {
            get => _dismissButtonTitle;
            set => SetProperty(ref _dismissButtonTitle, value);
        }

        private string _dismissButtonTitle = Strings.OK;
        private IMvxAsyncCommand _dismissCommand;
        private string _imageSource;
        private string _descriptionText;

        private Task DoDismiss()
        {
            return NavigationService.ChangePresentation(new HideDialogPresentationHint());
        }
    }

    /// <summary>
    /// Adds the parameter and result contract for dialogs that are opened with input and awaited
    /// for an answer.
    /// </summary>
    public abstract class BaseDialogViewModel<TParameter, TResult> : BaseDialogViewModel, IMvxViewModel<TParameter, TResult>
    {
        protected BaseDialogViewModel(IMvxNavigationService service) : base(service)
        {
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only when the view is really finishing and the task is still pending, so a
            // caller awaiting the result is released instead of waiting forever; an already
            // completed result is left untouched.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Each subclass must take its input here.
        /// </summary>
        public abstract void Prepare(TParameter parameter);
    }
}
