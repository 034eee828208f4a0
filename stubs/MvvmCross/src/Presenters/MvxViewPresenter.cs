// Stand-in for MvvmCross.Presenters (the presenter contract the platforms implement), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Shows the view for a view-model request, closes the view of a view model, and handles
    /// presentation hints. The navigation service hands every request to the presenter the
    /// platform registers (through IMvxViewDispatcher).
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
        void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint;
    }

    /// <summary>
    /// Base for presenters: keeps the hint handlers; a close hint closes its view model, any
    /// other hint goes to the handler registered for its type (or a base type).
    /// </summary>
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _presentationHintHandlers =
            new Dictionary<Type, Func<MvxPresentationHint, Task<bool>>>();

        public abstract Task<bool> Show(MvxViewModelRequest request);

        public abstract Task<bool> Close(IMvxViewModel viewModel);

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint
        {
            _presentationHintHandlers[typeof(THint)] = hint => action((THint)hint);
        }

        protected Task<bool> HandlePresentationChange(MvxPresentationHint hint)
        {
            for (var type = hint.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (_presentationHintHandlers.TryGetValue(type, out var handler))
                    return handler(hint);
            }

            return Task.FromResult(false);
        }

        public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (await HandlePresentationChange(hint))
                return true;

            if (hint is MvxClosePresentationHint closeHint)
                return await Close(closeHint.ViewModelToClose);

            return false;
        }
    }

    /// <summary>What a presenter does for one presentation attribute type: show and close.</summary>
    public class MvxPresentationAttributeAction
    {
        public Func<Type, Attributes.IMvxPresentationAttribute, MvxViewModelRequest, Task<bool>> ShowAction { get; set; }
        public Func<IMvxViewModel, Attributes.IMvxPresentationAttribute, Task<bool>> CloseAction { get; set; }
    }
}
