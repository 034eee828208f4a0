using System.Net.Http;
using System.Net.Http.Headers;

namespace Prisatix.MAUI.Native.Utils;

/// <summary>
/// Helper class for network monitoring.
/// </summary>
internal class HttpUtils
{ }
