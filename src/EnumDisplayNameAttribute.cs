using System;

namespace PrivoTia.Tools
{
    /// <summary>
    /// Display name of an enum field, read by EnumExtensions.EnumValueToString. A field given no
    /// short name has its display name as short name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDisplayNameAttribute : Attribute
    {
        private readonly string m_shortName;

        public EnumDisplayNameAttribute(string displayName, string shortName = null)
        {
            DisplayName = displayName;
            m_shortName = shortName;
        }

        public string DisplayName { get; }

        public string ShortName => m_shortName ?? DisplayName;
    }
}
