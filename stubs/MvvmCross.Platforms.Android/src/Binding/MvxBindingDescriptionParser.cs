// Stand-in for MvvmCross's binding-text parser (the "Swiss" syntax of layout MvxBind attributes),
// written from the Android app's layouts: "Target Path[, Key=Value]...; Target2 ..." where Key
// is Converter, ConverterParameter, FallbackValue, Mode or CommandParameter, and the source may
// also be Converter(Path[, Parameter]) or a quoted literal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Converters;
using MvvmCross.Converters;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxBindingDescriptionParser
    {
        /// <summary>The bindings of one MvxBind text (targets not yet set).</summary>
        public static IList<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var part in Split(text, ';'))
            {
                var trimmed = part.Trim();
                if (trimmed.Length > 0)
                    result.Add(ParseOne(trimmed));
            }
            return result;
        }

        private static MvxBindingDescription ParseOne(string text)
        {
            var space = IndexOfWhiteSpace(text);
            var targetName = space < 0 ? text : text.Substring(0, space);
            var rest = space < 0 ? string.Empty : text.Substring(space + 1).Trim();
            var description = new MvxBindingDescription { TargetName = targetName };

            var parts = Split(rest, ',').Select(p => p.Trim()).ToList();
            var source = parts.Count > 0 && !IsKeyValue(parts[0]) ? parts[0] : string.Empty;
            if (parts.Count > 0 && !IsKeyValue(parts[0]))
                parts.RemoveAt(0);

            SetSource(description, source);

            foreach (var option in parts.Where(p => p.Length > 0))
            {
                if (!IsKeyValue(option))
                    throw new FormatException($"'{option}' is not Key=Value");
                var equals = option.IndexOf('=');
                var key = option.Substring(0, equals).Trim();
                var value = option.Substring(equals + 1).Trim();
                switch (key)
                {
                    case "Converter":
                        description.Converter = FindConverter(value);
                        break;
                    case "ConverterParameter":
                        description.ConverterParameter = Literal(value);
                        break;
                    case "FallbackValue":
                        description.FallbackValue = Literal(value);
                        description.HasFallbackValue = true;
                        break;
                    case "Mode":
                        description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true);
                        break;
                    case "CommandParameter":
                        description.Converter = new MvxCommandParameterValueConverter();
                        description.ConverterParameter = Literal(value);
                        break;
                    default:
                        throw new FormatException($"unknown binding option '{key}'");
                }
            }
            return description;
        }

        /// <summary>Path, 'literal', number, or Converter(Path[, Parameter]).</summary>
        private static void SetSource(MvxBindingDescription description, string source)
        {
            if (IsQuoted(source) || double.TryParse(source, NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                || source == "true" || source == "false" || source == "null")
            {
                description.SetSourceConstant(Literal(source));
                return;
            }

            var open = source.IndexOf('(');
            if (open > 0 && source.EndsWith(")", StringComparison.Ordinal))
            {
                var converterName = source.Substring(0, open).Trim();
                var arguments = Split(source.Substring(open + 1, source.Length - open - 2), ',').Select(a => a.Trim()).ToList();
                description.Converter = FindConverter(converterName);
                SetSource(description, arguments.Count > 0 ? arguments[0] : string.Empty);
                if (arguments.Count > 1)
                    description.ConverterParameter = Literal(arguments[1]);
                return;
            }

            // Only a literal or a single Converter(...) call is read as anything other than a
            // plain SourcePath here, unlike MvvmCross's Tibet parser, which also reads operators
            // and combiner calls in the source.
            description.SourcePath = source;
        }

        private static IMvxValueConverter FindConverter(string name)
        {
            var converter = MvxBindingServices.ValueConverterLookup.Find(name);
            if (converter == null)
                MvxBindingLog.Warning("no value converter named '{0}'", name);
            return converter;
        }

        private static object Literal(string value)
        {
            if (IsQuoted(value))
                return value.Substring(1, value.Length - 2);
            if (value == "null")
                return null;
            if (value == "true" || value == "false")
                return value == "true";
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                return integer >= int.MinValue && integer <= int.MaxValue ? (object)(int)integer : integer;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return number;
            return value;
        }

        private static bool IsQuoted(string value)
            => value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0];

        private static bool IsKeyValue(string part)
        {
            var equals = part.IndexOf('=');
            if (equals <= 0)
                return false;
            var key = part.Substring(0, equals).Trim();
            return key.All(char.IsLetter) && !IsQuoted(part);
        }

        private static int IndexOfWhiteSpace(string text)
        {
            for (var i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]))
                    return i;
            }
            return -1;
        }

        /// <summary>Splits on the separator outside quotes, brackets and parentheses.</summary>
        private static IEnumerable<string> Split(string text, char separator)
        {
            var depth = 0;
            char quote = '\0';
            var current = new StringBuilder();
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (c == separator && depth == 0)
                {
                    yield return current.ToString();
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (quote != '\0' || depth != 0)
                throw new FormatException("unbalanced quotes or brackets");
            yield return current.ToString();
        }
    }
}
