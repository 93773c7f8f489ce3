/*
 * Splits a Windows command-line string into its separate arguments through the shell's own parser,
 * so quoting and escaping follow the operating system's rules. Native memory that the parser
 * allocates is released once the strings are copied. It also declares a delegate type for
 * window-procedure hooks.
 */
namespace PhotoRecoveryWPF.ChoicManufacturer
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security;

    [SuppressUnmanagedCodeSecurity]
    internal static class CommandLineHelper
    {
        /// <summary>
        /// Returns one native block that holds an array of pointers to the argument strings, and
        /// puts the argument count in numArgs. That block must be released with LocalFree.
        /// </summary>
        [DllImport("shell32.dll", CharSet=CharSet.Unicode)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, out int numArgs);
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern IntPtr LocalFree(IntPtr hMem);
        /// <summary>
        /// For example, the input a "b c" yields two elements: "a" and "b c".
        /// </summary>
        public static string[] SplitCommandLine(string commandLine)
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                int num = 0;
                ptr = CommandLineToArgvW(commandLine, out num);
                // A zero pointer means the parser failed, so the error is raised before any memory
                // is read.
                if (ptr == IntPtr.Zero)
                {
                    throw new Win32Exception();
                }
                var sArray = new string[num];

                for (int i = 0; i < num; i++)
                {
                    // Element i sits at byte offset i times the pointer size, which is 4 or 8
                    // depending on the process.
                    IntPtr ptr2 = Marshal.ReadIntPtr(ptr, i * Marshal.SizeOf(typeof(IntPtr)));
                    sArray[i] = Marshal.PtrToStringUni(ptr2);
                }
                return sArray;
            }
            finally
            {
                // This runs on success and on failure, so the block is released once the managed
                // copies exist.
                LocalFree(ptr);
            }
        }

        /// <summary>
        /// The hook receives the message, its two parameters, and an out flag that tells the caller
        /// whether the message was handled.
        /// </summary>
        public delegate IntPtr WndProcHook(WindowMessages.WindowMessage uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
    }   
}
