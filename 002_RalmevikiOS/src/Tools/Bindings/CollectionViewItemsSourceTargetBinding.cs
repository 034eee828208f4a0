using System.Collections;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    /// <summary>
    /// The items of a collection view: what its source (set by the screen) shows. The screens bind a
    /// collection view to its items without naming a target (Setup makes this its default binding).
    /// </summary>
    public class CollectionViewItemsSourceTargetBinding : MvxTargetBinding<UICollectionView, IEnumerable>
    {
        public const string Name = "ItemsSource";

        public CollectionViewItemsSourceTargetBinding(UICollectionView target) : base(target)
        {
        }

        protected override void SetValue(IEnumerable value)
        {
            if (Target?.Source is MvxCollectionViewSource source)
                source.ItemsSource = value;
        }
    }
}
