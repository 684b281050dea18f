/*
 * Reads metadata attached to enum members through reflection. Each helper turns an enum value into
 * its field by the value's name and asks that field for attributes. When no attribute is found,
 * the helpers fall back to an empty string or to the plain name. ValueContainsFlag instead tests
 * bit flags numerically.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PrivoTia.Tools
{
    public static class EnumExtensions
    {
        public static AttrT GetEnumAttribute<AttrT>(object enumValue) where AttrT : Attribute
        {
            // The value's name picks the member. A value without a single name of its own, such as
            // a combination of flags whose ToString reads "A, B", finds no member, so indexing [0]
            // throws.
            return (AttrT)Attribute.GetCustomAttribute(enumValue.GetType().GetMember(enumValue.ToString())[0], typeof(AttrT), false);
        }

        public static string GetDescription(this Enum enumVal)
        {
            var attr = GetEnumAttribute<DescriptionAttribute>(enumVal);
            return attr != null ? attr.Description : String.Empty;
        }

        public static string EnumValueToString<T>(T value, bool useShortNameIfPossible = false)
        {
            return EnumValueToString(typeof (T), value, useShortNameIfPossible);
        }

        public static string EnumValueToString(Type enumType, object value, bool useShortNameIfPossible = false)
        {
            // Enum.GetName returns null for a value without a defined name, and GetField(null)
            // then throws rather than falling back to ToString.
            var attrib = (EnumDisplayNameAttribute)Attribute.GetCustomAttribute(enumType.GetField(Enum.GetName(enumType, value)), typeof(EnumDisplayNameAttribute));
            if (attrib!=null)
                return useShortNameIfPossible ? attrib.ShortName : attrib.DisplayName;
            return value.ToString();
        }

        public static Attribute[] GetEnumValueAttributes(Type enumType, object value)
        {
            //Find all Attributes
            return Attribute.GetCustomAttributes(enumType.GetField(Enum.GetName(enumType, value)));
        }

        public static Attribute[] GetEnumValueAttributes(Type enumType, string enumFieldName)
        {
            //Find all Attributes
            return Attribute.GetCustomAttributes(enumType.GetField(enumFieldName));
        }

        public static AttributeType GetEnumValueAttribute<EnumType,AttributeType>(EnumType enumValue) where AttributeType:Attribute
        {
            //Find Attribute
            return (AttributeType)Attribute.GetCustomAttribute(typeof(EnumType).GetField(enumValue.ToString()), typeof(AttributeType));
        }

        public static bool ValueContainsFlag(object value, object flag)
        {
            uint intvalue = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
            uint intflag = Convert.ToUInt32(flag, CultureInfo.InvariantCulture);
            // True only when every bit of flag is set in value: value 6 and flag 2 give 6 & 2 = 2,
            // so true. A flag of 0 is always contained. Negative inputs throw during the unsigned
            // conversion.
            return (intflag == (intvalue & intflag));
        }

    }
}
