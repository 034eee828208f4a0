/*
 * Wraps MvvmCross fluent bindings for dialog views. BindingBuilder wraps the view as binding
 * context owner, BindSet starts one description for a target, For names the target property, and
 * To names the source and applies the binding at once, so each chain binds a single view property.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// The dialog views' binding helper: BindingBuilder.BindSet(view).For(v => v.Command)
    /// .To&lt;TViewModel&gt;(vm => vm.SomeCommand) binds one view of the dialog to its data context.
    /// </summary>
    public abstract partial class BaseView
    {
        /// <summary>
        /// A new builder is made on every read; it holds nothing but the view, so this costs
        /// little.
        /// </summary>
        protected DialogBindingBuilder BindingBuilder => new DialogBindingBuilder(this);
    }

    public class DialogBindingBuilder
    {
        private readonly IMvxBindingContextOwner _owner;

        public DialogBindingBuilder(IMvxBindingContextOwner owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Each call starts its own description, so separate BindSet chains never share settings.
        /// </summary>
        public DialogBinding<TTarget> BindSet<TTarget>(TTarget target) where TTarget : class
            => new DialogBinding<TTarget>(_owner.CreateBinding(target));
    }

    /// <summary>One binding of a dialog view; To applies it.</summary>
    public class DialogBinding<TTarget> where TTarget : class
    {
        private readonly MvxFluentBindingDescription<TTarget> _description;

        public DialogBinding(MvxFluentBindingDescription<TTarget> description)
        {
            _description = description;
        }

        public DialogBinding<TTarget> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _description.For(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TViewModel>(Expression<Func<TViewModel, object>> sourceProperty)
        {
            _description.To(sourceProperty);
            // Applying here means To ends the chain and creates the binding; callers need no
            // separate Apply.
            _description.Apply();
            return _description;
        }
    }
}
