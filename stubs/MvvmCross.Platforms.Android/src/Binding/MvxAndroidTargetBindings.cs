// Stand-in for MvvmCross.Platforms.Android.Binding.Target (the Android target bindings and their
// bases) and the binding builder that registers them, written from the Android app's callers and
// layouts.
using System;
using System.Windows.Input;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>A target binding of an Android view; the source value reaches it on the main thread.</summary>
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }

        protected IMvxAndroidGlobals AndroidGlobals => Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>();
    }

    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding<TTarget, TValue>
        where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target)
            : base(target)
        {
        }

        protected IMvxAndroidGlobals AndroidGlobals => Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>();
    }

    /// <summary>Text of a text view; two-way on an edit text (the typed text goes back to the source).</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding<TextView, string>
    {
        private bool _subscribed;

        public MvxTextViewTextTargetBinding(TextView target)
            : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override bool ShouldSkipSetValueForViewSpecificReasons(TextView target, string value)
            => target is EditText && (target.Text ?? string.Empty) == (value ?? string.Empty);

        protected override void SetValueImpl(TextView target, string value) => target.Text = value;

        public override void SubscribeToEvents()
        {
            if (_subscribed || !(Target is EditText editText))
                return;
            _subscribed = true;
            editText.AfterTextChanged += OnAfterTextChanged;
        }

        private void OnAfterTextChanged(object sender, EventArgs e) => FireValueChanged(Target?.Text);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && Target is EditText editText)
            {
                editText.AfterTextChanged -= OnAfterTextChanged;
                _subscribed = false;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Checked state of a check box, switch or radio button, two-way.</summary>
    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding<CompoundButton, bool>
    {
        private bool _subscribed;

        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target)
            : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override bool ShouldSkipSetValueForViewSpecificReasons(CompoundButton target, bool value) => target.Checked == value;

        protected override void SetValueImpl(CompoundButton target, bool value) => target.Checked = value;

        public override void SubscribeToEvents()
        {
            if (_subscribed || Target == null)
                return;
            _subscribed = true;
            Target.CheckedChange += OnCheckedChange;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && Target != null)
            {
                Target.CheckedChange -= OnCheckedChange;
                _subscribed = false;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>"Visible" (true shows, false hides as Gone) or "Hidden" (the reverse).</summary>
    public class MvxViewVisibleTargetBinding : MvxAndroidTargetBinding<View, bool>
    {
        private readonly bool _inverted;

        public MvxViewVisibleTargetBinding(View target, bool inverted = false)
            : base(target)
        {
            _inverted = inverted;
        }

        protected override void SetValueImpl(View target, bool value)
            => target.Visibility = value != _inverted ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>"FocusReceived": runs the bound command when the view takes focus, not when it loses it.</summary>
    public class MvxViewFocusReceivedTargetBinding : MvxAndroidTargetBinding<View, ICommand>
    {
        private ICommand _command;

        public MvxViewFocusReceivedTargetBinding(View target)
            : base(target)
        {
            target.FocusChange += OnFocusChange;
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(View target, ICommand value) => _command = value;

        private void OnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && _command?.CanExecute(null) == true)
                _command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target != null)
                Target.FocusChange -= OnFocusChange;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>A view's background colour.</summary>
    public class MvxViewBackgroundColorTargetBinding : MvxAndroidTargetBinding<View, Color>
    {
        public MvxViewBackgroundColorTargetBinding(View target)
            : base(target)
        {
        }

        protected override void SetValueImpl(View target, Color value) => target.SetBackgroundColor(value);
    }

    /// <summary>A text view's text colour.</summary>
    public class MvxTextViewTextColorTargetBinding : MvxAndroidTargetBinding<TextView, Color>
    {
        public MvxTextViewTextColorTargetBinding(TextView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(TextView target, Color value) => target.SetTextColor(value);
    }

    /// <summary>An image view's image by drawable name ("DrawableName") or id ("DrawableId").</summary>
    public class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding
    {
        private readonly bool _byName;

        public MvxImageViewDrawableTargetBinding(ImageView target, bool byName)
            : base(target)
        {
            _byName = byName;
        }

        public override Type TargetType => _byName ? typeof(string) : typeof(int);

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = (ImageView)target;
            var id = 0;
            if (_byName)
            {
                var name = value as string;
                if (!string.IsNullOrEmpty(name))
                {
                    var context = AndroidGlobals.ApplicationContext;
                    id = context.Resources.GetIdentifier(name, "drawable", context.PackageName);
                    if (id == 0)
                        MvxBindingLog.Warning("no drawable named '{0}'", name);
                }
            }
            else if (value is int resourceId)
            {
                id = resourceId;
            }
            if (id == 0)
                imageView.SetImageDrawable(null);
            else
                imageView.SetImageResource(id);
        }
    }

    /// <summary>
    /// Passes a target binding's values to the main thread: a value set from another thread is
    /// posted to the device's main loop, in order, with the event subscription after it.
    /// </summary>
    public sealed class MvxMainThreadTargetBinding : IMvxTargetBinding
    {
        private readonly IMvxTargetBinding _inner;

        public MvxMainThreadTargetBinding(IMvxTargetBinding inner)
        {
            _inner = inner;
            _inner.ValueChanged += OnInnerValueChanged;
        }

        public Type TargetType => _inner.TargetType;

        public MvxBindingMode DefaultMode => _inner.DefaultMode;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public void SetValue(object value) => OnMainThread(() => _inner.SetValue(value));

        public void SubscribeToEvents() => OnMainThread(_inner.SubscribeToEvents);

        private void OnInnerValueChanged(object sender, MvxTargetChangedEventArgs e) => ValueChanged?.Invoke(this, e);

        private static void OnMainThread(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
                action();
            else
                new Handler(Looper.MainLooper).Post(action);
        }

        public void Dispose()
        {
            _inner.ValueChanged -= OnInnerValueChanged;
            OnMainThread(_inner.Dispose);
        }
    }

    /// <summary>The binding factory views use: the registry's bindings, each kept to the main thread.</summary>
    public sealed class MvxMainThreadTargetBindingFactory : IMvxTargetBindingFactory
    {
        private readonly IMvxTargetBindingFactory _inner;

        public MvxMainThreadTargetBindingFactory(IMvxTargetBindingFactory inner)
        {
            _inner = inner;
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            var binding = _inner.CreateBinding(target, targetName);
            return binding == null ? null : new MvxMainThreadTargetBinding(binding);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    using MvvmCross.Platforms.Android.Binding.Target;

    /// <summary>Registers the Android target bindings and the default binding names of Android views.</summary>
    public static class MvxAndroidBindingBuilder
    {
        /// <summary>
        /// Only these targets are registered in this stub. MvvmCross's own Android binding builder
        /// registers many more, such as Click and LongClick for views.
        /// </summary>
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibleTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Hidden", view => new MvxViewVisibleTargetBinding(view, true));
            registry.RegisterCustomBindingFactory<View>("FocusReceived", view => new MvxViewFocusReceivedTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("BackgroundColor", view => new MvxViewBackgroundColorTargetBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("TextColor", view => new MvxTextViewTextColorTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableName", view => new MvxImageViewDrawableTargetBinding(view, true));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableId", view => new MvxImageViewDrawableTargetBinding(view, false));
        }

        public static void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(TextView), "Text");
            registry.AddOrOverwrite(typeof(Button), "Click");
            registry.AddOrOverwrite(typeof(CompoundButton), "Checked");
            registry.AddOrOverwrite(typeof(ImageView), "DrawableName");
            registry.AddOrOverwrite(typeof(View), "Visible");
        }
    }
}
