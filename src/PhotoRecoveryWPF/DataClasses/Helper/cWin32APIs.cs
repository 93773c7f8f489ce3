using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

/// <summary>
/// System calls the program makes by one name: the INI reads and writes hand on to cIniFile and
/// cReadINI, the free-space check to cGlobal.CheckDiskSpace.
/// </summary>
public static class cWin32APIs
{
    /// <summary>
    /// The free space a recovery or an update download asks for on the target drive (the message
    /// shown when it is missing names 500 MB).
    /// </summary>
    public const double MinDiskSpace = 500.0 * 1024 * 1024;

    [DllImport("iphlpapi.dll", ExactSpelling = true)]
    public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref int PhyAddrLen);

    public static string IniReadValue(string sSection, string sKey, string sPath)
    {
        return new cIniFile(sPath).IniReadValue(sSection, sKey);
    }

    public static void IniWriteValue(string sSection, string sKey, string sValue, string sPath)
    {
        new cIniFile(sPath).IniWriteValue(sSection, sKey, sValue);
    }

    public static bool IniKeyExists(string sSection, string sKey, string sPath)
    {
        string sValue;
        return new cReadINI { FileName = sPath }.GetValue(sSection, sKey, out sValue);
    }

    public static bool IsMinDiskAvalaible(string sRoot)
    {
        return new cGlobal().CheckDiskSpace(sRoot, MinDiskSpace);
    }

    /// <summary>
    /// The CSIDL numbers are the values of Environment.SpecialFolder.
    /// </summary>
    public static string GetShFolderPath(cEnums.CSIDL csidl)
    {
        return Environment.GetFolderPath((Environment.SpecialFolder)(int)csidl);
    }

    public static bool IsInternetConnected()
    {
        return NetworkInterface.GetIsNetworkAvailable();
    }
}
