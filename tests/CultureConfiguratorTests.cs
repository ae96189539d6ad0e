/*
 * Checks which UI culture CultureConfigurator sets, given the wished culture and the translation
 * folders under the configured plug-in directory. The thread's culture is restored after each
 * case.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.Context;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class CultureConfiguratorTests
    {
        /// <summary>
        /// An exact folder wins (fr-FR); otherwise the neutral parent is used (de for de-AT);
        /// otherwise English, when neither exists (ja-JP).
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "fr-FR")]
        [InlineData("de-AT", "de")]
        [InlineData("ja-JP", "en")]
        public void PicksTheCultureOfTheTranslationResources(string wished, string expected)
        {
            var directory = PluginFolder.NewDirectory();
            foreach (var culture in new[] { "de", "fr-FR" })
            {
                Directory.CreateDirectory(Path.Combine(directory, culture));
                // Only an empty file is written, so the choice depends on the file being present
                // in each culture folder.
                File.WriteAllText(Path.Combine(directory, culture, "IXVANOR.GenericCam.TranslationResources.resources.dll"), string.Empty);
            }

            Assert.Equal(expected, ConfigureCulture(directory, directory, wished));
        }

        [Fact]
        public void MissingPluginDirectoryGivesEnglish()
        {
            var directory = PluginFolder.NewDirectory();

            // A plug-in directory that does not exist yields English rather than an exception.
            Assert.Equal("en", ConfigureCulture(directory, Path.Combine(directory, "missing"), "de-DE"));
        }

        private static string ConfigureCulture(string directory, string pluginDirectory, string wished)
        {
            var assemblyPath = PluginFolder.WriteAssemblyWithConfig(directory, (StringConstants.PluginDirectory, pluginDirectory));
            var context = new GenericCamContext { PluginCultureInfo = new CultureInfo(wished) };
            var original = Thread.CurrentThread.CurrentUICulture;
            try
            {
                new CultureConfigurator(assemblyPath, context).ConfigureCulture();
                return Thread.CurrentThread.CurrentUICulture.Name;
            }
            finally
            {
                // Restores the culture so that later tests on this thread are not affected.
                Thread.CurrentThread.CurrentUICulture = original;
            }
        }
    }
}
