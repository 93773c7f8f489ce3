/*
 * Native imports: one entry in IE10Decoder.dll, plus the kernel32 LoadLibrary and GetProcAddress
 * calls used to load a library and look up a function at run time.
 */
using System;
using System.Runtime.InteropServices;

namespace PhotoRecoveryWPF.DataClasses
{
    public static class undeletehelper
    {

        /// <summary>
        /// EntryPoint "#1" binds to export ordinal 1 rather than to a name.
        /// </summary>
        [DllImport("IE10Decoder.dll", EntryPoint = "#1", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool DecoderEntry();

        [DllImport("kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern System.IntPtr LoadLibrary(string fileName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        internal static extern System.IntPtr GetProcAddress(
           System.IntPtr module,
           string procName);
    }
}
