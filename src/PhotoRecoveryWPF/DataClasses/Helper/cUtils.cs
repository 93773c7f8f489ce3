/*
 * Gathers the app's shared helpers: logging to a file named in cGlobal with a Windows event-log
 * fallback, creating per-user and machine-wide data folders, reading update-server settings from
 * the app config, hashing files, resolving a MAC address and mapping the Windows version to
 * cEnums.eOS. Proxy settings live in static fields behind properties, so every caller in the
 * process shares one copy. The update helpers build on each other: GetUpdatePath and
 * DeleteUpatePath both derive their folder from getCommonAppDataApplicationPath, and
 * GetUrlServerType rereads the full list from GetUpdateUrlCollection. Several methods catch
 * failures and log them through WriteToFile instead of throwing, while the machine-wide folder
 * helpers let IO errors reach the caller.
 */
namespace PhotoRecoveryWPF.DataClasses.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.IO.IsolatedStorage;
  using System.Linq;
  using System.Net;
  using System.Net.NetworkInformation;
  using System.Net.Security;
  using System.Runtime.InteropServices;
  using System.Security.Cryptography.X509Certificates;
  using System.Security.Permissions;
  using System.Text;
  using System.Text.RegularExpressions;

  #region Custom_Classes

  using Microsoft.Win32;
  using System.Windows.Documents;
  using System.Net.Cache;

  using System.Runtime.CompilerServices;

  #endregion Custom_Classes

  using System.Security.Cryptography;




    [FileIOPermission(SecurityAction.Demand, Unrestricted = true, AllFiles = FileIOPermissionAccess.AllAccess)]
    public class cUtils
    {
        #region Variables_Declarartion

        // Private variables used by the property statements below...
        private static bool bUseProxy;
        /// <summary>
        /// These backing fields are static, so a value set through any property below is seen by
        /// all code in the process; they start as false, null and zero until assigned.
        /// </summary>
        private static bool bUseAuthenication;
        private static bool bAutoDetectIESettings;
        private static string sIPAddress;
        private static int iPort;
        private static string sUserName;
        private static string sPassword;

        #endregion Variables_Declarartion

        #region Members

        /// <summary>
        /// Holds its default value until GetOSVersion assigns it, and GetOSVersion leaves it
        /// unchanged for any version it does not map.
        /// </summary>
        public cEnums.eOS systemOS;

        #endregion Members

        #region Properties

        /// <summary>
        /// The properties are plain get/set wrappers over the static fields; none checks its value,
        /// so Port may hold any int and the strings may be null.
        /// </summary>
        public static bool UseProxy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return bUseProxy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bUseProxy = value;
            }
        }
        public static bool UseAuthenication
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return bUseAuthenication;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bUseAuthenication = value;
            }
        }
        public static bool AutoDetectIESettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return bAutoDetectIESettings;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bAutoDetectIESettings = value;
            }
        }
        public static string IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sIPAddress;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sIPAddress = value;
            }
        }
        public static int Port
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return iPort;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                iPort = value;
            }
        }
        public static string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sUserName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sUserName = value;
            }
        }
        public static string Passoword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sPassword;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sPassword = value;
            }
        }

        #endregion Properties

        #region Logging_Functionality

        /// <summary>
        /// Each call opens the log at cGlobal.FILE_PATH, appends one line built from the current
        /// time in the configured date pattern and the message, then closes the file, so no handle
        /// stays open between calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteToFile(string msg)
        {
            try
            {
                // A missing file is first created empty; CreateNew throws if the file appears
                // between the check and the create, and that exception lands in the catch below.
                if (!File.Exists(cGlobal.FILE_PATH))
                {
                    var fObj = new FileStream(cGlobal.FILE_PATH, FileMode.CreateNew, FileAccess.Write);
                    fObj.Close();
                    fObj.Dispose();
                }
                var oWriter = new StreamWriter(cGlobal.FILE_PATH,true);
                oWriter.WriteLine(string.Format(Localization.Strings.ConstStrings.Sinme11e8433c__1sNever, System.DateTime.Now.ToString(Localization.Strings.ConstStrings.YearDateformatYYYY_MM_DD), msg));
                oWriter.Close();
                oWriter.Dispose();
            }
            catch(Exception ex)
            {
                // Falls back to the Windows event log when file logging fails; a failure there is
                // dropped, so logging never throws out of a caller's catch block.
                try { EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), Localization.Strings.ConstStrings.EventLogOfWriteTooFileFailedWithError+ex.ToString()); } catch { }
            }
        }
        /// <summary>
        /// Writes to any given path: with Append false the file's earlier contents are replaced,
        /// with true the text goes at the end; bWriteLine decides whether a line break follows msg.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append)
        {
            try
            {
                if (!File.Exists(ExcelPath))
                {
                    var fObj = new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);
                    fObj.Close();
                    fObj.Dispose();
                }
                var oWriter = new StreamWriter(ExcelPath, Append);
                if (bWriteLine)
                {
                    oWriter.WriteLine(msg);
                }
                else
                {
                    oWriter.Write(msg);
                }
                oWriter.Close();
                oWriter.Dispose();
            }
            catch (Exception ex)
            {
                // Same event-log fallback as the single-argument overload, with any failure there
                // dropped.
                try { EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), Localization.Strings.ConstStrings.EventLogOfWriteTooFileFailedWithError + ex.ToString()); } catch { }
            }
        }

        /// <summary>
        /// Returns the application's folder under the user's application data, creating it when missing.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getAppDataApplicationPath()
        {
            // Only a TypeInitializationException is caught, in which case this stays empty and
            // callers get an empty string; other IO errors still propagate.
            string sValue = string.Empty;
            try
            {
                sValue = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), 
                                                System.IO.Path.Combine(cGlobal.GetCompanyName(),
                                                cGlobal.DATA_DIR_APP_NAME));
                if (!System.IO.Directory.Exists(sValue))
                {
                    System.IO.Directory.CreateDirectory(sValue);
                }
            }
            catch (TypeInitializationException ex)
            {
                Trace.WriteLine(ex.InnerException);
            }
            return sValue;
        }
        #endregion Logging_Functionality

        // The image loader and the size text under the names the result list's loading code uses.
        public static System.Drawing.Image ConvertByteArrayToImage(byte[] bytes) { return ImageLoader.GetImageOut(bytes); }
        public static System.Windows.Media.Imaging.BitmapSource GetBitmapImageFromDrawingBitmap(System.Drawing.Image image, string fileName) { return ImageLoader.ConvertBitmapToBitmapSource_Orientation(image, fileName); }
        public static System.Windows.Media.Imaging.BitmapImage ConvertByteArrayToBitmapImage(byte[] bytes) { return ImageLoader.GetBitmapImage(bytes); }
        public static string FormatBytes(long size) { return cProgramVariableMethods.StrFormatByteSize(size); }

        /// <summary>
        /// Ends the program rather than sending it to the tray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReallyCloseApp()
        {
            // Goes through the static MainWindow.MainWindowReference, so the main window must have
            // been set before this is called.
            MainWindow.MainWindowReference.CloseApplication();
        }

        #region Versioning_Functionality

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShortProductName()
        {
            // Convert.ToString passes a missing key's null through unchanged, so callers can
            // receive null.
            return Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.Short_Product_Namebshd]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUpdateUrl()
        {
            return Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_UrlcdVn]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUpdateParamsBasic()
        {
            return Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Param_basic]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUpdateParamsBasic(string m_ApplicationId, string m_ProductName, uint m_CurrentUpdateVersion)
        {
            string sValue = Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Param_basic]);
            string SetupType = Localization.Strings.ConstStrings.Setup;

            // A temp-folder root containing the zip-setup marker switches the reported setup type
            // and also sets cGlobal.sFisrtInstall to 1, so calling this method changes global
            // state.
            if (cGlobal.TempFolderRoot.Contains(Localization.Strings.ConstStrings.ZipSetup))
            {
                SetupType = Localization.Strings.ConstStrings.ZipSetup;
                cGlobal.sFisrtInstall = 1;
            }

            // The configured template is filled positionally: {0} product name, {1} application
            // id, {2} update version, {3} setup type. The argument order differs from this
            // method's parameter order. Without a configured template the parameters are empty.
            return string.Format(sValue ?? string.Empty, m_ProductName, m_ApplicationId, m_CurrentUpdateVersion, SetupType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getSha128(string sFilepath)
        {
            try
            {
                // FileShare.ReadWrite lets the file be hashed while other handles still have it
                // open for writing.
                FileStream fs = new FileStream(sFilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // SHA-1 yields 20 bytes, which the loop turns into 40 lowercase hex characters;
                // the builder's initial capacity of 33 simply grows as needed.
                var shGet = new SHA1CryptoServiceProvider().ComputeHash(fs);
                fs.Close();
                
                StringBuilder sb = new StringBuilder(33);
                for (int i = 0; i < shGet.Length; i++)
                    sb.Append(Convert.ToString(shGet[i], 16).PadLeft(2, '0'));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Error getting hash from file {0}. Error: {1}", sFilepath, ex.Message));
                // On failure the exception text is returned in place of a digest, after the error
                // has been logged.
                return ex.ToString();
            }
        }
        /// <summary>
        /// Creates the update folder under the machine-wide data folder when absent, so a path
        /// returned without an exception exists at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUpdatePath()
        {
                // Update Directory
            string sUpdatePath = Path.Combine(getCommonAppDataApplicationPath(), cGlobal.UPDATE_DIR_APP_NAME);
            if (!Directory.Exists(sUpdatePath))
            {
                Directory.CreateDirectory(sUpdatePath);
            }
            return sUpdatePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteUpatePath()
        {
            // Update Directory
            string sUpdatePath = Path.Combine(getCommonAppDataApplicationPath(), cGlobal.UPDATE_DIR_APP_NAME);
            // The setup file's path is joined by string concatenation with a separator constant
            // rather than Path.Combine, and a failed file delete is ignored.
            if (Directory.Exists(sUpdatePath))
            {
          
                try
                {
                    File.Delete(sUpdatePath + Localization.Strings.ConstStrings._ + cGlobal.SetupFileName);
                }
                catch
                {
                }

                // Directory.Delete without recursion throws if the folder still holds any entry,
                // and that exception reaches the caller.
                Directory.Delete(sUpdatePath);
            }
        }

        /// <summary>
        /// Unlike getAppDataApplicationPath this uses the machine-wide CommonApplicationData folder
        /// and catches nothing, so a failing company-name lookup or directory creation throws to
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getCommonAppDataApplicationPath()
        {
            // AppData directory for our application.
            string sValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                                        Path.Combine(cGlobal.GetCompanyName(),
                                        cGlobal.DATA_DIR_APP_NAME));
            if (!Directory.Exists(sValue))
            {
                Directory.CreateDirectory(sValue);
            }
            return sValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetUpdateUrlCollection(cGlobal.eCheckForUpdateType oCheckForUpdateType)
        {
            // init list
            var lsReturnValue = new List<string>();

            try
            {
                // Any enum value without a case here leaves the list empty.
                switch (oCheckForUpdateType)
                {
                    case cGlobal.eCheckForUpdateType.Check_All_Servers:
                        // get server number from setting
                        int iServerNumber = Convert.ToInt32(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Parameters_Server_Count]);

                        for (int indx = 1; indx <= iServerNumber; indx++)
                        {
                            // Keys are the URL prefix with a 1-based index appended, so a count of
                            // 3 reads the prefix plus 1, 2 and 3 in that order; an absent key adds
                            // null to the list.
                            lsReturnValue.Add(Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Url + indx]));
                        }
                        break;

                    // The single-server cases read the fixed keys 1 and 2, which are positions 0
                    // and 1 of the full list.
                    case cGlobal.eCheckForUpdateType.Check_Primary_Server:
                        lsReturnValue.Add(Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Url + 1]));
                        break;

                    case cGlobal.eCheckForUpdateType.Check_Alternate_Server_1:
                        lsReturnValue.Add(Convert.ToString(ConfigurationManager.AppSettings[Localization.Strings.ConstStrings.UpdateCheckShort_Url + 2]));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs with this instance's ToString and the message; entries added before the
                // failure are still returned.
                WriteToFile(string.Format(Localization.Strings.ConstStrings.InSCryptemd, this, ex.Message));
            }

            // ok
            return lsReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public cGlobal.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            // init return value: assume primary...
            cGlobal.eCheckForUpdateType oReturnValue = cGlobal.eCheckForUpdateType.Check_Primary_Server;

            try
            {
                // check
                if (GetUpdateUrlCollection(cGlobal.eCheckForUpdateType.Check_All_Servers).FindIndex((x) => { return (x.ToLower() == sUrl); }) == 0)
                {
                    oReturnValue = cGlobal.eCheckForUpdateType.Check_Primary_Server;
                }
                else
                {
                    oReturnValue = cGlobal.eCheckForUpdateType.Check_Alternate_Server_1;
                }
            }
            catch (Exception ex)
            {
                // A null entry in the list makes ToLower throw; the catch logs it and the initial
                // primary value is returned.
                WriteToFile(string.Format(Localization.Strings.ConstStrings.InGetUrlServerTypecdEVJ, this, ex.Message));
            }

            // ok
            return oReturnValue;
        }

        #endregion Versioning_Functionality

        #region Validation_Functionality

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmailAddressValid(string sEmailAddress)
        {
            // init
            string sPattern = Localization.Strings.ConstStrings.PatternToFindEmail;

            // A null sEmailAddress makes Regex.IsMatch throw ArgumentNullException, which is not
            // caught here.
            return Regex.IsMatch(sEmailAddress, sPattern);
        }

        #endregion Validation_Functionality

        #region MAC_ID_Functionality

        static string sMacAddress;

        public static string MacAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only a non-empty result is cached, so after a failed lookup the next read tries
                // again.
                if (string.IsNullOrEmpty(sMacAddress))
                {
                    sMacAddress = getMACAddress(Environment.MachineName);
                }
                return sMacAddress;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getMACAddress(string nodeName)
        {
            try
            {
                IPHostEntry remote = null;
                try
                {
                    remote = Dns.GetHostByName(nodeName);
                }
                catch (Exception)
                {
                    // Any name-resolution failure ends the lookup with an empty string.
                    return "";
                }

                System.Net.IPAddress[] addresslist = remote.AddressList;
                byte[] macAddr = new byte[6];
                int macAddrLen = macAddr.Length;

                // Only the first resolved address is used; IPAddress.Address reads it as a number
                // and throws for an IPv6 entry, as it does when the list is empty on indexing,
                // both ending in the outer catch.
                cWin32APIs.SendARP((int)addresslist[0].Address, 0, macAddr, ref macAddrLen);

                // Formats the six bytes as hyphen-separated uppercase hex pairs, such as
                // "0A-1B-2C-3D-4E-5F".
                return BitConverter.ToString(macAddr, 0, 6);
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        #endregion

        #region Environment

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetOSVersion()
        {
            try
            {
                var os = Environment.OSVersion;
                var v = os.Version;
                // Maps Major.Minor as 5.1 to XP, 5.2 to XP64, 6.0 to Vista, 6.1 to Win7, 6.2 to
                // Win8 and 6.3 to Win10; major 10 and every unlisted pair leave systemOS as it
                // was.
                switch (v.Major)
                {
                    case 5:
                        switch (v.Minor)
                        {
                            case 1:
                                systemOS = cEnums.eOS.XP;
                                break;
                            case 2:
                                systemOS = cEnums.eOS.XP64;
                                break;
                        }
                        break;
                    case 6:
                        switch (v.Minor)
                        {
                            case 0:
                                systemOS = cEnums.eOS.Vista;
                                break;
                            case 1:
                                systemOS = cEnums.eOS.Win7;
                                break;
                            case 2:
                                systemOS = cEnums.eOS.Win8;
                                break;
                            case 3:
                                systemOS = cEnums.eOS.Win10;
                                break;
                        }
                        break;
                    case 10:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and systemOS keeps its previous value.
                WriteToFile(string.Format(Localization.Strings.ConstStrings.
                                          InEnvironmentGetOSVersionscssrUDE, 
                                          this, ex.Message));
            }
        }

        #endregion
    }
}
