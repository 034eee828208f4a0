/*
 * Reads the text of a ValueAttribute, such as EnumDescription, placed on an enum member, falling
 * back to the member name, and parses strings into enums.
 */
using System;
using System.Reflection;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            return value.GetAttribute(typeof(EnumDescription));
        }

        public static string GetAttribute(this Enum value, Type attributeType)
        {
            // The member is looked up by the name from ToString, and attributeType must be
            // ValueAttribute or a subclass for the array cast to hold.
            var t = (ValueAttribute[])value.GetType().GetRuntimeField(value.ToString()).GetCustomAttributes(attributeType, false);
            if (t != null && t.Length > 0)
            {
                // When several matching attributes are present, only the first one's Value is
                // used.
                return t[0].Value;
            }

            return value.ToString();
        }

        public static TEnum ParseString<TEnum>(this string val) where TEnum : struct
        {
            if (!typeof(TEnum).GetTypeInfo().IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            // Input that cannot be parsed, including null, returns default(TEnum), which is the
            // zero-valued member.
            return Enum.TryParse(val, out TEnum myStatus) ? myStatus : default(TEnum);
        }
    }

    public class ValueAttribute : Attribute
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// Holds the description text given to its constructor in the inherited Value property.
    /// </summary>
    public class EnumDescription : ValueAttribute
    {
        public EnumDescription(string description)
        {
            Value = description;
        }
    }
}
