/*
 * Turns a SwitchCompat's checked-change event into an ICommand call through a custom "Toggled"
 * binding. The constructor subscribes, SetValueImpl stores the bound command, the handler runs it
 * on each change, and Dispose unsubscribes.
 */
using System;
using System.Windows.Input;
using AndroidX.AppCompat.Widget;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace Ralmevik.Droid.Bindings
{
    public class SwitchToggledBinding : MvxAndroidTargetBinding
    {
        /// <summary>
        /// Null until a command is bound, or whenever the bound value is not an ICommand.
        /// </summary>
        ICommand _command;

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<SwitchCompat>("Toggled", radioGroup => new SwitchToggledBinding(radioGroup));
        }

        public SwitchToggledBinding(SwitchCompat switchCompat)
            : base(switchCompat)
        {
            if (switchCompat == null)
            {
                Console.Error.WriteLine("SwitchToggledBinding SelectedIndex: switchCompat is null");
                return;
            }

            // The handler is subscribed once, here, and Dispose removes the same handler.
            switchCompat.CheckedChange += CheckedChange;
        }

        public override Type TargetType
        {
            get { return typeof(ICommand); }
        }

        protected override void SetValueImpl(object target, object value)
        {
            _command = value as ICommand;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.TwoWay; }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var switchCompat = Target as SwitchCompat;
                if (switchCompat != null)
                {
                    // Detaching the handler stops the switch from calling into a disposed binding.
                    switchCompat.CheckedChange -= CheckedChange;
                }
            }

            base.Dispose(isDisposing);
        }


        private void CheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            // The command receives this binding as its parameter, not the checked state. It runs
            // for every change, whether made by the user or from code, and nothing happens when no
            // command is bound.
            _command?.Execute(this);
        }
    }
}
