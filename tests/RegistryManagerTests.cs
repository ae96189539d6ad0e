/*
 * Checks that RegistryManager returns -1 for every window size and position before anything is
 * stored. It then reads back stored windows and a named parameter, and returns null once that
 * parameter is removed.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class RegistryManagerTests
    {
        [Fact]
        public void WindowsAndParametersReadBackAsStored()
        {
            // A fresh GUID key keeps this run apart from values left by earlier runs or by real
            // use.
            var key = "tests-" + Guid.NewGuid().ToString("N");
            var manager = new RegistryManager(key);
            Assert.Equal(new Size(-1, -1), manager.GetCamWindowSize());
            Assert.Equal(new Point(-1, -1), manager.GetCamWindowPosition());
            Assert.Equal(new Size(-1, -1), manager.GetCamCuttingConditionsWindowSize());
            Assert.Equal(new Point(-1, -1), manager.GetCamCuttingConditionsWindowPosition());

            manager.SetCamWindowSize(new Size(800, 600));
            manager.SetCamWindowPosition(new Point(10, 20));
            manager.SetCamCuttingConditionsWindowSize(new Size(300, 200));
            manager.SetCamCuttingConditionsWindowPosition(new Point(30, 40));
            manager.SetParameterValue("Depth", "2.5");

            Assert.Equal(new Size(800, 600), manager.GetCamWindowSize());
            Assert.Equal(new Point(10, 20), manager.GetCamWindowPosition());
            Assert.Equal(new Size(300, 200), manager.GetCamCuttingConditionsWindowSize());
            Assert.Equal(new Point(30, 40), manager.GetCamCuttingConditionsWindowPosition());
            Assert.Equal("2.5", manager.GetParameterValue("Depth"));

            manager.RemoveParameterValue("Depth");
            Assert.Null(manager.GetParameterValue("Depth"));
            // Removes the test's subtree from HKEY_CURRENT_USER so that test keys do not
            // accumulate.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\IXVANOR Systems\\IXVANOR CAM Plugins\\" + key);
        }
    }
}
