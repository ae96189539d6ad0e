/*
 * Round-trips a short password and a 300-character one through the image store. A fresh random
 * username in the config keeps each run's stored data separate.
 */
using System;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class PasswordEncryptionHelperTests
    {
        [Theory]
        [InlineData(8)]
        [InlineData(300)]
        public void PasswordReadsBackFromTheImage(int length)
        {
            // Ends in a capital, a digit and a symbol; length 8 gives "xxxxxA1!".
            var password = new string('x', length - 3) + "A1!";
            var assemblyPath = PluginFolder.WriteAssemblyWithConfig(PluginFolder.NewDirectory(),
                ("Username", "user-" + Guid.NewGuid().ToString("N")));
            var helper = new PasswordEncryptionHelper(new AppSettingsHelper(assemblyPath));

            Assert.True(helper.SaveGlobalLineUserPasswordToImage(password));
            Assert.Equal(password, helper.ReadGlobalLineUserPasswordFromImage());
        }
    }
}
