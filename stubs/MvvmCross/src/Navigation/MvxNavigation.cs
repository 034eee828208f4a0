// Stand-in for MvvmCross.Navigation (the navigation service and URL routes), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Marks a URL route: a URL the regex matches leads to the view model type, or to the
    /// IMvxNavigationFacade type that builds the request. Used as [assembly: MvxNavigation(...)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class MvxNavigationAttribute : Attribute
    {
        public MvxNavigationAttribute(Type viewModelOrFacade, string urlRegex)
        {
            ViewModelOrFacade = viewModelOrFacade;
            UrlRegex = urlRegex;
        }

        public Type ViewModelOrFacade { get; set; }
        public string UrlRegex { get; set; }
    }

    /// <summary>Turns a matched URL and its parameters into the request to navigate to.</summary>
    public interface IMvxNavigationFacade
    {
        Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters);
    }

    /// <summary>
    /// No navigation events are declared or raised in this stub, unlike MvvmCross's
    /// IMvxNavigationService, whose events such as WillNavigate and DidNavigate fire around each
    /// navigation.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModelResult<TResult>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<TResult> Navigate<TResult>(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> Navigate(string path, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> CanNavigate(string path);

        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default);
        Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Navigation: makes the target view model (IoC constructor injection), runs Init / Prepare /
    /// Prepare(parameter) / Initialize, and hands an instance request to the view dispatcher,
    /// which passes it to the presenter. With none registered, an MvxStackViewPresenter is made
    /// and registered. A navigation with a result completes when the target is closed with
    /// Close(viewModel, result); closed otherwise (or destroyed) it gives default(TResult).
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly object _lock = new object();
        private readonly ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>> _results =
            new ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>>();
        private IMvxViewDispatcher _viewDispatcher;
        private IMvxViewModelLoader _viewModelLoader;
        private List<(Regex Regex, Type Type)> _routes;
        private readonly List<Assembly> _routeAssemblies = new List<Assembly>();

        public MvxNavigationService(IMvxViewDispatcher viewDispatcher, IMvxViewModelLoader viewModelLoader)
        {
            _viewDispatcher = viewDispatcher;
            _viewModelLoader = viewModelLoader;
        }

        protected IMvxViewModelLoader ViewModelLoader
            => _viewModelLoader ??= Mvx.IoCProvider.TryResolve<IMvxViewModelLoader>(out var loader) ? loader : new MvxViewModelLoader();

        /// <summary>The registered view dispatcher; else one over the registered presenter, or a stack presenter.</summary>
        protected IMvxViewDispatcher ViewDispatcher
        {
            get
            {
                if (_viewDispatcher != null)
                    return _viewDispatcher;
                lock (_lock)
                {
                    if (_viewDispatcher != null)
                        return _viewDispatcher;
                    if (Mvx.IoCProvider.TryResolve<IMvxViewDispatcher>(out var dispatcher))
                        return _viewDispatcher = dispatcher;
                    // With no dispatcher given or registered, this stub makes a stack presenter
                    // and a dispatcher over it and registers both as singletons; MvvmCross's
                    // navigation service makes no presenter of its own and uses the dispatcher it
                    // is given.
                    if (!Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter))
                    {
                        presenter = new MvxStackViewPresenter();
                        Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
                    }
                    _viewDispatcher = new MvxViewDispatcher(presenter);
                    Mvx.IoCProvider.RegisterSingleton<IMvxViewDispatcher>(_viewDispatcher);
                    return _viewDispatcher;
                }
            }
        }

        #region routes

        /// <summary>Adds the [assembly: MvxNavigation] routes of these assemblies.</summary>
        public void LoadRoutes(IEnumerable<Assembly> assemblies)
        {
            lock (_lock)
            {
                _routeAssemblies.AddRange(assemblies.Where(a => !_routeAssemblies.Contains(a)));
                _routes = null;
            }
        }

        private List<(Regex Regex, Type Type)> Routes
        {
            get
            {
                lock (_lock)
                {
                    if (_routes != null)
                        return _routes;
                    var assemblies = _routeAssemblies.Count > 0
                        ? _routeAssemblies
                        : AppDomain.CurrentDomain.GetAssemblies().ToList();
                    _routes = assemblies
                        .Where(a => !a.IsDynamic)
                        .SelectMany(a => a.GetCustomAttributes<MvxNavigationAttribute>())
                        .Select(a => (new Regex(a.UrlRegex, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline), a.ViewModelOrFacade))
                        .ToList();
                    return _routes;
                }
            }
        }

        private bool TryGetRoute(string url, out Type type, out Dictionary<string, string> parameters)
        {
            type = null;
            parameters = null;
            if (string.IsNullOrEmpty(url))
                return false;

            var matches = Routes.Where(r => r.Regex.IsMatch(url)).ToList();
            // When several route patterns match, this stub picks the one with the longest pattern;
            // MvvmCross instead logs that each route regex must be unique and gives false.
            if (matches.Count == 0)
                return false;

            // The most specific route is the one with the longest pattern.
            var route = matches.OrderByDescending(m => m.Regex.ToString().Length).First();
            type = route.Type;
            parameters = QueryParameters(url);
            var match = route.Regex.Match(url);
            foreach (var name in route.Regex.GetGroupNames().Where(n => !int.TryParse(n, out _)))
            {
                var group = match.Groups[name];
                if (group.Success)
                    parameters[name] = group.Value;
            }
            return true;
        }

        private static Dictionary<string, string> QueryParameters(string url)
        {
            var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var queryStart = url.IndexOf('?');
            if (queryStart < 0)
                return parameters;

            var query = url.Substring(queryStart + 1);
            var fragment = query.IndexOf('#');
            if (fragment >= 0)
                query = query.Substring(0, fragment);

            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var equals = pair.IndexOf('=');
                var key = Uri.UnescapeDataString((equals < 0 ? pair : pair.Substring(0, equals)).Replace('+', ' '));
                var value = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                parameters[key] = value;
            }
            return parameters;
        }

        public Task<bool> CanNavigate(string path) => Task.FromResult(TryGetRoute(path, out _, out _));

        public virtual async Task<bool> Navigate(string path, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            if (!TryGetRoute(path, out var type, out var parameters))
                return false;

            MvxViewModelRequest request;
            if (typeof(IMvxNavigationFacade).IsAssignableFrom(type))
            {
                var facade = (IMvxNavigationFacade)Mvx.IoCProvider.IoCConstruct(type);
                request = await facade.BuildViewModelRequest(path, parameters);
                if (request == null)
                    return false;
            }
            else
            {
                request = new MvxViewModelRequest(type, new MvxBundle(parameters), presentationBundle);
            }

            var viewModel = ViewModelLoader.LoadViewModel(request, null);
            return await Show(viewModel, presentationBundle ?? (request.PresentationValues != null ? new MvxBundle(request.PresentationValues) : null));
        }

        #endregion

        #region navigate

        private Task<bool> Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var request = new MvxViewModelInstanceRequest(viewModel)
            {
                PresentationValues = presentationBundle?.Data
            };
            return ViewDispatcher.ShowViewModel(request);
        }

        private async Task<TResult> ShowForResult<TResult>(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var resultViewModel = (IMvxViewModelResult<TResult>)viewModel;
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            resultViewModel.CloseCompletionSource = completion;
            lock (_lock)
            {
                _results.Remove(viewModel);
                _results.Add(viewModel, completion);
            }

            if (!await Show(viewModel, presentationBundle))
                return default;

            try
            {
                var result = await completion.Task;
                return result is TResult typed ? typed : default;
            }
            catch (Exception)
            {
                return default;
            }
        }

        private IMvxViewModel Load(Type viewModelType)
            => ViewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(viewModelType), null);

        private IMvxViewModel Load<TParameter>(Type viewModelType, TParameter param)
            => ViewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(viewModelType), param, null);

        public virtual Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public virtual Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public virtual Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModelResult<TResult>
            => Navigate<TResult>(typeof(TViewModel), presentationBundle, cancellationToken);

        public virtual Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
            => Navigate<TParameter, TResult>(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public virtual Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Show(Load(viewModelType), presentationBundle);

        public virtual Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Show(Load(viewModelType, param), presentationBundle);

        public virtual Task<TResult> Navigate<TResult>(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => ShowForResult<TResult>(Load(viewModelType), presentationBundle);

        public virtual Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => ShowForResult<TResult>(Load(viewModelType, param), presentationBundle);

        #endregion

        #region close and presentation

        public virtual Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
            => ViewDispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel));

        /// <summary>
        /// Closes the view model and then completes the waiting navigation with the result. The
        /// view model's completion source is taken away while it closes, so its ViewDestroy does
        /// not cancel the navigation first.
        /// </summary>
        public virtual async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            TaskCompletionSource<object> completion;
            lock (_lock)
                _results.TryGetValue(viewModel, out completion);

            viewModel.CloseCompletionSource = null;
            var closed = await Close(viewModel, cancellationToken);
            if (closed)
            {
                completion?.TrySetResult(result);
                lock (_lock)
                    _results.Remove(viewModel);
            }
            else
            {
                viewModel.CloseCompletionSource = completion;
            }
            return closed;
        }

        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
            => ViewDispatcher.ChangePresentation(hint);

        #endregion
    }
}
