/*
 * Two-way MvvmCross binding named "SelectedDate" on DatePickerTextField. Register adds the factory
 * to the registry. SetValue carries a view-model date into the field, SubscribeToEvents sends the
 * field's date back to the view model when it changes, and Dispose removes that handler.
 */
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using System;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class DatePickerTextFieldBinding :
            BaseMvxTargetBinding<DatePickerTextField>
    {
        public DatePickerTextFieldBinding(DatePickerTextField target) : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<DatePickerTextField>(
                "SelectedDate",
               (datePicker) => new DatePickerTextFieldBinding(datePicker));
        }

        public override void SetValue(object value)
        {
            // Only a date is shown; the null a binding sends before its cell has a view model
            // leaves the field as it is.
            if (this.Target != null && value is DateTime date)
            {
                this.Target.SelectedDate = date;
            }
        }

        public override void SubscribeToEvents()
        {
            var source = this.Target as DatePickerTextField;
            if (source != null)
            {
                // Each SubscribeToEvents call adds the handler once, and the matching removal in
                // Dispose keeps the field from holding on to a disposed binding.
                source.SelectedDatePropertyChanged += this.OnSelectedDatePropertyChangedPropertyChanged;
            }
        }

        private void OnSelectedDatePropertyChangedPropertyChanged()
        {
            // Reads the field's current date at the moment the event fires and pushes it back to
            // the bound view-model property.
            this.FireValueChanged(this.Target.SelectedDate);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var source = this.Target as DatePickerTextField;
                if (source != null)
                {
                    // Runs only on explicit disposal, not from a finalizer, so the handler is
                    // removed while the field is still usable.
                    source.SelectedDatePropertyChanged -= this.OnSelectedDatePropertyChangedPropertyChanged;
                }
            }
            base.Dispose(isDisposing);
        }
    }
}
