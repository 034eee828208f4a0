// Stand-in for MvvmCross.Presenters (a platform-neutral presenter used when no platform registers one), written from the project's callers.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Keeps the shown view models on a stack and plays their view life cycle as a view would:
    /// the new top gets ViewCreated, ViewAppearing and ViewAppeared, the one it covers
    /// ViewDisappearing and ViewDisappeared; a closed one ViewDisappearing, ViewDisappeared and
    /// ViewDestroy, and the one uncovered appears again. Lets Core run from a test or console.
    /// </summary>
    public class MvxStackViewPresenter : MvxViewPresenter
    {
        private readonly object _lock = new object();
        private readonly List<IMvxViewModel> _stack = new List<IMvxViewModel>();

        public MvxStackViewPresenter()
        {
            AddPresentationHintHandler<MvxPopToRootPresentationHint>(hint => PopTo(_ => Snapshot().FirstOrDefault() == _));
            AddPresentationHintHandler<MvxPopPresentationHint>(hint =>
                PopTo(vm => hint.ViewModelToPopTo.IsInstanceOfType(vm)));
        }

        /// <summary>The shown view models, bottom first.</summary>
        public IReadOnlyList<IMvxViewModel> Stack => Snapshot();

        /// <summary>The view model on top, or null.</summary>
        public IMvxViewModel Top => Snapshot().LastOrDefault();

        private List<IMvxViewModel> Snapshot()
        {
            lock (_lock)
                return _stack.ToList();
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance
                            ?? MvxViewModelLoader.Current.LoadViewModel(request, null);

            IMvxViewModel covered;
            lock (_lock)
            {
                covered = _stack.LastOrDefault();
                _stack.Add(viewModel);
            }

            if (covered != null)
            {
                covered.ViewDisappearing();
                covered.ViewDisappeared();
            }

            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            return Task.FromResult(true);
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            bool wasTop;
            IMvxViewModel uncovered;
            lock (_lock)
            {
                var index = _stack.LastIndexOf(viewModel);
                if (index < 0)
                    return Task.FromResult(false);
                wasTop = index == _stack.Count - 1;
                _stack.RemoveAt(index);
                uncovered = wasTop ? _stack.LastOrDefault() : null;
            }

            if (wasTop)
            {
                viewModel.ViewDisappearing();
                viewModel.ViewDisappeared();
            }
            viewModel.ViewDestroy(true);

            if (uncovered != null)
            {
                uncovered.ViewAppearing();
                uncovered.ViewAppeared();
            }
            return Task.FromResult(true);
        }

        /// <summary>Closes view models from the top until the predicate holds for the top one.</summary>
        private async Task<bool> PopTo(System.Func<IMvxViewModel, bool> isTarget)
        {
            var stack = Snapshot();
            if (!stack.Any(isTarget))
                return false;

            for (var i = stack.Count - 1; i >= 0 && !isTarget(stack[i]); i--)
                await Close(stack[i]);
            return true;
        }
    }
}
