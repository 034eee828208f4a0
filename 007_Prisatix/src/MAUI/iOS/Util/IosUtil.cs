/*
 * Declares an empty utility class with no members.
 */
using Prisatix.Base.Util;
using System.Runtime.Serialization.Json;

namespace Prisatix.MAUI.iOS.Util
{
    class IosUtil
    {
    }
}
