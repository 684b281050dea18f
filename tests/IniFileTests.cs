/*
 * Tests IniFile against a temporary file that is written before each test and deleted after it.
 * xUnit builds a new instance per test, so each test gets its own file. Covers string reads, typed
 * reads, reads with defaults, and the exceptions thrown for missing values.
 */
using System;
using System.Globalization;
using System.IO;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IniFileTests : IDisposable
    {
        private readonly string m_path = Path.GetTempFileName();
        private readonly IniFile m_ini;

        public IniFileTests()
        {
            // The file holds a comment line, a value with surrounding spaces, a decimal number, an
            // empty value and a key name repeated in a second section.
            File.WriteAllText(m_path, "; settings\n[Main]\nname = Alice \nratio=2.5\ncount=42\nempty=\n[Other]\nname=Bob\n");
            m_ini = new IniFile(m_path);
        }

        public void Dispose()
        {
            File.Delete(m_path);
        }

        [Fact]
        public void ReadsStringAndTypedValues()
        {
            // The spaces around "Alice" are trimmed.
            Assert.Equal("Alice", m_ini.IniReadValue("Main", "name"));
            // Section and key names match regardless of case.
            Assert.Equal("Bob", m_ini.IniReadValue("other", "NAME"));
            Assert.Equal(42, m_ini.IniReadValue<int>("Main", "count"));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as decimal separator, so passing shows "2.5" is parsed
            // independently of the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.5, m_ini.IniReadValue<double>("Main", "ratio"));
                Assert.Equal(2.5, m_ini.IniReadValueWithDefault("Main", "missing", 2.5));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DefaultsStandInForMissingKeysAndSections()
        {
            Assert.Equal("Alice", m_ini.IniReadValueWithDefault("Main", "name", "none"));
            Assert.Equal("none", m_ini.IniReadValueWithDefault("Main", "missing", "none"));
            Assert.Equal("none", m_ini.IniReadValueWithDefault("Missing", "name", "none"));
            Assert.Equal(7, m_ini.IniReadValueWithDefault("Main", "missing", 7));
            Assert.Equal(42, m_ini.IniReadValueWithDefault("Main", "count", 7));
            // A file that does not exist gives the default rather than throwing.
            Assert.Equal("none", new IniFile(m_path + ".absent").IniReadValueWithDefault("Main", "name", "none"));
        }

        [Fact]
        public void MissingOrEmptyValuesThrow()
        {
            var missing = Assert.Throws<IniFile.IniValueNotFoundException>(() => m_ini.IniReadValue("Main", "missing"));
            // The message names the value in the form [Section].key.
            Assert.Contains("[Main].missing", missing.Message);
            // A key with an empty value counts as missing.
            Assert.Throws<IniFile.IniValueNotFoundException>(() => m_ini.IniReadValue("Main", "empty"));
            // "count" exists only in Main, so the typed read in Other throws as well.
            Assert.Throws<IniFile.IniValueNotFoundException>(() => m_ini.IniReadValue<int>("Other", "count"));
        }
    }
}
