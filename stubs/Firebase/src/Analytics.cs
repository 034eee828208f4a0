// Stand-in for Firebase.Analytics (imported by the iOS app, which calls none of its members).
namespace Firebase.Analytics
{
    internal static class NamespaceMarker
    {
    }
}
