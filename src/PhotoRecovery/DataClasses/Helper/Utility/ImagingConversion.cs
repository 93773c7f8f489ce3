/*
 * Converts a System.Drawing image into a frozen WPF BitmapSource. The image is copied into a
 * Bitmap, a GDI bitmap handle is taken from that copy, WPF builds its bitmap from the handle, and
 * the gdi32 DeleteObject import frees the handle afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace PhotoRecovery.DataClasses.Helper.Utility
{
    public static class ImagingConversion
    {
        #region EXTERN METHODS

        [DllImport("gdi32")]
        public static extern int DeleteObject(IntPtr o);

        #endregion

        /// <summary>
        /// The image as a frozen BitmapSource, through a GDI bitmap handle that is freed again.
        /// </summary>
        public static BitmapSource Convert(System.Drawing.Image image)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image))
            {
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    source.Freeze();
                    return source;
                }
                finally
                {
                    // GetHbitmap creates a new GDI object owned by the caller, so skipping this
                    // delete would leak one handle per conversion.
                    DeleteObject(hBitmap);
                }
            }
        }
    }
}
