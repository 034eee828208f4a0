/*
 * Takes a page title through the write-only pageTitle property and keeps it privately.
 */
using Ralmevik.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;

namespace Ralmevik.Core.Routing.Parameters;

public class SubscriptionDetailParameter
{
    private string _pageTitle;
    public string pageTitle { set => _pageTitle = value; }
}
