using System;
using MvvmCross.Platforms.Ios.Binding.Views;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Base view.
    /// </summary>
    public abstract partial class  BaseView : MvxView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected BaseView() { }

        /// <summary>
        /// Called by the runtime when it wraps an existing native view, such as one loaded from a
        /// nib.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected BaseView(IntPtr handle) : base(handle) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AwakeFromNib()
        { }

        /// <summary>
        /// Subclasses override this to set up their bindings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ApplyBindings()
        { }

        /// <summary>
        /// Gives the view its view model and binds it; the presenter calls this when it shows the
        /// view as a dialog.
        /// </summary>
        public void Bind(object viewModel)
        {
            DataContext = viewModel;
            ApplyBindings();
        }


    }
}
