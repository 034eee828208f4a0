/*
 * Takes two flags, ShouldCallSearchBarTap and ShouldCallMicSearch, both false by default; they are
 * write-only and stored in private fields with no getter.
 */
using Ralmevik.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;

namespace Ralmevik.Core.Routing.Parameters;

public class ProductSearchResultParameter
{
    private bool _shouldCallSearchBarTap = false;
    private bool _shouldCallMicSearch = false;

    public bool ShouldCallSearchBarTap
    {
        set => _shouldCallSearchBarTap = value;
    }
    public bool ShouldCallMicSearch
    {
        set => _shouldCallMicSearch = value;
    }
}
