// Part of the Android device stand-in: the app's resource table. The app's generated Resource
// class (Ralmevik.Droid.Resource, made from R.java at build time) gives each resource's number
// and name; layouts and menus are read from the app assembly's embedded "layout/<name>.xml" and
// "menu/<name>.xml". Classes named in XML or by fragment names are found by their [Register]
// name or their full name, case-insensitively.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.App
{
    internal static class ResourceTable
    {
        static readonly object _lock = new object();
        static Assembly _app;
        static Dictionary<string, Dictionary<string, int>> _byName;
        static Dictionary<int, (string Kind, string Name)> _byId;
        static Type _styleable;
        static Dictionary<string, Type> _classes;

        /// <summary>The app's assembly: set by the launcher, else the one holding a Resource class.</summary>
        internal static Assembly AppAssembly
        {
            get
            {
                Load();
                return _app;
            }
            set
            {
                lock (_lock)
                {
                    _app = value;
                    _byName = null;
                }
            }
        }

        static void Load()
        {
            lock (_lock)
            {
                if (_byName != null)
                    return;
                _byName = new Dictionary<string, Dictionary<string, int>>(StringComparer.Ordinal);
                _byId = new Dictionary<int, (string, string)>();
                _app ??= AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => FindResourceClass(a) != null);
                var resource = _app == null ? null : FindResourceClass(_app);
                if (resource == null)
                    return;
                foreach (var nested in resource.GetNestedTypes())
                {
                    var kind = nested.Name;
                    if (kind == "Styleable")
                        _styleable = nested;
                    var map = new Dictionary<string, int>(StringComparer.Ordinal);
                    foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (field.FieldType != typeof(int) || kind == "Styleable")
                            continue;
                        var value = (int)field.GetValue(null);
                        map[field.Name] = value;
                        _byId[value] = (kind, field.Name);
                    }
                    _byName[kind] = map;
                }
            }
        }

        static Type FindResourceClass(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.Namespace != "Android"
                    && t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null);
            }
            catch (ReflectionTypeLoadException)
            {
                return null;
            }
        }

        internal static int GetIdentifier(string name, string kind)
        {
            Load();
            var cls = kind switch
            {
                "drawable" => "Drawable", "id" => "Id", "layout" => "Layout", "color" => "Color", "style" => "Style",
                "menu" => "Menu", "anim" => "Animation", "attr" => "Attribute", "mipmap" => "Mipmap", "string" => "String",
                _ => kind
            };
            if (name == null || !_byName.TryGetValue(cls, out var map))
                return 0;
            if (map.TryGetValue(name, out var id))
                return id;
            // File resources are matched without regard to case, as aapt lower-cases their names.
            var match = map.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            return match.Key == null ? 0 : match.Value;
        }

        internal static string NameOf(int id)
        {
            Load();
            return _byId.TryGetValue(id, out var entry) ? entry.Name : null;
        }

        internal static string KindOf(int id)
        {
            Load();
            return _byId.TryGetValue(id, out var entry) ? entry.Kind : null;
        }

        static Dictionary<string, int> _colors;

        /// <summary>A colour resource's value (#RRGGBB or #AARRGGBB in values/colors.xml).</summary>
        internal static int ColorValue(int id)
        {
            Load();
            lock (_lock)
            {
                if (_colors == null)
                {
                    _colors = new Dictionary<string, int>();
                    using var stream = _app?.GetManifestResourceStream("values/colors.xml");
                    if (stream != null)
                        foreach (var color in XDocument.Load(stream).Root.Elements("color"))
                        {
                            var hex = color.Value.Trim().TrimStart('#');
                            // Only six-digit values get an opaque alpha added. Android also
                            // accepts #RGB and #ARGB in colors.xml and widens each digit, but here
                            // such a value is parsed as written: "#fff" gives 0x00000fff, not
                            // opaque white.
                            if (hex.Length == 6)
                                hex = "ff" + hex;
                            // A value that does not parse as hex is left out of the table, and
                            // ColorValue then throws NotFoundException for it. This includes a
                            // reference such as "@color/other", which Android would resolve to the
                            // referenced colour.
                            if (uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out var argb))
                                _colors[(string)color.Attribute("name")] = unchecked((int)argb);
                        }
                }
            }
            var name = NameOf(id);
            if (name == null || !_colors.TryGetValue(name, out var value))
                throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}");
            return value;
        }

        internal static XDocument ReadXml(string folder, int id)
        {
            Load();
            var name = NameOf(id);
            if (name == null || _app == null)
                throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x}");
            using var stream = _app.GetManifestResourceStream($"{folder}/{name}.xml")
                ?? throw new Android.Content.Res.Resources.NotFoundException($"{folder}/{name}.xml");
            return XDocument.Load(stream);
        }

        /// <summary>The attribute names of a declare-styleable array, by index, from the
        /// Resource.Styleable fields "<Styleable>_<attr>" (android_hint stands for android:hint).</summary>
        internal static Dictionary<int, string> StyleableAttributes(int[] styleable)
        {
            Load();
            var result = new Dictionary<int, string>();
            if (_styleable == null)
                return result;
            var arrays = _styleable.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int[]));
            var array = arrays.FirstOrDefault(f => ReferenceEquals(f.GetValue(null), styleable)
                || ((int[])f.GetValue(null)).SequenceEqual(styleable));
            if (array == null)
                return result;
            var prefix = array.Name + "_";
            foreach (var field in _styleable.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.FieldType != typeof(int) || !field.Name.StartsWith(prefix, StringComparison.Ordinal))
                    continue;
                var attr = field.Name.Substring(prefix.Length);
                if (attr.StartsWith("android_", StringComparison.Ordinal))
                    attr = "android:" + attr.Substring("android_".Length);
                result[(int)field.GetValue(null)] = attr;
            }
            return result;
        }

        /// <summary>Finds a class by a Java-style or .NET name among the loaded assemblies.</summary>
        internal static Type FindClass(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            // Names are lower-cased and both '/' and '$' become '.', so a lookup ignores case and
            // accepts either separator before a nested class; Android's class loader, by contrast,
            // matches the binary name exactly, with '$' before a nested class.
            var key = name.Replace('/', '.').Replace('$', '.').ToLowerInvariant();
            lock (_lock)
            {
                if (_classes == null || !_classes.ContainsKey(key))
                {
                    _classes ??= new Dictionary<string, Type>();
                    foreach (var assembly in LoadedAssemblies())
                    {
                        Type[] types;
                        try { types = assembly.GetTypes(); }
                        catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                        foreach (var type in types)
                        {
                            var register = type.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name;
                            if (register != null)
                                _classes.TryAdd(register.Replace('/', '.').Replace('$', '.').ToLowerInvariant(), type);
                            if (type.FullName != null)
                                _classes.TryAdd(type.FullName.Replace('+', '.').ToLowerInvariant(), type);
                        }
                    }
                    _classes.TryAdd(key, null);
                }
                return _classes.TryGetValue(key, out var found) ? found : null;
            }
        }

        static IEnumerable<Assembly> LoadedAssemblies()
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            if (_app != null)
                queue.Enqueue(_app);
            while (queue.Count > 0)
            {
                var assembly = queue.Dequeue();
                if (!seen.Add(assembly.FullName))
                    continue;
                var name = assembly.GetName().Name;
                if (name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal) || name == "netstandard" || name == "mscorlib")
                    continue;
                yield return assembly;
                foreach (var reference in assembly.GetReferencedAssemblies())
                {
                    if (seen.Contains(reference.FullName))
                        continue;
                    Assembly loaded = null;
                    try { loaded = Assembly.Load(reference); }
                    catch (Exception) { }
                    if (loaded != null)
                        queue.Enqueue(loaded);
                }
            }
        }
    }
}
