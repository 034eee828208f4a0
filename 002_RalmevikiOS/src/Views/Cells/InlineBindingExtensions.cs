// The chained bindings the shipping-method cells write (CreateInlineBinding, CreateBinding after a
// binding, a title's tap command).
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public static class InlineBindingExtensions
    {
        /// <summary>The set each chained binding belongs to, so the next link can apply it.</summary>
        private static readonly ConditionalWeakTable<object, ChainLink> Chains = new ConditionalWeakTable<object, ChainLink>();

        private class ChainLink
        {
            public IMvxBindingContextOwner Owner;
            public Action ApplySet;
        }

        /// <summary>Binds the target's property to the source's; the set goes on with further bindings.</summary>
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateInlineBinding<TOwner, TSource, TTarget>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, TTarget target, Expression<Func<TTarget, object>> targetProperty, Expression<Func<TSource, object>> sourceProperty)
            where TOwner : class, IMvxBindingContextOwner
            where TTarget : class
        {
            set.Bind(target).For(targetProperty).To(sourceProperty);
            return set;
        }

        /// <summary>Starts a binding of the target within the set.</summary>
        public static MvxFluentBindingDescription<TTarget, TSource> CreateBinding<TOwner, TSource, TTarget>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, TTarget target)
            where TOwner : class, IMvxBindingContextOwner
            where TTarget : class
        {
            var description = set.Bind(target);
            Chains.AddOrUpdate(description, new ChainLink { Owner = set.Owner, ApplySet = set.Apply });
            return description;
        }

        /// <summary>Applies the set the binding belongs to and starts a binding of the next target, its source named by To&lt;TSource&gt;.</summary>
        public static MvxFluentBindingDescription<TNext> CreateBinding<TTarget, TSource, TNext>(this MvxFluentBindingDescription<TTarget, TSource> description, TNext target)
            where TTarget : class
            where TNext : class
        {
            if (!Chains.TryGetValue(description, out var link))
                throw new InvalidOperationException("CreateBinding follows a binding the set started with CreateBinding");
            link.ApplySet();
            return new MvxFluentBindingDescription<TNext>(link.Owner, target);
        }

        /// <summary>The title's tap recognizer, added on first use; a command bound to it runs on each tap.</summary>
        public static CommandTapGestureRecognizer GetTapGestureRecognizer(this UIView view)
        {
            if (view.GestureRecognizers != null)
                foreach (var recognizer in view.GestureRecognizers)
                    if (recognizer is CommandTapGestureRecognizer commandRecognizer)
                        return commandRecognizer;

            var tap = new CommandTapGestureRecognizer();
            view.UserInteractionEnabled = true;
            view.AddGestureRecognizer(tap);
            return tap;
        }
    }

    /// <summary>A tap recognizer that runs the command bound to it.</summary>
    public class CommandTapGestureRecognizer : UITapGestureRecognizer
    {
        public CommandTapGestureRecognizer()
        {
            AddTarget(() =>
            {
                if (WeakBindCommand?.CanExecute(null) == true)
                    WeakBindCommand.Execute(null);
            });
        }

        public ICommand WeakBindCommand { get; set; }
    }
}
