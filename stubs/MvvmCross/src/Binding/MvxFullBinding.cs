// Stand-in for MvvmCross.Binding.Bindings (a binding between a view and its data context), written from the project's callers.
using System;
using System.Globalization;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>What one binding joins: the view and its target name, the source path (or a constant), conversion, mode, fallback.</summary>
    public class MvxBindingDescription
    {
        public object Target { get; set; }
        public string TargetName { get; set; }
        /// <summary>
        /// MvvmCross keeps the source side of a binding (path or literal, converter, its parameter,
        /// fallback) in a separate source step description held in Source. This stub lays those
        /// parts flat on the description, and SetSourceConstant takes the place of a literal step.
        /// </summary>
        public string SourcePath { get; set; }
        public bool HasSourceConstant { get; private set; }
        public object SourceConstant { get; private set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
        public bool HasFallbackValue { get; set; }
        public MvxBindingMode Mode { get; set; } = MvxBindingMode.Default;

        /// <summary>Binds the target to this value instead of a path of the data context.</summary>
        public void SetSourceConstant(object value)
        {
            HasSourceConstant = true;
            SourceConstant = value;
        }
    }

    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>
    /// Moves values between a data context path and a target binding: source to target for
    /// OneWay, OneTime (once) and TwoWay; target to source for TwoWay and OneWayToSource, through
    /// the converter both ways. A new data context rebinds the source.
    /// </summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly MvxBindingMode _mode;
        private MvxPathSourceBinding _sourceBinding;
        private object _dataContext;
        private bool _updating;

        public MvxFullBinding(MvxBindingDescription description, IMvxTargetBindingFactory factory)
        {
            _description = description;
            _targetBinding = factory.CreateBinding(description.Target, description.TargetName);
            if (_targetBinding == null)
            {
                MvxBindingLog.Warning("no target binding '{0}' on {1}", description.TargetName, description.Target?.GetType().Name);
                // MvvmCross puts a null target binding in place when no target binding is found.
                // Here _targetBinding stays null, so Rebind, and with it the DataContext setter,
                // only stores the context and never reads the source.
                return;
            }

            _mode = description.Mode == MvxBindingMode.Default ? _targetBinding.DefaultMode : description.Mode;
            if (_mode == MvxBindingMode.Default)
                _mode = MvxBindingMode.OneWay;
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
                _targetBinding.ValueChanged += OnTargetValueChanged;
        }

        public IMvxTargetBinding TargetBinding => _targetBinding;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                Rebind();
            }
        }

        private bool SourceToTarget => _mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneTime;

        private void Rebind()
        {
            if (_targetBinding == null)
                return;

            _sourceBinding?.Dispose();
            _sourceBinding = null;

            if (!_description.HasSourceConstant)
            {
                _sourceBinding = new MvxPathSourceBinding(_dataContext, _description.SourcePath);
                if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
                    _sourceBinding.Changed += (s, e) => UpdateTargetFromSource();
            }

            if (SourceToTarget)
                UpdateTargetFromSource();
            _targetBinding.SubscribeToEvents();
        }

        private void UpdateTargetFromSource()
        {
            if (_updating)
                return;

            var value = _description.HasSourceConstant ? _description.SourceConstant : _sourceBinding.GetValue();
            if (value != MvxBindingConstant.UnsetValue && _description.Converter != null)
            {
                try
                {
                    value = _description.Converter.Convert(value, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                catch (Exception e)
                {
                    MvxBindingLog.Warning("converter {0} failed: {1}", _description.Converter.GetType().Name, e.Message);
                    value = MvxBindingConstant.UnsetValue;
                }
            }

            if (value == MvxBindingConstant.DoNothing)
                return;
            if (value == MvxBindingConstant.UnsetValue)
                value = _description.HasFallbackValue ? _description.FallbackValue : null;

            _updating = true;
            try
            {
                _targetBinding.SetValue(value);
            }
            catch (Exception e)
            {
                MvxBindingLog.Warning("setting '{0}' on {1} failed: {2}", _description.TargetName, _description.Target?.GetType().Name, e.Message);
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e) => UpdateSourceFromTarget(e.Value);

        private void UpdateSourceFromTarget(object value)
        {
            if (_updating || _sourceBinding == null)
                return;

            if (_description.Converter != null)
            {
                try
                {
                    value = _description.Converter.ConvertBack(value, _sourceBinding.SourceType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                catch (Exception e)
                {
                    MvxBindingLog.Warning("converter {0} failed back: {1}", _description.Converter.GetType().Name, e.Message);
                    return;
                }
                if (value == MvxBindingConstant.UnsetValue || value == MvxBindingConstant.DoNothing)
                    return;
            }

            _updating = true;
            try
            {
                _sourceBinding.SetValue(value);
            }
            finally
            {
                _updating = false;
            }
        }

        public void Dispose()
        {
            _sourceBinding?.Dispose();
            _sourceBinding = null;
            if (_targetBinding != null)
            {
                _targetBinding.ValueChanged -= OnTargetValueChanged;
                _targetBinding.Dispose();
            }
        }
    }
}
