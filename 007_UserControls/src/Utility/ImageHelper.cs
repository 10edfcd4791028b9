/*
 * Makes every pixel matching the top-left pixel's colour transparent, returning the same bitmap.
 */
using System.Drawing;

namespace UserControls.Utility
{
    class ImageHelper
    {
        //convert to transparent picture
        public static Image MakeTransparent(Bitmap bitmap)
        {
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            return bitmap;
        }
    }
}
