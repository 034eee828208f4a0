// Stand-in for MvvmCross.ViewModels (making view models for requests), written from the project's callers.
using System;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Views;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    /// <summary>
    /// Makes the view model of a request through the IoC container (constructor injection) and
    /// runs its start: Init(bundle of the request's parameters), Prepare(), Prepare(parameter),
    /// then Initialize, watched by InitializeTask. An instance request gives its instance as is.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        internal static IMvxViewModelLoader Current
            => Mvx.IoCProvider.TryResolve<IMvxViewModelLoader>(out var loader) ? loader : new MvxViewModelLoader();

        /// <summary>
        /// savedState and navigationArgs go unused in this stub, while MvvmCross reloads a non-null
        /// saved state into the view model it makes.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;

            var viewModel = Construct(request);
            RunViewModelLifecycle(viewModel, request, () => { });
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;

            var viewModel = Construct(request);
            RunViewModelLifecycle(viewModel, request, () => Prepare(viewModel, param));
            return viewModel;
        }

        private static IMvxViewModel Construct(MvxViewModelRequest request)
        {
            if (request?.ViewModelType == null)
                throw new MvxException("A view-model request without a view model type");
            try
            {
                return (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            }
            catch (Exception e) when (e is not MvxException)
            {
                throw new MvxException(e, "Failed to construct view model {0}", request.ViewModelType.FullName);
            }
        }

        /// <summary>Init, Prepare, Prepare(parameter), then Initialize (not awaited here).</summary>
        private static void RunViewModelLifecycle(IMvxViewModel viewModel, MvxViewModelRequest request, Action prepareWithParameter)
        {
            viewModel.Init(new MvxBundle(request?.ParameterValues));
            viewModel.Prepare();
            prepareWithParameter();
            viewModel.InitializeTask = MvxNotifyTask.Create(() => viewModel.Initialize(),
                e => Console.Error.WriteLine($"[Mvx] {viewModel.GetType().Name}.Initialize failed: {e}"));
        }

        /// <summary>Calls Prepare(parameter) of the IMvxViewModel&lt;T&gt; the parameter fits.</summary>
        private static void Prepare<TParameter>(IMvxViewModel viewModel, TParameter param)
        {
            if (viewModel is IMvxViewModel<TParameter> typed)
            {
                typed.Prepare(param);
                return;
            }

            var parameterInterface = viewModel.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxViewModel<>))
                .FirstOrDefault(i => param == null
                    ? !i.GetGenericArguments()[0].IsValueType
                    : i.GetGenericArguments()[0].IsInstanceOfType(param));
            if (parameterInterface == null)
                throw new MvxException("{0} takes no parameter of type {1}", viewModel.GetType().FullName, typeof(TParameter).FullName);

            try
            {
                parameterInterface.GetMethod(nameof(IMvxViewModel<object>.Prepare)).Invoke(viewModel, new object[] { param });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public interface IMvxViewModelTypeFinder
    {
        Type FindTypeOrNull(Type candidateType);
    }

    /// <summary>Finds the view model type a view type shows.</summary>
    public class MvxViewModelTypeFinder : IMvxViewModelTypeFinder
    {
        public Type FindTypeOrNull(Type candidateType) => ViewModelTypeOf(candidateType);

        internal static Type ViewModelTypeOf(Type viewType)
        {
            var generic = viewType.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxView<>))
                .Select(i => i.GetGenericArguments()[0])
                .OrderByDescending(t => Depth(t))
                .FirstOrDefault();
            if (generic != null)
                return generic;

            var property = viewType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.Name == nameof(IMvxView.ViewModel) && typeof(IMvxViewModel).IsAssignableFrom(p.PropertyType))
                .OrderByDescending(p => Depth(p.PropertyType))
                .FirstOrDefault();
            return property?.PropertyType;
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
                depth++;
            return depth;
        }
    }
}
