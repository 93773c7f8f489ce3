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
        internal static ImageSource ToImageSource(this Icon a)
        {
            // Wraps the icon's native handle; the icon must stay alive until the conversion
            // returns.
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(a.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        internal static string EnsureLeadingBackslash(this string a)
        {
            // Any backslash anywhere counts, so "a\\b" stays unchanged while "file.txt" becomes
            // "\\file.txt".
            if (a.Contains("\\"))
            {
                return a;
            }
            return "\\" + a;
        } 
    }
}
