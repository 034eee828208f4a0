// Stand-in for iOS SDK namespaces the code imports but takes no type from. A namespace only
// shows in a referenced assembly when a type is declared in it, so each holds a marker type.
namespace GLKit { static class NamespaceMarker { } }
namespace OpenGLES { static class NamespaceMarker { } }
namespace CoreImage { static class NamespaceMarker { } }
namespace CloudKit { static class NamespaceMarker { } }
namespace AudioToolbox { static class NamespaceMarker { } }
namespace AuthenticationServices { static class NamespaceMarker { } }
namespace ImageIO { static class NamespaceMarker { } }
namespace MobileCoreServices { static class NamespaceMarker { } }
namespace UniformTypeIdentifiers { static class NamespaceMarker { } }
