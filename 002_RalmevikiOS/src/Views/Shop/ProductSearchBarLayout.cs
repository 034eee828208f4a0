using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>
    /// The search screen's bar: its Cancel button as a binding target, and pinning it into its
    /// parent's margins.
    /// </summary>
    public static class ProductSearchBarLayout
    {
        public static string BindCancelButtonClicked(this UISearchBar searchBar) => nameof(UISearchBar.CancelButtonClicked);

        public static ParentPin PinConstraintToParent(this UIView view) => new ParentPin(view);

        public readonly struct ParentPin
        {
            private readonly UIView _view;

            public ParentPin(UIView view) => _view = view;

            /// <summary>Pins the view's edges to its parent's layout margins; a view with no parent stays as it is.</summary>
            public void MarginConstraints()
            {
                var parent = _view.Superview;
                if (parent == null)
                    return;
                _view.TranslatesAutoresizingMaskIntoConstraints = false;
                NSLayoutConstraint.ActivateConstraints(new[]
                {
                    _view.LeadingAnchor.ConstraintEqualTo(parent.LayoutMarginsGuide.LeadingAnchor),
                    _view.TrailingAnchor.ConstraintEqualTo(parent.LayoutMarginsGuide.TrailingAnchor),
                    _view.TopAnchor.ConstraintEqualTo(parent.LayoutMarginsGuide.TopAnchor),
                    _view.BottomAnchor.ConstraintEqualTo(parent.LayoutMarginsGuide.BottomAnchor)
                });
            }
        }
    }
}
