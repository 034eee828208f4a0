// Stand-in for MvvmCross.ViewModels (property-change notification), written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();
        void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value);
        Task RaisePropertyChanged(string whichProperty);
        Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs);
    }

    /// <summary>
    /// INotifyPropertyChanged with SetProperty and the RaisePropertyChanged forms the code calls.
    /// Changes are raised through the registered main-thread dispatcher when there is one.
    /// </summary>
    public abstract class MvxNotifyPropertyChanged : IMvxNotifyPropertyChanged
    {
        private bool _shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread() => _shouldAlwaysRaiseInpcOnUserInterfaceThread;

        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value) => _shouldAlwaysRaiseInpcOnUserInterfaceThread = value;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(GetPropertyName(property));

        public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        public virtual Task RaiseAllPropertiesChanged()
            => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        /// <summary>
        /// MvvmCross first hands each change to a registered IMvxInpcInterceptor, which can stop it
        /// from being raised; this stub has no such step and raises every change it is given.
        /// </summary>
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            void Raise() => PropertyChanged?.Invoke(this, changedArgs);

            if (!_shouldAlwaysRaiseInpcOnUserInterfaceThread)
            {
                Raise();
                return Task.CompletedTask;
            }

            return MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(Raise);
        }

        internal static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expected a property access such as () => Property", nameof(property));
        }
    }
}
