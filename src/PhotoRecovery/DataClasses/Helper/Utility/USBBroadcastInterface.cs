/*
 * Sequential layout keeps the declared field order, so this struct can be marshalled to and from
 * native memory.
 */
using System;
using System.Runtime.InteropServices;

namespace PhotoRecovery.DataClasses.Helper.Utility
{
    [StructLayout(LayoutKind.Sequential)]
    public struct USBBroadcastinterface
    {
        internal int Size;
        internal int DeviceType;
        internal int Reserved;
        internal Guid ClassGuid;
        internal short Name;
    }
}
