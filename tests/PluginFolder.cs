using System;
using System.IO;
using System.Linq;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    /// <summary>
    ///     A new folder holding a plug-in assembly file and its .config with the given appSettings.
    /// </summary>
    internal static class PluginFolder
    {
        public static string NewDirectory()
        {
            var directory = Path.Combine(Path.GetTempPath(), "helpers-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <returns>path of the plug-in assembly</returns>
        public static string WriteAssemblyWithConfig(string directory, params (string Key, string Value)[] appSettings)
        {
            var assemblyPath = Path.Combine(directory, "Plugin.dll");
            File.WriteAllText(assemblyPath, string.Empty);
            var settings = string.Concat(appSettings.Select(s => $"<add key=\"{s.Key}\" value=\"{s.Value}\" />"));
            File.WriteAllText(assemblyPath + ".config",
                $"<?xml version=\"1.0\"?><configuration><appSettings>{settings}</appSettings></configuration>");
            return assemblyPath;
        }
    }
}
