// Stand-in for MvvmCross.Platforms.Ios.Binding (the iOS target bindings, their names and the
// Bind... helpers that name them), written from the iOS app's callers.
using System;
using System.Windows.Input;
using Foundation;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using UIKit;

namespace MvvmCross.Platforms.Ios.Binding
{
    /// <summary>The names of the iOS target bindings.</summary>
    public static class MvxIosPropertyBinding
    {
        public const string UIView_Visible = "Visible";
        public const string UIView_Visibility = "Visibility";
        public const string UIView_Hidden = "Hidden";
        public const string UIView_Tap = "Tap";
        public const string UIControl_TouchUpInside = "TouchUpInside";
        public const string UIControl_ValueChanged = "ValueChanged";
        public const string UITextField_Text = "Text";
        public const string UITextView_Text = "Text";
        public const string UISearchBar_Text = "Text";
        public const string UILabel_Text = "Text";
        public const string UIButton_Title = "Title";
        public const string UISwitch_On = "On";
        public const string UISlider_Value = "Value";
        public const string UISegmentedControl_SelectedSegment = "SelectedSegment";
        public const string UIPageControl_CurrentPage = "CurrentPage";
        public const string UIBarButtonItem_Clicked = "Clicked";
    }

    /// <summary>
    /// The Bind... helpers: written as For(v => v.BindText()), they give the name of the iOS
    /// target binding to use.
    /// </summary>
    public static class MvxIosPropertyBindingExtensions
    {
        public static string BindVisible(this UIView view) => MvxIosPropertyBinding.UIView_Visible;

        public static string BindVisibility(this UIView view) => MvxIosPropertyBinding.UIView_Visibility;

        public static string BindHidden(this UIView view) => MvxIosPropertyBinding.UIView_Hidden;

        public static string BindTap(this UIView view) => MvxIosPropertyBinding.UIView_Tap;

        public static string BindTouchUpInside(this UIControl control) => MvxIosPropertyBinding.UIControl_TouchUpInside;

        public static string BindValueChanged(this UIControl control) => MvxIosPropertyBinding.UIControl_ValueChanged;

        public static string BindText(this UITextField textField) => MvxIosPropertyBinding.UITextField_Text;

        public static string BindText(this UITextView textView) => MvxIosPropertyBinding.UITextView_Text;

        public static string BindText(this UILabel label) => MvxIosPropertyBinding.UILabel_Text;

        public static string BindText(this UISearchBar searchBar) => MvxIosPropertyBinding.UISearchBar_Text;

        public static string BindTitle(this UIButton button) => MvxIosPropertyBinding.UIButton_Title;

        public static string BindOn(this UISwitch uiSwitch) => MvxIosPropertyBinding.UISwitch_On;

        public static string BindClicked(this UIBarButtonItem item) => MvxIosPropertyBinding.UIBarButtonItem_Clicked;
    }

