using System;
using System.Linq.Expressions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Short forms of the fluent bindings the cells write.
    /// </summary>
    public static class CellBindingExtensions
    {
        /// <summary>Binds the button's normal-state title to the source path.</summary>
        public static MvxFluentBindingDescription<TTarget, TSource> TitleForStateNormal<TTarget, TSource>(
            this MvxFluentBindingDescription<TTarget, TSource> description, Expression<Func<TSource, object>> sourceProperty)
            where TTarget : UIButton
            => description.For(v => v.BindTitle()).To(sourceProperty);

        /// <summary>
        /// Binds the view's target property to a source path of the cell (the binding owner the
        /// view sits in).
        /// </summary>
        public static void Bind(this UIView view, string targetName, string sourcePath)
        {
            var owner = view.Superview;
            while (owner != null && owner is not IMvxBindingContextOwner)
                owner = owner.Superview;
            (owner as IMvxBindingContextOwner)?.CreateBinding(view).For(targetName).To(sourcePath).Apply();
        }

        /// <summary>The name of a status label's target: the status shown as its text.</summary>
        public static string BindStatus(this UILabel label) => MvxIosPropertyBinding.UILabel_Text;

        /// <summary>The name of a view's visibility target (shown while the value holds).</summary>
        public static string Visibility(this UIView view) => MvxIosPropertyBinding.UIView_Visibility;

        /// <summary>Drops every binding the owner holds.</summary>
        public static void ClearBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();

        /// <summary>The name of a view's hyperlink-tap target: the command a tapped link runs.</summary>
        public static string BindHyperLink(this UIView view) => "HyperLink";

        /// <summary>The name of a view's accessibility identifier as a binding target.</summary>
        public static string BindAccessibilityId(this UIView view) => nameof(UIView.AccessibilityIdentifier);
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Binds a cell's views by name: a view's target property to a source path of the cell's
    /// data context (the subscription cells call it as their "world").
    /// </summary>
    public class CellBinder
    {
        readonly IMvxBindingContextOwner _owner;

        public CellBinder(IMvxBindingContextOwner owner) => _owner = owner;

        public void Bind(UIView target, string targetProperty, string sourcePath)
            => _owner.CreateBinding(target).For(targetProperty).To(sourcePath).Apply();
    }
}
