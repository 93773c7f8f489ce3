using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    ///     Monitors a window and clicks specified buttons.
    /// </summary>
    public partial class AutoResponse
    {
        /// <summary>
        /// Handle used by the parameterless operations; it is zero until UseWindow or Window sets
        /// it.
        /// </summary>
        nint m_hWnd;

        const           uint WM_CLICK            = 0x00F5;
        const           uint WM_CLOSE            = 0x0010;
        const           uint WM_MOUSEMOVE        = 0x200;
        public enum DeviceCap { VERTRES = 10, DESKTOPVERTRES = 117 }


        [DllImport("User32.dll")]
        static extern nint FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        static extern nint FindWindowEx(nint hwndParent, nint hwndChildAfter,
            string lpszClass, string? lpszWindow);

        [DllImport("User32.dll")]
        static extern bool SetWindowText(nint hwnd, string lpString);

        [DllImport("User32.dll", EntryPoint = "IsWindow")]
        static extern bool IsWindowValid(nint hWnd);

        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowText(nint hwnd, StringBuilder lpString,
            int cch);

        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowTextLength(nint hwnd);

        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetClientRect(nint hWnd,
            ref Rectangle lpRect);

        [DllImport("User32.dll")]
        static extern IntPtr SetFocus(nint hwnd);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern nint SendMessage(nint hWnd, uint Msg,
            int wParam, string? lParam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern nint SendMessage(nint hWnd, uint Msg,
            int wParam, long lParam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern nint SendMessage(nint hWnd, uint Msg,
            int wParam, int lParam);

        [DllImport("User32.dll")]
        public static extern bool GetClientRect(nint hWnd, out RECT lpRect);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        // Win32 shellscalingapi.h.
        enum PROCESS_DPI_AWARENESS
        {
            PROCESS_DPI_UNAWARE = 0,
            PROCESS_SYSTEM_DPI_AWARE = 1,
            PROCESS_PER_MONITOR_DPI_AWARE = 2
        }

        [DllImport("shcore.dll")]
        static extern int SetProcessDpiAwareness(PROCESS_DPI_AWARENESS value);

        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(nint hdc, int nIndex);


        /// <summary>
        ///     Default constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutoResponse()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint Find(string className, string windowText)
        {
            return FindWindow(className, windowText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint Find(nint parent, nint after, string className, string windowText)
        {
            return FindWindowEx(parent, after, className, windowText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint Find(nint parent, string className, string windowText)
        {
            nint nul = 0;

            return FindWindowEx(parent, nul, className, windowText);
        }



        /// <summary>
        ///     Attach to a window with a window handle.
        /// </summary>
        /// <param name="handle">The handle of the window to attach to.</param>
        /// <exception cref="ArgumentException">Window handle is no longer valid.</exception>
        /// <example>
        ///     AutoResponse mb = new AutoResponse();
        ///     mb.UseWindow( Process.GetCurrentProcess().MainWindowHandle );
        /// </example>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UseWindow(nint handle)
        {
            // UseWindow refuses a handle that fails IsWindowValid, while the Window setter stores
            // any value unchecked.
            if (!IsWindowValid(handle))
                throw new ArgumentException("Window handle is no longer valid.", "handle");

            m_hWnd = handle;
        }

        /// <summary>
        ///     The window we're monitoring.
        /// </summary>
        public nint Window
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_hWnd;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_hWnd = value;
            }
        }

        /// <summary>
        ///     Set the text in the current window.
        /// </summary>
        /// <param name="text">The text to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetText(string text)
        {
            SetText(Window, text);
        }

        /// <summary>
        ///     Set the text of the window of the specified handle.
        /// </summary>
        /// <param name="handle">The window to set the text of.</param>
        /// <param name="text">The text to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetText(nint handle, string text)
        {
            SetWindowText(handle, text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEditText(string text)
        {
        }

        /// <summary>
        ///     Retrieves the text of the current window.
        /// </summary>
        /// <returns>The text of the current window.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetText()
        {
            return GetText(Window);
        }

        /// <summary>
        ///     Retrieves the text of the specified window handle.
        /// </summary>
        /// <param name="handle">The window handle.</param>
        /// <returns>The text of the window.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetText(nint handle)
        {
            // One extra character is reserved for the terminating null that GetWindowText writes.
            var sb = new StringBuilder( GetWindowTextLength( handle ) + 1 );
            GetWindowText( handle, sb, sb.Capacity );
            return sb.ToString();
        }

        /// <summary>
        ///     Set the focus to the current window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFocus()
        {
            SetFocus(Window);
        }

        /// <summary>
        ///     Clicks the current window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClickButton()
        {
            // The message is sent synchronously, so this returns only after the target window has
            // handled the click.
            SendMessage( Window, WM_CLICK, 0, 0 );
        }

        /// <summary>
        ///     Close the current window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseWindow()
        {
            SendMessage(Window, WM_CLOSE, 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshTaskbar()
        {
        }


        /// <summary>
        /// Refresh the taskbar notification area by moving the mouse across its toolbars.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RefreshTaskbarNotificationArea()
        {
            // Walks Shell_TrayWnd, TrayNotifyWnd and then SysPager, the parent of the tray
            // toolbars; any missing level yields a zero handle that propagates to the next lookup.
            var h1 = FindWindowEx(
                        FindWindowEx(
                            FindWindow("Shell_TrayWnd", null),
                            IntPtr.Zero,
                            "TrayNotifyWnd",
                            null),
                        IntPtr.Zero,
                        "SysPager",
                        null);


            // The tray toolbar is looked for by its caption, and a zero handle selects the other
            // branch.
            var hWnd1 = FindWindowEx(h1, IntPtr.Zero, "ToolbarWindow32", "Running Applications");

            // When that caption is absent, both the user-promoted and the system-promoted toolbars
            // are swept, the system one found directly under Shell_TrayWnd.
            if (hWnd1 == IntPtr.Zero)
            {
                // W8 & above
                hWnd1 = FindWindowEx(h1, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");

                var hWnd2 = FindWindowEx(FindWindow("Shell_TrayWnd", null), IntPtr.Zero, "ToolbarWindow32", "System Promoted Notification Area");

                FakeMouseMove(hWnd2);

                FakeMouseMove(hWnd1);
            }
            else
            {
                FakeMouseMove(hWnd1);
            }
        }


        /// <summary>
        /// Sends mouse moves over the client area of the given window in 5px steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FakeMouseMove(nint hWnd)
        {
            // The result of GetClientRect is not checked; on failure the rectangle keeps whatever
            // the uninitialised struct holds.
            RECT oRect;
            GetClientRect(hWnd, out oRect);
            // Client coordinates start at zero, so right and bottom are the width and height. A 40
            // by 20 area gets 8 times 4, which is 32 messages.
            for (var x = 0; x < oRect.right; x += 5)
                for (var y = 0; y < oRect.bottom; y += 5)
                    SendMessage(hWnd, WM_MOUSEMOVE, 0, (y << 16) + x);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshTaskbarNotificationAreaOld()
        {
            try
            {
                var rct = new RECT();
                // Each nested window level is held in its own AutoResponse instance only to reuse
                // Find.
                AutoResponse topLevel     = new AutoResponse(),
                        taskBarParent = new AutoResponse(),
                        subWin        = new AutoResponse(),
                        subsubWin     = new AutoResponse();

                taskBarParent.Window = taskBarParent.Find("Shell_TrayWnd", "");
                subWin.Window        = subWin.Find(taskBarParent.Window, "TrayNotifyWnd", "");
                subsubWin.Window     = subsubWin.Find(subWin.Window, "SysPager", "");

                // Major version above 5 picks the user-promoted toolbar, otherwise the older
                // running-applications toolbar.
                if (Environment.OSVersion.Version.Major > 5) // Vista, Win7 & Win8
                    topLevel.Window = topLevel.Find(subsubWin.Window, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");
                else
                    topLevel.Window = topLevel.Find(subsubWin.Window, IntPtr.Zero, "ToolbarWindow32", "Running Applications");


                // A zero handle from any failed lookup reaches here; any exception is swallowed by
                // the empty catch below.
                GetClientRect(topLevel.Window, out rct);

                for (var x = 0; x < rct.right; x += 5)
                    for (var y = 0; y < rct.bottom; y += 5)
                        SendMessage(topLevel.Window, WM_MOUSEMOVE, 0, (y << 16) + x);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Ratio of the desktop's vertical resolution to the vertical resolution GDI reports, for
        /// example 1080 / 720 = 1.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float getScalingFactor()
        {
            // Zero stands for the whole screen, so the device context describes the primary
            // display.
            IntPtr hDC = Graphics.FromHwnd(IntPtr.Zero).GetHdc();
            var lngPhysicalScreenWidth = GetDeviceCaps(hDC,(int)DeviceCap.VERTRES);
            var lngLogicalScreenHeight = GetDeviceCaps(hDC,(int)DeviceCap.DESKTOPVERTRES);
            return (float)lngLogicalScreenHeight / (float)lngPhysicalScreenWidth;
        }
    }
}
