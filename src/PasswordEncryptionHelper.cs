using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using IXVANOR.External.Logger;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    public class PasswordEncryptionHelper
    {
        private readonly string _imagePath;

        public PasswordEncryptionHelper(AppSettingsHelper appSettingsHelper)
        {
            var account = appSettingsHelper.GetValue("Username");
            // The image is written to a file named "userContext", which has no extension, inside a
            // folder per configured Username.
            _imagePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "IXVANOR", "CamPlugins", account, "userContext");
        }

        /// <summary>
        ///     Writes the passed value within an image to the disk.
        /// </summary>
        /// <param name="password">is serialized to <see cref="byte" />[] and written to the disk.</param>
        /// <returns>true if the value was written successfully, otherwise false</returns>
        public bool SaveGlobalLineUserPasswordToImage(string password)
        {
            try
            {
                using (var bitmap = SavePasswordWithinImage(password))
                {
                    var directoryPath = Path.GetDirectoryName(_imagePath);
                    Directory.CreateDirectory(directoryPath);

                    if (File.Exists(_imagePath))
                    {
                        File.Delete(_imagePath);
                    }

                    // PNG is lossless, so the red values are read back exactly as written.
                    bitmap.Save(_imagePath, ImageFormat.Png);

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        ///     Reads a the encrypted valued from the preferences folder. The file is used as a image and the pixel are colored in
        ///     a different way.
        ///     <c>SavePasswordWithinImage</c> must be used for writing and this function for reading the value.
        /// </summary>
        /// <returns>password value as string</returns>
        public string ReadGlobalLineUserPasswordFromImage()
        {
            // Throws if the file is missing or is not an image; nothing is caught here, unlike
            // when saving.
            using (var bitmap = new Bitmap(_imagePath))
            {
                return ReadPasswordFromImage(bitmap);
            }
        }

        /// <summary>
        ///     <c>Marks the passed text within an image, using the red value of pixels to store the bytes of the text.
        ///     The first pixel holds a random step factor of 25-50 in its red value.
        ///     Every pixel at a multiple of that step holds one byte of the text. The other pixels up to the last
        ///         data pixel are filled with random colors.
        ///     </c>
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private Bitmap SavePasswordWithinImage(string password)
        {
            var bitmapHeight = 100;
            var bitmapWidth = 100;

            //password too long for a 100x100 image: use 1000x1000
            if (password.Length > 195)
            {
                // Capacity: with the largest step, 49, the 9,999 pixels after the first hold
                // floor(9999 / 49) = 204 data pixels. So more than 195 characters switch to
                // 1000x1000.
                bitmapHeight = 1000;
                bitmapWidth = 1000;
            }

            // Non-ASCII characters become '?', so they do not survive a round trip.
            var bytes = Encoding.ASCII.GetBytes(password);
            var bitmap = new Bitmap(bitmapWidth, bitmapHeight);
            var rand = new Random();

            //random step factor
            var step = rand.Next(25, 50);

            // Next(25, 50) excludes 50, so the step is 25 to 49 and fits in the first pixel's red
            // byte.
            var bytesCounter = 0;
            var pixelCounter = 0;

            // color image
            for (var x = 0; x < bitmap.Width; x++)
            {
                // Pixels are visited column by column (x outer, y inner), and the reader must use
                // the same order. With step 30, pixel 0 holds 30 and pixels 30, 60, 90 and so on
                // hold the bytes.
                for (var y = 0; y < bitmap.Height; y++)
                {
                    if (pixelCounter == 0)
                    {
                        //First pixel is marked
                        bitmap.SetPixel(x, y, Color.FromArgb(step, 0, 0));
                    }
                    else if (bytesCounter < bytes.Length && pixelCounter % step == 0)
                    {
                        //data pixel
                        bitmap.SetPixel(x, y, Color.FromArgb(bytes[bytesCounter], 0, 0));
                        bytesCounter++;
                    }
                    else if (bytesCounter < bytes.Length)
                    {
                        // Filling stops after the last byte. Later pixels stay unset and read back
                        // with red 0.
                        bitmap.SetPixel(x, y, Color.FromArgb(rand.Next(1, 255), rand.Next(1, 255), rand.Next(1, 255)));
                    }

                    pixelCounter++;
                }
            }
            return bitmap;
        }

        /// <summary>
        ///     <c>
        ///         Reverses the process of SavePasswordWithinImage. All pixel colors are kept in a list. The first pixel
        ///         contains the step. Every following pixel at a multiple of the step with a nonzero red value holds one
        ///         byte of the text.
        ///     </c>
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns>the passed password</returns>
        private string ReadPasswordFromImage(Bitmap bitmap)
        {
            var colorList = new List<Color>();
            for (var x = 0; x < bitmap.Width; x++)
            {
                for (var y = 0; y < bitmap.Height; y++)
                {
                    var color = bitmap.GetPixel(x, y);
                    colorList.Add(color);
                }
            }

            //iterate through found colors
            var bytes = new List<byte>();
            var counter = 0;
            var step = 0;
            foreach (var color in colorList)
            {
                // Pixel 0 carries the step, matching the writer.
                if (counter == 0)
                {
                    //first pixel = step size
                    step = color.R;
                }
                else if (color.R != 0 && counter % step == 0)
                {
                    // Step multiples past the text keep red 0 and are skipped.
                    bytes.Add(color.R);
                }
                counter++;
            }

            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }
}
