/*
 * Provides two extension helpers. One converts a GDI icon into a WPF image source. The other
 * ensures a path string starts with a backslash.
 */
using PhotoRecoveryWPF.DataClasses.Helper;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace PhotoRecoveryWPF.CustomizedClass
{
    internal static class ExtensionList
    {
        /// <summary>
        /// Builds a bitmap from the icon's native handle. An empty rectangle takes the whole icon,
        /// and empty size options keep its native size.
        /// </summary>
        internal static ImageSource ToImageSource(this Icon a)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(a.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        internal static string EnsureLeadingBackslash(this string a)
        {
            // Only a leading backslash counts, so "\\a" stays unchanged while "a\\b" becomes
            // "\\a\\b".
            if (a.StartsWith("\\"))
            {
                return a;
            }
            return "\\" + a;
        } 
    }
}
