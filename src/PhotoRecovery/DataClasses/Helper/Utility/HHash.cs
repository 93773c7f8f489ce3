/*
 * Derives a 64-bit machine identifier from hardware properties and caches it in a registry-backed
 * setting. GetHardwareHash returns the cached value unless it is -1. Otherwise it collects BIOS,
 * baseboard, network adapter MAC, computer system and disk serial values, then sorts,
 * de-duplicates and joins them. It takes a SHA-1 hex string of the joined text and feeds that
 * string's bytes to CRC64CPP.Compute. The result is stored both in MachineUniqueId and in
 * cRegistrySettings.nHardwareHash, so later calls reuse it without querying hardware.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Management;
using System.Security.Cryptography;
using System.Text;

using PhotoRecoveryWPF.DataClasses.Helper;
using System.Linq;
using HardwareQuery;
using System.Runtime.CompilerServices;

namespace PhotoRecovery.DataClasses.Helper.Utility
{
    public class HHash
    {
        /// <summary>
        /// Property names read from each WMI class; their values join the hashed set, so adding or
        /// removing a name changes the identifier computed on any machine without a cached value.
        /// </summary>
        public static readonly List<string> Win32_BIOS_OptionNames = new List<string>() { "Version", "SerialNumber", "SMBIOSBIOSVersion", "SMBIOSMajorVersion", "SMBIOSMinorVersion" };
        public static readonly List<string> Win32_BaseBoard_OptionNames = new List<string>() { "Product", "SerialNumber", "SMBIOSMajorVersion", "SMBIOSMinorVersion" };
        public static readonly List<string> Win32_NetworkAdapter_OptionNames = new List<string>() { "MacAddress" };
        public static readonly List<string> Win32_ComputerSystem_OptionNames = new List<string>() { "Manufacturer", "SerialNumber" };

        public static readonly string query_BIOS = "Select *  from Win32_BIOS";
        public static readonly string query_BaseBoard = "Select *  from Win32_BaseBoard";
        public static readonly string query_NetworkAdapter = "SELECT * from Win32_NetworkAdapter";
        public static readonly string query_ComputerSystem = "Select *  from Win32_ComputerSystem";

        /// <summary>
        /// Holds long.MaxValue until GetHardwareHash assigns it; if the computation throws before
        /// that assignment, this value is what the method returns.
        /// </summary>
        public static long MachineUniqueId = long.MaxValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetHardwareHash()
        {
            List<string> ManagementValues = null;
            try
            {
                long nHardwareHash = cRegistrySettings.nHardwareHash;
                // -1 marks that no identifier has been stored yet; any other value is returned
                // without touching WMI.
                if (nHardwareHash != -1)
                {
                    MachineUniqueId = nHardwareHash;
                    return MachineUniqueId;
                }

                string hashValueString = string.Empty;
                ManagementValues = new List<string>();

                List<string> strWin32_BIOS = WmiHelper.QueryWmi(query_BIOS, Win32_BIOS_OptionNames);
                List<string> strWin32_BIOS_Baseboard = WmiHelper.QueryWmi(query_BaseBoard, Win32_BaseBoard_OptionNames);

                // MAC addresses, already lowercased by QueryWmi, lose their colons, so
                // aa:bb:cc:dd:ee:ff is hashed as aabbccddeeff.
                List<string> strWin32_NetworkAdapter = WmiHelper.QueryWmi(query_NetworkAdapter, Win32_NetworkAdapter_OptionNames).Select(x => x.Replace(":", "")).ToList();

                List<string> strWin32_ComputerSystem = WmiHelper.QueryWmi(query_ComputerSystem, Win32_ComputerSystem_OptionNames);

                List<string> HardDisk_SerialNo = SystemInfoProvider.GetHardDiskSerialNos();

                ManagementValues.AddRange(strWin32_BIOS);
                ManagementValues.AddRange(strWin32_BIOS_Baseboard);
                ManagementValues.AddRange(strWin32_NetworkAdapter);
                ManagementValues.AddRange(strWin32_ComputerSystem);
                ManagementValues.AddRange(HardDisk_SerialNo);

                // Sorting and removing duplicates makes the joined string independent of
                // enumeration order and of values repeated across sources; for example, inputs b,
                // a, a become a, b and join to ab. List.Sort uses the default culture-aware string
                // comparer.
                ManagementValues.Sort();
                ManagementValues = ManagementValues.Distinct().ToList();
                ManagementValues.Sort();

                string concat_Hashable = string.Join("", ManagementValues.ToArray());

                hashValueString = WmiHelper.ComputeSha1Hex(concat_Hashable);
                // The 40-character hex string is encoded as UTF-16 and passed to CRC64CPP.Compute
                // with 0 as its first argument, and the result is cast to long.
                MachineUniqueId = (long)CRC64CPP.Compute(0, Encoding.Unicode.GetBytes(hashValueString.ToLower()));

                // Persisting the value here is what makes later calls take the early return.
                PhotoRecoveryWPF.DataClasses.Helper.cRegistrySettings.nHardwareHash = MachineUniqueId;

                try
                {
                    StringBuilder sb = new StringBuilder();
                    strWin32_BIOS.ForEach(x => sb.Append("BIOS : " + string.Format("{0}{1}", x, "\n")));
                    strWin32_BIOS_Baseboard.ForEach(x => sb.Append("Baseboard : " + string.Format("{0}{1}", x, "\n")));
                    strWin32_NetworkAdapter.ForEach(x => sb.Append("NetworkAdapter : " + string.Format("{0}{1}", x, "\n")));
                    HardDisk_SerialNo.ForEach(x => sb.Append("HardwareHash : " + string.Format("{0}{1}", x, "\n")));
                    strWin32_ComputerSystem.ForEach(x => sb.Append("ComputerSystem : " + string.Format("{0}{1}", x, "\n")));

                    string strSortedValues = string.Join("\n", ManagementValues.ToArray());
                    sb.Append("\n\n// Sorted : \n// ==============\n" + strSortedValues);
                    sb.Append(string.Format("\n\n\n\n\n// Hashable : \n// ==============\n{0}\n//hashValueString = {0}\n//MachineUniqueID = {1}\n//Machine Unique ID = {2}", strSortedValues, concat_Hashable, hashValueString, MachineUniqueId));

                    sb.Remove(0, sb.Length - 1);
                    sb = null;

                }
                catch (Exception)
                {
                }
                return MachineUniqueId;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on both the normal and the early-return path; the early return leaves
                // ManagementValues null, so the check avoids clearing a list that was never
                // created.
                if (ManagementValues != null)
                {
                    ManagementValues.Clear();
                }
                ManagementValues = null;
            }
            // Reached only when an exception escaped the try, returning whatever MachineUniqueId
            // held at that point.
            return MachineUniqueId;
        }
    }
}
