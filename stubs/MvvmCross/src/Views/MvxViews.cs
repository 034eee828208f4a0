// Stand-in for MvvmCross.Views (views, the view-model-to-view map, the view dispatcher), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    /// <summary>A view shows one view model.</summary>
    public interface IMvxView : IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView where TViewModel : class, IMvxViewModel
    {
        new TViewModel ViewModel { get; set; }
    }

    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);
        Type GetViewType(Type viewModelType);
    }

    /// <summary>Which view type shows which view model type.</summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _bindingMap = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (_bindingMap)
                _bindingMap[viewModelType] = viewType;
        }

        public Type GetViewType(Type viewModelType)
        {
            lock (_bindingMap)
            {
                if (viewModelType != null && _bindingMap.TryGetValue(viewModelType, out var viewType))
                    return viewType;
            }

            throw new MvxException("Could not find view for {0}", viewModelType?.FullName);
        }

        /// <summary>
        /// Maps every concrete view class of the assemblies to the concrete view model type it
        /// shows: the type argument of IMvxView&lt;T&gt; or, failing that, the type of its
        /// ViewModel property. The first view found for a view model wins.
        /// </summary>
        public void AddAll(IEnumerable<Assembly> viewAssemblies)
        {
            foreach (var viewType in viewAssemblies.SelectMany(a => a.CreatableTypes()))
            {
                if (!typeof(IMvxView).IsAssignableFrom(viewType))
                    continue;
                var viewModelType = MvxViewModelTypeFinder.ViewModelTypeOf(viewType);
                if (viewModelType == null || viewModelType.IsInterface || viewModelType.IsAbstract)
                    continue;
                lock (_bindingMap)
                {
                    if (!_bindingMap.ContainsKey(viewModelType))
                        _bindingMap[viewModelType] = viewType;
                }
            }
        }
    }

    /// <summary>Passes navigation to the presenter on the main thread.</summary>
    public interface IMvxViewDispatcher : IMvxMainThreadAsyncDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
    }

    /// <summary>
    /// The view dispatcher over a presenter. A platform derives from it to say what its main
    /// thread is (IsOnMainThread, RequestMainThreadAction); as it is, work runs where it is called.
    /// </summary>
    public class MvxViewDispatcher : MvxMainThreadAsyncDispatcher, IMvxViewDispatcher
    {
        public MvxViewDispatcher(IMvxViewPresenter presenter)
        {
            Presenter = presenter;
        }

        public IMvxViewPresenter Presenter { get; }

        public async Task<bool> ShowViewModel(MvxViewModelRequest request)
        {
            var result = false;
            await ExecuteOnMainThreadAsync(async () => result = await Presenter.Show(request), false);
            return result;
        }

        public async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            var result = false;
            await ExecuteOnMainThreadAsync(async () => result = await Presenter.ChangePresentation(hint), false);
            return result;
        }
    }
}
