using System;
using System.Configuration;
using System.IO;
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.Helpers.Properties;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    /// <summary>
    /// Reads appSettings from the configuration file belonging to a given assembly, not from the
    /// host process's own configuration.
    /// </summary>
    public class AppSettingsHelper
    {
        private readonly Configuration _configuration;

        public AppSettingsHelper(string genericCamUiAssemblyPath)
        {
            // OpenExeConfiguration opens the file at this path with ".config" appended.
            _configuration = ConfigurationManager.OpenExeConfiguration(genericCamUiAssemblyPath);
        }

        public string GetFilePath()
        {
            // Example: "C:\Plugins\Cam.vshost.exe.config" becomes "c:\plugins\cam.exe". The whole
            // path is lowercased, not just the extension.
            var result = _configuration.FilePath.ToLowerInvariant().Replace(".vshost", "");
            result = result.Replace(".config", "");
            return result;
        }

        /// <summary>
        ///     Gets value of <see cref="appSettingsKey" />.
        /// </summary>
        /// <param name="appSettingsKey">key in appSettingsSection</param>
        /// <returns>value of key</returns>
        public string GetValue(string appSettingsKey)
        {
            var value = _configuration.AppSettings.Settings[appSettingsKey];

            // A missing key throws. Use GetValueOrDefault where the key may be absent.
            if (value == null)
            {
                throw new ConfigurationErrorsException(
                    string.Format(Resources.MissingAppSettingsKey, appSettingsKey));
            }
            return value.Value;
        }

        /// <summary>
        ///     Gets value of <see cref="appSettingsKey" />.
        /// </summary>
        /// <param name="appSettingsKey">key in appSettingsSection</param>
        /// <returns>value of key</returns>
        public string GetDirectoryPathValue(string appSettingsKey)
        {
            var stringValue = GetValue(appSettingsKey);
            var pathRoot = Path.GetPathRoot(stringValue);

            // Rooted values such as "D:\Data" or "\Data" are returned unchanged.
            if (!string.IsNullOrEmpty(pathRoot))
            {
                return stringValue;
            }

            // Relative values are placed under the plugin directory, e.g. "Templates" becomes
            // "<PluginDirectory>\Templates". A missing PluginDirectory key throws.
            return Path.Combine(GetValue(StringConstants.PluginDirectory), stringValue);
        }

        /// <summary>
        ///     Gets value of <see cref="appSettingsKey" /> or emptystring if key is not in appSettingsSection.
        /// </summary>
        /// <param name="appSettingsKey">key in appSettingsSection</param>
        /// <returns>value of key or emptystring</returns>
        public string GetValueOrDefault(string appSettingsKey)
        {
            var value = _configuration.AppSettings.Settings[appSettingsKey];

            if (value != null)
            {
                return value.Value;
            }

            // A key that is present with an empty value also returns empty, so callers cannot tell
            // the two cases apart.
            return string.Empty;
        }

        /// <summary>
        ///     Gets value of <see cref="appSettingsKey" /> as <see cref="TEnum" />.
        /// </summary>
        /// <typeparam name="TEnum">enum value</typeparam>
        /// <param name="appSettingsKey">key in appSettingsSection</param>
        /// <returns>value of key as typeOf TEnum</returns>
        public TEnum GetEnumValue<TEnum>(string appSettingsKey) where TEnum : struct
        {
            TEnum result;
            // TryParse is case-sensitive here. It also accepts numeric strings, even ones that
            // match no defined member.
            if (!Enum.TryParse(GetValue(appSettingsKey), out result))
            {
                throw new ConfigurationErrorsException(
                    string.Format(Resources.InvalidAppSettingsValue, appSettingsKey));
            }

            return result;
        }
    }
}