    /// <summary>Registers the iOS target bindings and the default binding name of each view type.</summary>
    public static class MvxIosBindingBuilder
    {
        /// <summary>
        /// Hidden and Clicked have names and Bind helpers in this stub but no factory registered
        /// here. The library registers target bindings for both.
        /// </summary>
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<UIView>(MvxIosPropertyBinding.UIView_Visible, view => new MvxUIViewVisibleTargetBinding(view));
            registry.RegisterCustomBindingFactory<UIView>(MvxIosPropertyBinding.UIView_Visibility, view => new MvxUIViewVisibilityTargetBinding(view));
            registry.RegisterCustomBindingFactory<UIView>(MvxIosPropertyBinding.UIView_Tap, view => new MvxUIViewTapTargetBinding(view));
            registry.RegisterCustomBindingFactory<UITextField>(MvxIosPropertyBinding.UITextField_Text, field => new MvxUITextFieldTextTargetBinding(field));
            registry.RegisterCustomBindingFactory<UITextView>(MvxIosPropertyBinding.UITextView_Text, textView => new MvxUITextViewTextTargetBinding(textView));
            registry.RegisterCustomBindingFactory<UISearchBar>(MvxIosPropertyBinding.UISearchBar_Text, searchBar => new MvxUISearchBarTextTargetBinding(searchBar));
            registry.RegisterCustomBindingFactory<UIButton>(MvxIosPropertyBinding.UIButton_Title, button => new MvxUIButtonTitleTargetBinding(button));
            registry.RegisterCustomBindingFactory<UISwitch>(MvxIosPropertyBinding.UISwitch_On, uiSwitch => new MvxUISwitchOnTargetBinding(uiSwitch));
            registry.RegisterCustomBindingFactory<UISlider>(MvxIosPropertyBinding.UISlider_Value, slider => new MvxUISliderValueTargetBinding(slider));
            registry.RegisterCustomBindingFactory<UISegmentedControl>(MvxIosPropertyBinding.UISegmentedControl_SelectedSegment, control => new MvxUISegmentedControlSelectedSegmentTargetBinding(control));
            registry.RegisterCustomBindingFactory<UIPageControl>(MvxIosPropertyBinding.UIPageControl_CurrentPage, control => new MvxUIPageControlCurrentPageTargetBinding(control));
            registry.RegisterCustomBindingFactory<UIControl>(MvxIosPropertyBinding.UIControl_TouchUpInside, control => new MvxUIControlEventCommandTargetBinding(control, UIControlEvent.TouchUpInside));
            registry.RegisterCustomBindingFactory<UIControl>(MvxIosPropertyBinding.UIControl_ValueChanged, control => new MvxUIControlEventCommandTargetBinding(control, UIControlEvent.ValueChanged));
        }

