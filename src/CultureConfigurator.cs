/*
 * Sets the current thread's UI culture to the closest culture that has a translation resource
 * assembly under the plugin directory. The requested culture, taken from the shared
 * GenericCamContext or passed in, is matched exactly first and then through its neutral parent. If
 * neither matches, or if anything fails, "en" is used. Only the calling thread's UI culture
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.Context;
using IXVANOR.External.Logger;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    public class CultureConfigurator
    {
        private readonly GenericCamContext _genericCamContext;
        private readonly Configuration _configuration;

        /// <summary>
        /// Leaves the context null, so an object built this way must use
        /// ConfigureCulture(CultureInfo), because the parameterless overload reads the context.
        /// </summary>
        public CultureConfigurator(string genericCamUiAssemblyPath)
        {
            _configuration = ConfigurationManager.OpenExeConfiguration(genericCamUiAssemblyPath);
        }

        public CultureConfigurator(string genericCamUiAssemblyPath, GenericCamContext genericCamContext)
        {
            _genericCamContext = genericCamContext;
            _configuration = ConfigurationManager.OpenExeConfiguration(genericCamUiAssemblyPath);
        }

        public void ConfigureCulture()
        {
            // If the context has no culture, nothing changes and the thread keeps its current UI
            // culture.
            if (_genericCamContext.PluginCultureInfo != null)
            {
                Configure(_genericCamContext.PluginCultureInfo);
            }
        }

        public void ConfigureCulture(CultureInfo cultureInfo)
        {
            Configure(cultureInfo);
        }

        /// <summary>
        ///     Configure language culture info from context info.
        ///     This functions looks for files located in resources-folder of generic cam plugins and
        ///     figures out which are the available culture infos.
        /// </summary>
        /// <param name="cultureInfo"></param>
        private void Configure(CultureInfo cultureInfo)
        {
            try
            {
                Logger.Info("Starting UI Culture configuration with culture: " + cultureInfo.Name);
                // The PluginDirectory appSetting is read directly, so a missing key or directory
                // throws, and the catch below turns that into "en".
                var directory = new DirectoryInfo(_configuration.AppSettings.Settings[StringConstants.PluginDirectory].Value);
                var resourceFiles =
                    directory.GetFiles("*IXVANOR.GenericCam.TranslationResources.resources.dll", SearchOption.AllDirectories);

                var cultureInfos = new List<CultureInfo>();

                foreach (var resourceFile in resourceFiles)
                {
                    //cultureinfo directory
                    if (resourceFile.Directory != null)
                    {
                        // Satellite assemblies sit in folders named after cultures, so
                        // plugin\de\...resources.dll yields "de"; a folder name that is not a
                        // culture throws and falls back to "en".
                        cultureInfos.Add(new CultureInfo(resourceFile.Directory.Name));
                    }
                }

                // For example, requesting "de-AT" with folders "de" and "en" finds no exact match,
                // so "de" is chosen: it is de-AT's parent, it is in the list, and it is neutral
                // because its own parent is invariant.
                if (cultureInfos.Any(c => c.Name.Equals(cultureInfo.Name)))
                {
                    //cultureInfo exists within resources
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                }
                else if (cultureInfo.Parent.Name != string.Empty &&
                         cultureInfos.Where(c => c.Parent.Name == string.Empty)
                             .Any(c => c.Name.Equals(cultureInfo.Parent.Name)))
                {
                    //cultureInfo does not exist within resources. Then is parent /more general culture) from what we've got is figured out
                    Thread.CurrentThread.CurrentUICulture =
                        cultureInfos.First(c => c.Name.Equals(cultureInfo.Parent.Name));
                }
                else
                {
                    //Wished culture is not found. Use default en
                    Logger.Info("UI Culture was not found within resources. Default UI Culture 'en' will be set");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                }
            }
            catch (Exception e)
            {
                // Every failure ends here, so the method never throws.
                Logger.Error("Configuring UI Culture failed. Default UI Culture 'en' will be set");
                Logger.Error(e);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
        }
    }
}
