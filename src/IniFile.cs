/*
 * Reads values from an INI file through the Windows GetPrivateProfileString call, passing the
 * stored path on every read. Generic readers convert the returned text with Convert.ChangeType.
 * The strict readers treat an empty value like a missing one and throw IniValueNotFoundException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PrivoTia.Tools
{
    //IniFile is no longer IDisposable as we don't need to do anything.
    //It simply creates Strings and uses them only for parameters in API calls
    public sealed class IniFile
    {
        private readonly string m_path;

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,
            int size, string filePath);


        public IniFile(string INIPath)
        {
            m_path = INIPath;
        }


        public string IniReadValueWithDefault(string Section, string Key, string defaultValue)
        {
            StringBuilder temp = new StringBuilder(255);
            // The call fills at most the 255-character buffer, so longer values come back cut
            // short; a missing key yields defaultValue.
            GetPrivateProfileString(Section, Key, defaultValue, temp, 255, m_path);
            return temp.ToString();
        }

        public T IniReadValueWithDefault<T>(string Section, string Key, T defaultValue)
        {
            // A null defaultValue passes an empty default. Conversion failure throws.
            return (T)Convert.ChangeType(IniReadValueWithDefault(Section, Key, Convert.ToString(defaultValue, UniversalNumberFormat.format)), typeof(T), UniversalNumberFormat.format);
        }

        public string IniReadValue(string section, string key)
        {
            string value = IniReadValueWithDefault(section, key, string.Empty);
            // An empty stored value cannot be told apart from the empty default, so both cases
            // throw.
            if(value == string.Empty)
                throw new IniValueNotFoundException("Ini value [" + section + "]." + key + " not found (or empty) in file '" + m_path + "'");
            return value;
        }

        public T IniReadValue<T>(string section, string key)
        {
            // Text that does not convert to T makes ChangeType throw.
            return (T) Convert.ChangeType(IniReadValue(section, key), typeof (T), UniversalNumberFormat.format);
        }

        public sealed class IniValueNotFoundException : Exception
        {
            public IniValueNotFoundException(string message) : base(message) { }
        }
    }
}
