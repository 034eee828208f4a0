/*
 * Requires implementers to expose a FragmentActivity through a read-only Activity property.
 */
using AndroidX.Fragment.App;

namespace Ralmevik.Droid.Interfaces
{
    public interface ITabFragment
    {
        FragmentActivity Activity { get; }
    }
}
