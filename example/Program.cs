/*
 * Runs each UI helper once against the running executable. It reads the unit and plug-in directory
 * from appSettings, applies the requested UI culture, and round-trips a password through the image
 * store. It then stores a window size in the registry and checks that a callback posted from
 * another thread runs on the message loop. All four arguments are required, and missing ones throw
 * IndexOutOfRangeException.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.Context;
using IXVANOR.Cam.GenericCamUI.Helpers;

namespace Example
{
    /// <summary>
    ///     Uses each helper as the CAM plug-in's UI does. Arguments: culture password width height.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var assemblyPath = Assembly.GetExecutingAssembly().Location;
            var settings = new AppSettingsHelper(assemblyPath);
            // GetValue throws ConfigurationErrorsException for an absent key, so the config must
            // define UnitSystem; "Inch" maps to Imperial and any other text to Metric.
            var unit = Converter.StringToUnitOfMeasure(settings.GetValue("UnitSystem"));
            Console.WriteLine($"1. config: {settings.GetFilePath()}, plug-in directory: {settings.GetValue(StringConstants.PluginDirectory)}, unit: {unit}");

            var context = new GenericCamContext { PluginCultureInfo = new CultureInfo(args[0]) };
            // Sets the current thread's UI culture, falling back to a parent culture or English
            // when no matching translation folder exists.
            new CultureConfigurator(assemblyPath, context).ConfigureCulture();
            Console.WriteLine($"2. UI culture: {Thread.CurrentThread.CurrentUICulture.Name}");

            var passwordHelper = new PasswordEncryptionHelper(settings);
            passwordHelper.SaveGlobalLineUserPasswordToImage(args[1]);
            Console.WriteLine($"3. password read back: {passwordHelper.ReadGlobalLineUserPasswordFromImage()}");

            var registryManager = new RegistryManager("Example");
            var before = registryManager.GetCamWindowSize();
            // Reads -1 by -1 when nothing is stored yet; int.Parse throws FormatException for a
            // non-numeric width or height.
            registryManager.SetCamWindowSize(new Size(int.Parse(args[2]), int.Parse(args[3])));
            Console.WriteLine($"4. window size before: {before}, after: {registryManager.GetCamWindowSize()}");
            registryManager.Dispose();

            var synchronizationContext = new MySynchronizationContext();
            var loopThreadId = Thread.CurrentThread.ManagedThreadId;
            var ranOnLoopThread = false;
            // The callback calls ExitThread, which is the only thing that ends Application.Run
            // below.
            new Thread(() => synchronizationContext.Post(_ =>
            {
                ranOnLoopThread = Thread.CurrentThread.ManagedThreadId == loopThreadId;
                Application.ExitThread();
            }, null)).Start();
            Application.Run();
            Console.WriteLine($"5. posted callback ran on the message loop's thread: {ranOnLoopThread}");
        }
    }
}
