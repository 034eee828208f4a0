// Stand-in for MvvmCross.Commands, written from the project's callers.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Base;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        void Cancel();
        bool IsRunning { get; }
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        void Cancel();
        bool IsRunning { get; }
    }

    /// <summary>Raises CanExecuteChanged through the main-thread dispatcher.</summary>
    public abstract class MvxCommandBase
    {
        /// <summary>
        /// An ordinary event holds each CanExecuteChanged handler strongly. MvvmCross by default
        /// holds these handlers through a weak command helper. So in this stub, a subscriber that
        /// never unsubscribes stays alive as long as the command does.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null)
                return;
            MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => handler(this, EventArgs.Empty));
        }

        /// <summary>Turns the command parameter into T (null into default, strings through Convert).</summary>
        protected static T Cast<T>(object parameter)
        {
            if (parameter == null)
                return default;
            if (parameter is T typed)
                return typed;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum && parameter is string name)
                return (T)Enum.Parse(target, name, true);
            return (T)System.Convert.ChangeType(parameter, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }

        public void Execute() => Execute(null);
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));

        public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);

        public bool CanExecute() => CanExecute(default(T));

        public void Execute(object parameter) => Execute(Cast<T>(parameter));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter);
        }

        public void Execute() => Execute(default(T));
    }

    /// <summary>
    /// Runs an async action. Unless concurrent executions are allowed, CanExecute is false while
    /// it runs, so a second tap does nothing until the first run has ended.
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly object _lock = new object();
        private readonly bool _allowConcurrentExecutions;
        private CancellationTokenSource _cancellationTokenSource;
        private int _concurrentExecutions;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _concurrentExecutions > 0;

        protected CancellationToken CancelToken => _cancellationTokenSource?.Token ?? CancellationToken.None;

        public void Cancel()
        {
            lock (_lock)
                _cancellationTokenSource?.Cancel();
        }

        protected bool CanExecuteNow() => _allowConcurrentExecutions || !IsRunning;

        protected async Task Run(Func<CancellationToken, Task> action, bool hideCanceledException)
        {
            CancellationToken token;
            lock (_lock)
            {
                if (_concurrentExecutions == 0)
                {
                    _cancellationTokenSource?.Dispose();
                    _cancellationTokenSource = new CancellationTokenSource();
                }
                _concurrentExecutions++;
                token = _cancellationTokenSource.Token;
            }

            RaiseCanExecuteChanged();
            try
            {
                await action(token);
            }
            catch (OperationCanceledException) when (hideCanceledException)
            {
            }
            finally
            {
                lock (_lock)
                    _concurrentExecutions--;
                RaiseCanExecuteChanged();
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<CancellationToken, Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(_ => execute(), canExecute, allowConcurrentExecutions)
        {
            if (execute == null)
                throw new ArgumentNullException(nameof(execute));
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecuteNow() && (_canExecute == null || _canExecute());

        public bool CanExecute() => CanExecute(null);

        /// <summary>Fire and forget, as a view runs an ICommand; ExecuteAsync gives the failure to its caller.</summary>
        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync(parameter);
            }
            catch (Exception e)
            {
                // Nothing awaits an ICommand run by a view: the failure is reported, not rethrown.
                Console.Error.WriteLine($"[Mvx] command failed: {e}");
            }
        }

        public void Execute() => Execute(null);

        public Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return Task.CompletedTask;
            return Run(_execute, true);
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((p, _) => execute(p), canExecute, allowConcurrentExecutions)
        {
            if (execute == null)
                throw new ArgumentNullException(nameof(execute));
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute(Cast<T>(parameter));

        public bool CanExecute(T parameter) => CanExecuteNow() && (_canExecute == null || _canExecute(parameter));

        public bool CanExecute() => CanExecute(default(T));

        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync(Cast<T>(parameter));
            }
            catch (Exception e)
            {
                // Nothing awaits an ICommand run by a view: the failure is reported, not rethrown.
                Console.Error.WriteLine($"[Mvx] command failed: {e}");
            }
        }

        public void Execute(T parameter) => Execute((object)parameter);

        public void Execute() => Execute(default(T));

        public Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
                return Task.CompletedTask;
            return Run(token => _execute(parameter, token), true);
        }
    }
}
