/*
 * Takes an IsZipcodeSearch flag, false by default, and a Value string, empty by default, through
 * write-only properties.
 */
using MvvmCross;
using MvvmCross.Navigation;

namespace Ralmevik.Core.Routing.Parameters;

public class SelectMyStoreParameter
{
    private bool _IsZipcodeSearch = false;
    private string _Value = string.Empty;
    public bool IsZipcodeSearch { set => _IsZipcodeSearch = value; }
    public string Value { set => _Value = value; }
}
