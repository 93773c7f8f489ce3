using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace HardwareQuery
{
    class SystemInfoProvider
    {
        /// <summary>
        /// Serial numbers of the physical disks, in WmiHelper.QueryWmi's form (lowercased, trimmed).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetHardDiskSerialNos()
        {
            return WmiHelper.QueryWmi("SELECT * FROM Win32_DiskDrive", new List<string>() { "SerialNumber" });
        }
    }
}
