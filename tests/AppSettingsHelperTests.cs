/*
 * Checks that AppSettingsHelper reads the appSettings of the .config written beside a fake plug-in
 * assembly. It covers plain values, the file path, directory values, defaults and enums, plus the
 * messages of the exceptions for a missing key or an unparsable enum.
 */
using System;
using System.Configuration;
using System.IO;
using IXVANOR.Cam.GenericCamUI.Constants;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class AppSettingsHelperTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own temporary folder.
        /// </summary>
        private readonly string _directory = PluginFolder.NewDirectory();

        private AppSettingsHelper NewHelper()
        {
            var assemblyPath = PluginFolder.WriteAssemblyWithConfig(_directory,
                (StringConstants.PluginDirectory, _directory),
                ("Resources", "resources"),
                ("Rooted", "/opt/rooted"),
                ("Day", "Friday"),
                ("NotADay", "Someday"));
            return new AppSettingsHelper(assemblyPath);
        }

        [Fact]
        public void ReadsTheAppSettingsOfThePluginConfig()
        {
            var helper = NewHelper();

            Assert.Equal(_directory, helper.GetValue(StringConstants.PluginDirectory));
            // GetFilePath is expected in lower case, although the file was written as Plugin.dll.
            Assert.Equal(Path.Combine(_directory, "plugin.dll").ToLowerInvariant(), helper.GetFilePath());
            // A relative value is combined with the plug-in directory, while a rooted one comes
            // back unchanged.
            Assert.Equal(Path.Combine(_directory, "resources"), helper.GetDirectoryPathValue("Resources"));
            Assert.Equal("/opt/rooted", helper.GetDirectoryPathValue("Rooted"));
            Assert.Equal(string.Empty, helper.GetValueOrDefault("Missing"));
            Assert.Equal(DayOfWeek.Friday, helper.GetEnumValue<DayOfWeek>("Day"));
        }

        [Fact]
        public void MissingKeyAndInvalidEnumThrowWithResourceMessages()
        {
            var helper = NewHelper();

            var missing = Assert.Throws<ConfigurationErrorsException>(() => helper.GetValue("Missing"));
            Assert.Equal("There is no value in appSettings for 'Missing'.", missing.BareMessage);
            var invalid = Assert.Throws<ConfigurationErrorsException>(() => helper.GetEnumValue<DayOfWeek>("NotADay"));
            Assert.Equal("Cannot parse 'NotADay' to Enum.", invalid.BareMessage);
        }
    }
}
