/*
 * Registers a window to receive Windows device-change messages for the USB device interface class
 * and keeps the returned handle for later unregistration. The public constants mirror the
 * WM_DEVICECHANGE message and its DBT_ event and device-type codes, for comparison against message
 * fields in a window procedure. GetDriveLetter maps a device-interface path to the device's
 * friendly name or description read from the registry.
 */
using System;

using System.Drawing;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PhotoRecovery;
using Microsoft.Win32;
using System.Runtime.CompilerServices;


namespace PhotoRecovery.DataClasses.Helper.Utility
{
    public class USBDetector
    {

        /// <summary>
        /// DBT_DEVICEARRIVAL, the wParam value of WM_DEVICECHANGE when a device becomes available.
        /// </summary>
        public const int NewUsbDeviceConnected = 0x8000;

        /// <summary>
        /// DBT_DEVICEREMOVECOMPLETE, sent after a device has been removed.
        /// </summary>
        public const int UsbDeviceRemoved = 0x8004;

        // Message for Form's WndProc(ref Message m) function
        public const int UsbDevicechange = 0x0219;
        /// <summary>
        /// Device type 5 selects device-interface notifications, filtered by the class GUID in the
        /// registration buffer.
        /// </summary>
        public static int DBT_DEVTYP_DEVICEINTERFACE = 5;
        // Device-type GUID for USB devices
        private static readonly Guid GuidDevinterfaceUSBDevice = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED"); // USB devices

        /// <summary>
        /// Set by RegisterUsbDeviceNotification and read by UnregisterUsbDeviceNotification;
        /// registering again overwrites it, so only the latest registration can be undone through
        /// this class.
        /// </summary>
        private static IntPtr deviceNotificationHandle;

        /// <summary>
        /// Registers application - to receive notifications when USB device is connected/disconnected
        /// </summary>
        /// <param name="windowHandle">Handle to window</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterUsbDeviceNotification(IntPtr windowHandle)
        {
            BroadcastInterfaceData devBroadcastDeviceInterface = new BroadcastInterfaceData
            {
                DeviceType = DBT_DEVTYP_DEVICEINTERFACE,
                Reserved = 0,
                ClassGuid = GuidDevinterfaceUSBDevice,
                Name = 0

            };

            // Size must be the marshaled size of the struct, which Windows reads to know how much
            // of the filter to parse; it is computed before allocating so the unmanaged buffer
            // matches.
            devBroadcastDeviceInterface.Size = Marshal.SizeOf(devBroadcastDeviceInterface);

            IntPtr devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(devBroadcastDeviceInterface.Size);
            Marshal.StructureToPtr(devBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);

            // Flags 0 means windowHandle is a window handle, so notifications arrive as
            // WM_DEVICECHANGE messages to that window. A zero return means registration failed,
            // and the handle is stored either way.
            deviceNotificationHandle = RegisterDeviceNotification(windowHandle, devBroadcastDeviceInterfaceBuffer, 0);
        
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnregisterUsbDeviceNotification()
        {
            // Passes whatever handle was last stored; if registration never ran, the handle is
            // IntPtr.Zero.
            UnregisterDeviceNotification(deviceNotificationHandle);
        }

        [DllImport("User32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        [DllImport("User32.dll")]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        public static int DBT_DEVTYP_HANDLE = 6;

        /// <summary>
        /// Value a window returns from a query-remove message to refuse the request.
        /// </summary>
        public static int BROADCAST_QUERY_DENY = 0x424D5144;

        //537 (0x0219)
        public static int WM_DEVICECHANGE = USBDetector.UsbDevicechange;

        //32768 (0x8000)
        public static int DBT_DEVICEARRIVAL = USBDetector.NewUsbDeviceConnected;

        //32769 (0x8001)
        public static int DBT_DEVICEQUERYREMOVE = 32769;

        //32772 (0x8004)
        public static int DBT_DEVICEREMOVECOMPLETE = USBDetector.UsbDeviceRemoved;

        public static int DBT_DEVTYP_VOLUME = 2;

        /// <summary>
        /// Returns the device's registry display name, not a drive letter. The interface path is
        /// split on '#', and its first three parts build a key under HKLM
        /// System\CurrentControlSet\Enum, preferring FriendlyName and then DeviceDesc. Fewer than
        /// three parts, a missing key or neither value gives an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDriveLetter(DEV_BROADCAST_DEVICEINTERFACE deviceInterface)
        {
            string[] usbDeviceIDSplit = deviceInterface.dbcc_name.Split('#');
            if (usbDeviceIDSplit.Length >= 3)
            {
                string str1 = usbDeviceIDSplit[0].Substring(usbDeviceIDSplit[0].IndexOf(@"\\?\") + 2);
                string str2 = usbDeviceIDSplit[1];
                string str3 = usbDeviceIDSplit[2];

                string subKey = @"System\CurrentControlSet\Enum\" + str1 + @"\" + str2 + @"\" + str3;

                RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey);
                if (key != null)
                {
                    object result = key.GetValue("FriendlyName");
                    if (result != null)
                        return result.ToString();
                    result = key.GetValue("DeviceDesc");
                    if (result != null)
                        return result.ToString();
                }
            }

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public USBDetector()
        { }

        /// <summary>
        /// Sequential layout so an unmanaged device-interface notification can be marshaled into
        /// it; dbcc_name is held inline as up to 255 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string dbcc_name;
        }

        /// <summary>
        /// Registration filter with the same leading fields as DEV_BROADCAST_DEVICEINTERFACE; the
        /// short Name occupies the start of the name field and is set to zero.
        /// </summary>
        private struct BroadcastInterfaceData
        {
            internal int Size;
            internal int DeviceType;
            internal int Reserved;
            internal Guid ClassGuid;
            internal short Name;
        }
    }
}
