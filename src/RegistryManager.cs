/*
 * Persists per-plugin window geometry and parameter values in the current user's registry hive.
 * The constructor opens or creates the plugin's key under a fixed vendor path, then Initialize
 * opens five child keys that every getter and setter uses, and Dispose closes them. Each size and
 * position is stored as two integer values, and the getters return a -1 sentinel when either value
 * is absent.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    public class RegistryManager : IDisposable
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER; the plugin key name passed to the constructor is appended
        /// as a further level.
        /// </summary>
        private const string Subkey = "Software\\IXVANOR Systems\\IXVANOR CAM Plugins";

        private readonly RegistryKey _camPluginRegistryKey;
        private RegistryKey _camWindowSizeRegistryKey;
        private RegistryKey _camWindowPositionRegistryKey;
        private RegistryKey _camParameterValuesRegistryKey;
        private RegistryKey _camCuttingConditionsWindowSizeRegistryKey;
        private RegistryKey _camCuttingConditionsWindowPositionRegistryKey;

        /// <summary>
        /// Returned when nothing is stored, so callers can tell a saved geometry from none by its
        /// -1 components.
        /// </summary>
        private readonly Size _defaultSize = new Size(-1, -1);
        private readonly Point _defaultPosition = new Point(-1, -1);

        public RegistryManager(string camPluginKey)
        {
            // CreateSubKey opens the key writable if it exists and creates it otherwise, so the
            // first run needs no setup.
            _camPluginRegistryKey = Registry.CurrentUser.CreateSubKey($"{Subkey}\\{camPluginKey}");

            // Must run here, because every other member dereferences the child keys it assigns.
            Initialize();
        }

        private void Initialize()
        {
            _camWindowSizeRegistryKey = _camPluginRegistryKey.CreateSubKey("WindowSize");
            _camWindowPositionRegistryKey = _camPluginRegistryKey.CreateSubKey("WindowPosition");
            _camParameterValuesRegistryKey = _camPluginRegistryKey.CreateSubKey("ParameterValues");
            _camCuttingConditionsWindowSizeRegistryKey = _camPluginRegistryKey.CreateSubKey("CuttingConditionsWindowSize");
            _camCuttingConditionsWindowPositionRegistryKey = _camPluginRegistryKey.CreateSubKey("CuttingConditionsWindowPosition");
        }

        public void SetCamWindowSize(Size size)
        {
            // Int values are written as DWORD entries, which the getters read back with an (int)
            // cast.
            _camWindowSizeRegistryKey.SetValue("Height", size.Height);
            _camWindowSizeRegistryKey.SetValue("Width", size.Width);
        }

        public Size GetCamWindowSize()
        {
            // Both entries must be present; if only one was written, the stored value is ignored
            // and the default is returned. Size takes width first, so Width is read before Height.
            if (!(_camWindowSizeRegistryKey.GetValue("Height") is null) && !(_camWindowSizeRegistryKey.GetValue("Width") is null))
            {
                return new Size((int)_camWindowSizeRegistryKey.GetValue("Width"),
                    (int)_camWindowSizeRegistryKey.GetValue("Height"));
            }

            return _defaultSize;
        }

        public void SetCamWindowPosition(Point point)
        {
            _camWindowPositionRegistryKey.SetValue("X", point.X);
            _camWindowPositionRegistryKey.SetValue("Y", point.Y);
        }

        public Point GetCamWindowPosition()
        {
            if (!(_camWindowPositionRegistryKey.GetValue("X") is null) && !(_camWindowPositionRegistryKey.GetValue("Y") is null))
            {
                return new Point((int)_camWindowPositionRegistryKey.GetValue("X"),
                    (int)_camWindowPositionRegistryKey.GetValue("Y"));
            }

            return _defaultPosition;
        }

        public void SetParameterValue(string parameterKey, object value)
        {
            // The registry value kind follows the runtime type of value, so GetParameterValue
            // returns the same kind, such as a string or int, boxed as object.
            _camParameterValuesRegistryKey.SetValue(parameterKey, value);
        }

        public object GetParameterValue(string parameterKey)
        {
            // Returns null when the parameter has never been saved or has been removed.
            return _camParameterValuesRegistryKey.GetValue(parameterKey);
        }

        public void RemoveParameterValue(string parameterKey)
        {
            // Passing false makes removing an absent parameter a no-op instead of an error.
            _camParameterValuesRegistryKey.DeleteValue(parameterKey, false);
        }

        public void SetCamCuttingConditionsWindowSize(Size size)
        {
            _camCuttingConditionsWindowSizeRegistryKey.SetValue("Height", size.Height);
            _camCuttingConditionsWindowSizeRegistryKey.SetValue("Width", size.Width);
        }

        public Size GetCamCuttingConditionsWindowSize()
        {
            if (!(_camCuttingConditionsWindowSizeRegistryKey.GetValue("Height") is null) && !(_camCuttingConditionsWindowSizeRegistryKey.GetValue("Width") is null))
            {
                return new Size((int)_camCuttingConditionsWindowSizeRegistryKey.GetValue("Width"),
                    (int)_camCuttingConditionsWindowSizeRegistryKey.GetValue("Height"));
            }

            return _defaultSize;
        }

        public void SetCamCuttingConditionsWindowPosition(Point point)
        {
            _camCuttingConditionsWindowPositionRegistryKey.SetValue("X", point.X);
            _camCuttingConditionsWindowPositionRegistryKey.SetValue("Y", point.Y);
        }

        public Point GetCamCuttingConditionsWindowPosition()
        {
            if (!(_camCuttingConditionsWindowPositionRegistryKey.GetValue("X") is null) && !(_camCuttingConditionsWindowPositionRegistryKey.GetValue("Y") is null))
            {
                return new Point((int)_camCuttingConditionsWindowPositionRegistryKey.GetValue("X"),
                    (int)_camCuttingConditionsWindowPositionRegistryKey.GetValue("Y"));
            }

            return _defaultPosition;
        }

        /// <summary>
        ///     Closes the registry keys that this manager holds open.
        /// </summary>
        public void Dispose()
        {
            // Child keys are closed before the plugin key they were opened from; after Dispose,
            // every other member would use closed keys.
            _camWindowSizeRegistryKey.Dispose();
            _camWindowPositionRegistryKey.Dispose();
            _camParameterValuesRegistryKey.Dispose();
            _camCuttingConditionsWindowSizeRegistryKey.Dispose();
            _camCuttingConditionsWindowPositionRegistryKey.Dispose();
            _camPluginRegistryKey.Dispose();
        }
    }
}
