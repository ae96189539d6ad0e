using System.Globalization;

namespace IXVANOR.Cam.GenericCamUI.Context
{
    public class GenericCamContext
    {
        /// <summary>
        ///     Culture the plug-in's UI is asked to show.
        /// </summary>
        public CultureInfo PluginCultureInfo { get; set; }
    }
}
