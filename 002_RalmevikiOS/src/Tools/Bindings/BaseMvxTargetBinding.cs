using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace Ralmevik.iOS.Tools.Bindings
{
    /// <summary>
    /// The base of the app's custom bindings to one kind of view:
    /// the view typed as Target; a binding that reports the view's changes through
    /// FireValueChanged hooks the view's events in SubscribeToEvents.
    /// </summary>
    public abstract class BaseMvxTargetBinding<TTarget> : MvxTargetBinding where TTarget : class
    {
        protected BaseMvxTargetBinding(TTarget target) : base(target)
        {
        }

        protected new TTarget Target => (TTarget)base.Target;

        public override Type TargetType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;
    }
}
