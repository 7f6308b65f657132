using System.Drawing;

namespace DllImageLoad
{
    public class ImageUtil
    {
        /// <summary>
        /// Returns a 32-bit copy of the image in the file, so that it can be drawn on whatever the
        /// file's pixel format, and closes the file again.
        /// </summary>
        public static Bitmap FromFile(string fileName)
        {
            using (Image img = Image.FromFile(fileName))
            {
                return new Bitmap(img);
            }
        }
    }
}
