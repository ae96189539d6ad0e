namespace IXVANOR.Cam.GenericCamUI.Constants
{
    public static class StringConstants
    {
        /// <summary>
        ///     appSettings key that names the plug-in's directory.
        /// </summary>
        public const string PluginDirectory = "PluginDirectory";
    }
}