        public static void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(UIButton), MvxIosPropertyBinding.UIControl_TouchUpInside);
            registry.AddOrOverwrite(typeof(UIBarButtonItem), MvxIosPropertyBinding.UIBarButtonItem_Clicked);
            registry.AddOrOverwrite(typeof(UISearchBar), MvxIosPropertyBinding.UISearchBar_Text);
            registry.AddOrOverwrite(typeof(UITextField), MvxIosPropertyBinding.UITextField_Text);
            registry.AddOrOverwrite(typeof(UITextView), MvxIosPropertyBinding.UITextView_Text);
            registry.AddOrOverwrite(typeof(UILabel), MvxIosPropertyBinding.UILabel_Text);
            registry.AddOrOverwrite(typeof(UISwitch), MvxIosPropertyBinding.UISwitch_On);
            registry.AddOrOverwrite(typeof(UISlider), MvxIosPropertyBinding.UISlider_Value);
            registry.AddOrOverwrite(typeof(UISegmentedControl), MvxIosPropertyBinding.UISegmentedControl_SelectedSegment);
            registry.AddOrOverwrite(typeof(UIPageControl), MvxIosPropertyBinding.UIPageControl_CurrentPage);
            registry.AddOrOverwrite(typeof(UIImageView), "Image");
            registry.AddOrOverwrite(typeof(MvvmCross.Platforms.Ios.Views.MvxUIRefreshControl), "IsRefreshing");
            registry.AddOrOverwrite(typeof(UITableViewSource), "ItemsSource");
            registry.AddOrOverwrite(typeof(UICollectionViewSource), "ItemsSource");
        }
    }

    /// <summary>Base of the iOS target bindings: the view as its type.</summary>
    public abstract class MvxIosTargetBinding<TView, TValue> : MvxTargetBinding<TView, TValue> where TView : class
    {
        protected MvxIosTargetBinding(TView view) : base(view)
        {
        }

        protected TView View => Target;
    }

    /// <summary>Visible: true shows the view, false hides it.</summary>
    public class MvxUIViewVisibleTargetBinding : MvxIosTargetBinding<UIView, bool>
    {
        public MvxUIViewVisibleTargetBinding(UIView view) : base(view)
        {
        }

        protected override void SetValue(bool value)
        {
            if (View != null)
                View.Hidden = !value;
        }
    }

    /// <summary>Visibility: a visibility value (or a bool) shows or hides the view.</summary>
    public class MvxUIViewVisibilityTargetBinding : MvxTargetBinding
    {
        public MvxUIViewVisibilityTargetBinding(UIView view) : base(view)
        {
        }

        public override Type TargetType => typeof(object);

        public override void SetValue(object value)
        {
            if (Target is UIView view)
                view.Hidden = !Plugin.Visibility.MvxVisibilityExtensions.IsVisible(value);
        }
    }

    /// <summary>Tap: a tap on the view runs the bound command.</summary>
    public class MvxUIViewTapTargetBinding : MvxTargetBinding
    {
        private readonly UITapGestureRecognizer _recognizer;
        private ICommand _command;

        public MvxUIViewTapTargetBinding(UIView view) : base(view)
        {
            _recognizer = new UITapGestureRecognizer(() =>
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            });
            view.UserInteractionEnabled = true;
            view.AddGestureRecognizer(_recognizer);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is UIView view)
                view.RemoveGestureRecognizer(_recognizer);
            base.Dispose(isDisposing);
        }
    }

    /// <summary>A control event runs the bound command; the control is enabled while the command can run.</summary>
    public class MvxUIControlEventCommandTargetBinding : MvxTargetBinding
    {
        private readonly UIControlEvent _controlEvent;
        private ICommand _command;

        public MvxUIControlEventCommandTargetBinding(UIControl control, UIControlEvent controlEvent) : base(control)
        {
            _controlEvent = controlEvent;
            control.AddTarget(OnEvent, controlEvent);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            if (_command != null)
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value as ICommand;
            if (_command != null)
                _command.CanExecuteChanged += OnCanExecuteChanged;
            OnCanExecuteChanged(this, EventArgs.Empty);
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (Target is UIControl control && _command != null)
                control.Enabled = _command.CanExecute(null);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is UIControl control)
                    control.RemoveTarget(OnEvent, _controlEvent);
                if (_command != null)
                    _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>
    /// Base of the two-way iOS target bindings: once subscribed, the view's own change events
    /// report its value back; they are let go when the binding is disposed.
    /// </summary>
    public abstract class MvxIosTwoWayTargetBinding<TView, TValue> : MvxIosTargetBinding<TView, TValue> where TView : class
    {
        private bool _subscribed;

        protected MvxIosTwoWayTargetBinding(TView view) : base(view)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected abstract void AddHandlers(TView view);

        protected abstract void RemoveHandlers(TView view);

        /// <summary>The view's value as it now stands.</summary>
        protected abstract TValue ReadValue();

        public override void SubscribeToEvents()
        {
            if (_subscribed || View == null)
                return;
            _subscribed = true;
            AddHandlers(View);
        }

        protected void OnChanged(object sender, EventArgs e) => FireValueChanged(ReadValue());

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && View != null)
                RemoveHandlers(View);
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Base of the two-way bindings of controls whose ValueChanged event tells of a new value.</summary>
    public abstract class MvxUIControlValueTargetBinding<TControl, TValue> : MvxIosTwoWayTargetBinding<TControl, TValue> where TControl : UIControl
    {
        protected MvxUIControlValueTargetBinding(TControl view) : base(view)
        {
        }

        protected override void AddHandlers(TControl view) => view.ValueChanged += OnChanged;

        protected override void RemoveHandlers(TControl view) => view.ValueChanged -= OnChanged;
    }

    /// <summary>A text field's text, both ways: typing (EditingChanged) reports it back.</summary>
    public class MvxUITextFieldTextTargetBinding : MvxIosTwoWayTargetBinding<UITextField, string>
    {
        public MvxUITextFieldTextTargetBinding(UITextField view) : base(view)
        {
        }

        protected override void SetValue(string value)
        {
            if (View != null && View.Text != value)
                View.Text = value;
        }

        protected override void AddHandlers(UITextField view)
        {
            view.EditingChanged += OnChanged;
            view.EditingDidEnd += OnChanged;
        }

        protected override void RemoveHandlers(UITextField view)
        {
            view.EditingChanged -= OnChanged;
            view.EditingDidEnd -= OnChanged;
        }

        protected override string ReadValue() => View?.Text;
    }

    /// <summary>A text view's text, both ways.</summary>
    public class MvxUITextViewTextTargetBinding : MvxIosTwoWayTargetBinding<UITextView, string>
    {
        public MvxUITextViewTextTargetBinding(UITextView view) : base(view)
        {
        }

        protected override void SetValue(string value)
        {
            if (View != null && View.Text != value)
                View.Text = value;
        }

        protected override void AddHandlers(UITextView view) => view.Changed += OnChanged;

        protected override void RemoveHandlers(UITextView view) => view.Changed -= OnChanged;

        protected override string ReadValue() => View?.Text;
    }

    /// <summary>A search bar's text, both ways.</summary>
    public class MvxUISearchBarTextTargetBinding : MvxIosTwoWayTargetBinding<UISearchBar, string>
    {
        public MvxUISearchBarTextTargetBinding(UISearchBar view) : base(view)
        {
        }

        protected override void SetValue(string value)
        {
            if (View != null && View.Text != value)
                View.Text = value;
        }

        protected override void AddHandlers(UISearchBar view) => view.TextChanged += OnChanged;

        protected override void RemoveHandlers(UISearchBar view) => view.TextChanged -= OnChanged;

        protected override string ReadValue() => View?.Text;
    }

    /// <summary>A button's title for the normal state.</summary>
    public class MvxUIButtonTitleTargetBinding : MvxIosTargetBinding<UIButton, string>
    {
        public MvxUIButtonTitleTargetBinding(UIButton view) : base(view)
        {
        }

        protected override void SetValue(string value) => View?.SetTitle(value, UIControlState.Normal);
    }

    /// <summary>A switch's state, both ways.</summary>
    public class MvxUISwitchOnTargetBinding : MvxUIControlValueTargetBinding<UISwitch, bool>
    {
        public MvxUISwitchOnTargetBinding(UISwitch view) : base(view)
        {
        }

        protected override void SetValue(bool value)
        {
            if (View != null)
                View.SetState(value, true);
        }

        protected override bool ReadValue() => View.On;
    }

    /// <summary>A slider's value, both ways.</summary>
    public class MvxUISliderValueTargetBinding : MvxUIControlValueTargetBinding<UISlider, float>
    {
        public MvxUISliderValueTargetBinding(UISlider view) : base(view)
        {
        }

        protected override void SetValue(float value)
        {
            if (View != null)
                View.Value = value;
        }

        protected override float ReadValue() => View.Value;
    }

    /// <summary>A segmented control's selected segment, both ways.</summary>
    public class MvxUISegmentedControlSelectedSegmentTargetBinding : MvxUIControlValueTargetBinding<UISegmentedControl, int>
    {
        public MvxUISegmentedControlSelectedSegmentTargetBinding(UISegmentedControl view) : base(view)
        {
        }

        protected override void SetValue(int value)
        {
            if (View != null)
                View.SelectedSegment = value;
        }

        protected override int ReadValue() => (int)View.SelectedSegment;
    }

    /// <summary>A page control's current page, both ways.</summary>
    public class MvxUIPageControlCurrentPageTargetBinding : MvxUIControlValueTargetBinding<UIPageControl, int>
    {
        public MvxUIPageControlCurrentPageTargetBinding(UIPageControl view) : base(view)
        {
        }

        protected override void SetValue(int value)
        {
            if (View != null)
                View.CurrentPage = value;
        }

        protected override int ReadValue() => (int)View.CurrentPage;
    }
}

namespace MvvmCross.Platforms.Ios.Binding.Views.Gestures
{
    /// <summary>Taps on a view as a bindable command source (view.Tap()).</summary>
    public static class MvxGestureExtensions
    {
        /// <summary>
        /// This stub returns only the name of the tap target binding. The library's Tap returns a
        /// tap gesture behaviour object that also takes tap and finger counts, and the command is
        /// bound to that object.
        /// </summary>
        public static string Tap(this UIView view) => Binding.MvxIosPropertyBinding.UIView_Tap;
    }
}

namespace MvvmCross.Binding.iOS.Views
{
    /// <summary>The old namespace of the iOS bindable views; the types live in MvvmCross.Platforms.Ios.Binding.Views.</summary>
    internal static class NamespaceMarker
    {
    }
}
