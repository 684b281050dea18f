using System.Globalization;

namespace PrivoTia.Tools
{
    public static class UniversalNumberFormat
    {
        /// <summary>
        /// '.' as decimal point whatever the machine's culture.
        /// </summary>
        public static readonly NumberFormatInfo format = NumberFormatInfo.InvariantInfo;
    }
}
