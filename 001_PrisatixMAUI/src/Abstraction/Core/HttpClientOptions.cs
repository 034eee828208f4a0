/*
 * Carries HTTP header maps for traced requests: requestHeaders belongs to one instance, while
 * defaultHeaders is a single map shared by the whole type and created empty by the static
 * constructor.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prisatix.MAUI.Abstraction.Core
{
    public class HttpClientOptions
    {
        public readonly Dictionary<string, string[]> requestHeaders;

        public static readonly Dictionary<string, string[]> defaultHeaders;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static HttpClientOptions()
        {
            defaultHeaders = new Dictionary<string, string[]>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpClientOptions()
        {
            this.requestHeaders = new Dictionary<string, string[]>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpClientOptions(Dictionary<string, string[]> requestHeaders)
        {
            // Stores the caller's dictionary by reference, so later changes to it show up here; a
            // null argument is kept as null.
            this.requestHeaders = requestHeaders;
        }

        /// <summary>
        /// When set, requests sent while no action is open are tagged and timed too.
        /// </summary>
        public bool AutoTag { get; set; }
    }
}
