// Stand-in for MvvmCross.Logging and MvvmCross.Localization, written from the project's callers: the code imports
// both namespaces but calls nothing in them, so each holds one empty type to exist.
namespace MvvmCross.Logging
{
    public interface IMvxLog
    {
    }
}

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
    }
}
