/*
 * Two-way binds the index of the checked child of a RadioGroup, registered as "SelectedIndex".
 * User checks arrive through CheckedChange, which finds the child's position and reports it
 * through SelectedIndex. Source values arrive through SetValueImpl, which checks the child at that
 * index. The _listeningForCheckChange flag stays set during SetValueImpl, so the check it triggers
 * is not echoed back to the source.
 */
using System;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Ralmevik.Droid.Bindings
{
    public class MvxWeekSegmentedControlSelectedIndexBinding : MvxAndroidTargetBinding
    {
        /// <summary>
        /// True only inside SetValueImpl; while it is set, CheckedChange ignores events.
        /// </summary>
        private bool _listeningForCheckChange;
        private int _selectedIndex;

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Only real changes are reported to the source.
                if (value == _selectedIndex) return;

                _selectedIndex = value;
                FireValueChanged(SelectedIndex);
            }
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override Type TargetType => typeof(RadioGroup);

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<RadioGroup>("SelectedIndex",
                radioGroup => new MvxWeekSegmentedControlSelectedIndexBinding(radioGroup));
        }

        public MvxWeekSegmentedControlSelectedIndexBinding(RadioGroup radioGroup)
            : base(radioGroup)
        {
            // Removing the handler first keeps a single handler attached.
            radioGroup.CheckedChange -= CheckedChange;
            radioGroup.CheckedChange += CheckedChange;
        }

        private void CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            if (_listeningForCheckChange)
                return;

            var radioGroup = Target as RadioGroup;

            var newCheckId = e.CheckedId;

            // Scans the children for the one with the checked Id; for example, a match on the
            // third child reports index 2. An Id that matches no child, such as -1 after clearing,
            // changes nothing.
            for (var i = 0; i < radioGroup.ChildCount; i++)
            {
                if (newCheckId == radioGroup.GetChildAt(i).Id)
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (value == null) return;
            var radioGroup = target as RadioGroup;
            if (radioGroup == null) return;
            try
            {
                _listeningForCheckChange = true;
                int newSelectedIndex = (int)value;
                // Indexes outside 0 to ChildCount-1 are ignored, and the current check stays.
                if (newSelectedIndex >= 0 && newSelectedIndex < radioGroup.ChildCount)
                {
                    var child = radioGroup.GetChildAt(newSelectedIndex);
                    radioGroup.Check(child.Id);
                    // Assigned to the field rather than the property, so no value change is fired
                    // back to the source.
                    _selectedIndex = newSelectedIndex;
                    radioGroup.Invalidate();
                }
            }
            finally
            {
                _listeningForCheckChange = false;
            }
        }
        
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is RadioGroup radioGroup)
                {
                    radioGroup.CheckedChange -= CheckedChange;
                }
            }

            base.Dispose(isDisposing);
        }
    }
}
