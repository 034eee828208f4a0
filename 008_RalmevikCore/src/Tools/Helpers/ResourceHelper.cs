/*
 * Loads an embedded JSON resource from the assembly containing this code and deserializes it into
 * T.
 */
using System;
using System.IO;
using System.Reflection;
using Ralmevik.Core.Interfaces;
using MvvmCross;
using Newtonsoft.Json;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class ResourceHelper
    {
        private static ILogger _logger => Mvx.IoCProvider.Resolve<ILogger>();

        public static T GetFromResource<T>(string resName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(resName))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        var json = sr.ReadToEnd();
                        var result = JsonConvert.DeserializeObject<T>(json);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing resource name or JSON that does not fit T, is
                // logged and yields default(T), e.g. null for reference types.
                _logger.Error(ex);
                return default;
            }
        }
    }
}
