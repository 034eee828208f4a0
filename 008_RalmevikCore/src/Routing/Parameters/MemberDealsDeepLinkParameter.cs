/*
 * An empty marker, whose type alone identifies a member deals deep link.
 */
namespace Ralmevik.Core.Routing.Parameters
{
    public class MemberDealsDeepLinkParameter
    {
    }
}
