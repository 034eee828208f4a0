// What the checkout entry cells bind on a FormatTextField.
using System;
using System.Linq.Expressions;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public static class FormatTextFieldBindingExtensions
    {
        /// <summary>For(v => v.EditingEnded): a command bound to it runs when editing of the field ends.</summary>
        public static MvxFluentBindingDescription<FormatTextField, TSource> For<TSource>(this MvxFluentBindingDescription<FormatTextField, TSource> description, Expression<Func<FormatTextField, Action<UITextField>>> editingEnded)
            => description.For(nameof(UIControl.EditingDidEnd));
    }
}
