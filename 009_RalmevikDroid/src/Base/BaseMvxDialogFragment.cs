/*
 * Base dialog fragment that inflates a bound layout chosen by a subclass and applies shared dialog
 * styling. OnCreateDialog applies cancel behaviour from two overridable flags, a rounded
 * background and a window animation, and OnCancel re-publishes cancellation as a .NET event. The
 * generic subclass exposes a typed ViewModel.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;
using Android.App;

namespace Ralmevik.Droid.Base
{
    public abstract class BaseMvxDialogFragment : MvxDialogFragment
    {
        protected abstract int DialogResourceId { get; }

        protected virtual bool IsCancelable => true;

        protected virtual bool IsCanceledOnTouchOutside => true;

        protected BaseMvxDialogFragment()
        {
            // Keeps the dialog fragment instance when the activity is recreated.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Root is null, so the dialog's window hosts the returned view.
            var vw = this.BindingInflate(DialogResourceId, null);
            return vw;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Cancelable governs back-button dismissal; touching outside is set on the dialog
            // separately on the next line, and both default to true.
            Cancelable = IsCancelable;
            dialog.SetCanceledOnTouchOutside(IsCanceledOnTouchOutside);
            dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.rounded_bottom_dialog_background);
            dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            return dialog;
        }

        /// <summary>
        /// Raised only on cancellation (back press or outside touch), after base handling, not on
        /// programmatic dismissal.
        /// </summary>
        public event EventHandler Cancelled;
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            Cancelled?.Invoke(this, EventArgs.Empty);
        }

    }

    public abstract class MvxDialogFragmentBase<TViewModel> : BaseMvxDialogFragment where TViewModel : class, MvvmCross.ViewModels.IMvxViewModel
    {
        /// <summary>
        /// Explicit cast of the base view model; a mismatched type throws InvalidCastException and
        /// null passes through.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
