// What AddNewPaymentTableViewCell calls.
using Foundation;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class AddNewPaymentTableViewCell
    {
        /// <summary>The cell's binding set, as the cell names it.</summary>
        private MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>() where TTarget : class, IMvxBindingContextOwner
            => MvxBindingContextOwnerExtensions.CreateBindingSet<TTarget, TSource>((TTarget)(object)this);
    }

    /// <summary>For(v => v.AttributedTitle(state)): the button's attributed title in that state.</summary>
    public static class UIButtonAttributedTitleBinding
    {
        /// <summary>
        /// Set once registration succeeds; it stays false while the IoC provider or the registry
        /// cannot be had, so a later call tries again.
        /// </summary>
        private static bool _registered;

        /// <summary>
        /// Returns the binding name for the state, "AttributedTitle" plus the enum's text; for
        /// example, Highlighted gives "AttributedTitleHighlighted". On the first call that reaches
        /// the registry, it also registers one factory for each UIControlState value under those
        /// names.
        /// </summary>
        public static string AttributedTitle(this UIButton button, UIControlState state)
        {
            var name = "AttributedTitle" + state;
            if (!_registered && Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IMvxTargetBindingFactoryRegistry>(out var registry))
            {
                foreach (UIControlState each in System.Enum.GetValues(typeof(UIControlState)))
                {
                    // Each factory keeps its own state value, so the name for one state always
                    // builds a binding for that state.
                    var eachState = each;
                    registry.RegisterCustomBindingFactory<UIButton>("AttributedTitle" + eachState, view => new AttributedTitleTargetBinding(view, eachState));
                }
                _registered = true;
            }
            return name;
        }

        /// <summary>
        /// Sets the button's attributed title for one fixed state each time the binding supplies a
        /// value.
        /// </summary>
        private class AttributedTitleTargetBinding : MvxTargetBinding<UIButton, NSAttributedString>
        {
            private readonly UIControlState _state;

            public AttributedTitleTargetBinding(UIButton button, UIControlState state) : base(button)
            {
                _state = state;
            }

            /// <summary>
            /// When Target is null, the value is dropped.
            /// </summary>
            protected override void SetValue(NSAttributedString value) => Target?.SetAttributedTitle(value, _state);
        }
    }
}

namespace Ralmevik.iOS.ViewModel.PaymentMethods
{
    /// <summary>The add-payment row's view model, under the name the cell binds it by.</summary>
    public class AddNewPaymenttViewModel : Ralmevik.Core.ViewModels.Cells.AddNewPaymentCellViewModel
    {
        /// <summary>
        /// Passes the add-card delegate straight to the base view model.
        /// </summary>
        public AddNewPaymenttViewModel(System.Func<System.Threading.Tasks.Task> addNewCardAsync) : base(addNewCardAsync)
        {
        }
    }
}
