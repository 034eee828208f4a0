/*
 * Wraps MvvmCross fluent binding so that each view is bound through its own description rather
 * than a shared binding set. BindSet starts a chain for one target, For names the target property,
 * and To names the view-model property and applies the binding at once. WithConversion then
 * replaces that binding with a converted one, so For must come before To and WithConversion after
 * To.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>
    /// Binds one view at a time to the owner's view model, each chain on its own:
    /// BindSet(view).For(v => v.Text).To(vm => vm.Name).WithConversion(name, parameter). The
    /// binding is made at To and made again when a converter follows.
    /// </summary>
    public class ViewBindingBuilder<TViewModel>
    {
        private readonly IMvxBindingContextOwner _owner;

        public ViewBindingBuilder(IMvxBindingContextOwner owner) => _owner = owner;

        public ViewBinding<TTarget, TViewModel> BindSet<TTarget>(TTarget target) where TTarget : class => new ViewBinding<TTarget, TViewModel>(_owner, target);
    }

    public class ViewBinding<TTarget, TViewModel> where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxFluentBindingDescription<TTarget, TViewModel> _description;

        public ViewBinding(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
            _description = new MvxFluentBindingDescription<TTarget, TViewModel>(owner, target);
        }

        public ViewBinding<TTarget, TViewModel> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _description.For(targetProperty);
            return this;
        }

        public ViewBinding<TTarget, TViewModel> To(Expression<Func<TViewModel, object>> sourceProperty)
        {
            _description.To(sourceProperty);
            _description.Apply();
            return this;
        }

        public ViewBinding<TTarget, TViewModel> WithConversion(string converterName, object converterParameter = null)
        {
            // Clears the bindings the owner's context holds for this target before re-applying, so
            // the unconverted binding made at To does not stay beside the converted one.
            _owner.BindingContext.ClearBindings(_target);
            _description.WithConversion(converterName, converterParameter);
            _description.Apply();
            return this;
        }
    }
}
