using System;
using System.Runtime.InteropServices;

namespace PhotoRecovery.DataClasses.Helper.Utility
{
    public static class ImagingConversion
    {
        #region EXTERN METHODS

        /// <summary>
        /// Frees a GDI handle such as a bitmap's; call it once per handle, or each handle leaks.
        /// </summary>
        [DllImport("gdi32")]
        public static extern int DeleteObject(IntPtr o);

        #endregion
    }
}
