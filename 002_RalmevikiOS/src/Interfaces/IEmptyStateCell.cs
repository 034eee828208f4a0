using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Interfaces
{
    /// <summary>
    /// A cell that shows an empty state: its title and message labels, which
    /// EmptyStateCellExtensions.CreateBindings binds.
    /// </summary>
    public interface IEmptyStateCell : IMvxBindingContextOwner
    {
        UILabel AnchorMessageLabel { get; }

        UILabel MessageLabel { get; }
    }
}
