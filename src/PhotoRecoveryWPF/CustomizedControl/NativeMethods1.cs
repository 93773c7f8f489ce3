using System;
using System.Runtime.InteropServices;
using System.Security;

namespace PhotoRecoveryWPF.CustomizedControl
{
    /// <summary>
    /// SuppressUnmanagedCodeSecurityAttribute is applied so that the runtime does not perform a security 
    /// check when a call is made to these methods. It means that the caller must be fully trusted 
    /// because no stack walk is done from managed code to the unmanaged code.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class NativeMethods1
    {
        /// <summary>
        /// With PreserveSig off, a failing HRESULT is thrown as an exception rather than returned.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// Flags mark which DWM_BLURBEHIND fields are read, so set a bit for each field given.
        /// </summary>
        [Flags]
        public enum DWM_BB
        {
            DWM_BB_ENABLE = 0x00000001,
            DWM_BB_BLURREGION = 0x00000002,
            DWM_BB_TRANSITIONONMAXIMIZED = 0x00000004
        }

        /// <summary>
        /// Field order and types must follow the native blur behind structure.
        /// </summary>
        public struct DWM_BLURBEHIND
        {
            public DWM_BB dwFlags;
            public bool fEnable;
            /// <summary>
            /// A null region blurs the whole window.
            /// </summary>
            public IntPtr hRgnBlur;
            public bool fTransitionOnMaximized;
        }

        /// <summary>
        /// An easier to use and more type safe method for enabling the blur effect that
        /// the one provided by Microsoft in Windows SDK.
        /// </summary>
        /// <param name="hwnd">window handle</param>
        /// <param name="blurBehind">dwm blur behind parameters</param>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern void DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND blurBehind);
    }
}
