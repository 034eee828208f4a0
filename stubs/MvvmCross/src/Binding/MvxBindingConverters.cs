// Stand-in for MvvmCross.Binding.Converters, written from the project's callers.
using System;
using System.Globalization;
using System.Windows.Input;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Converters
{
    /// <summary>Wraps a bound command so that executing it passes the converter parameter.</summary>
    public class MvxCommandParameterValueConverter : MvxValueConverter<ICommand, ICommand>
    {
        protected override ICommand Convert(ICommand value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : new ParameterCommand(value, parameter);

        private sealed class ParameterCommand : ICommand
        {
            private readonly ICommand _inner;
            private readonly object _parameter;

            public ParameterCommand(ICommand inner, object parameter)
            {
                _inner = inner;
                _parameter = parameter;
            }

            public event EventHandler CanExecuteChanged
            {
                add => _inner.CanExecuteChanged += value;
                remove => _inner.CanExecuteChanged -= value;
            }

            public bool CanExecute(object parameter) => _inner.CanExecute(_parameter);

            public void Execute(object parameter) => _inner.Execute(_parameter);
        }
    }
}
