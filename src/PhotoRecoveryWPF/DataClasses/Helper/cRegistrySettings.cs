/*
 * Reads and writes the application's settings through cGlobal's per-user registry helpers, and
 * copies some of them to the machine-wide store as well. Each value name comes from
 * PublicFunctions.ReturnMessageString with a numeric id, so a getter sees what a setter wrote only
 * when both pass the same id. Most getters wrap the read in try/catch, log through
 * cUtils.WriteToFile and fall back to 0 or an empty string. The property getters have no such
 * guard, so conversion errors reach the caller. ScheduleType lives only in an instance field and
 * is never written to the registry.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// Holds no registry state of its own, apart from the schedule field, so any instance reads and
    /// writes the same stored values.
    /// </summary>
    public class cRegistrySettings
    {
        #region Registry Constants
        /// <summary>
        /// Value-name constants made available to callers; the methods in this class take their
        /// names from ReturnMessageString instead of from these constants.
        /// </summary>
        public const string REGSTR_KEY = "Key";
        public const string REGSTR_EXPIRED = "Expired";
        public const string REGSTR_REGVER = "REGVER";
        public const string REGSTR_REGVER_UINS = "REGVER-UNINSTALL";
        public const string REGSTR_MAXFIXLIMIT = "MaxFixLimit";
        public const string REGSTR_INSTALLEDPATH = "InstalledPath";
        public const string REGSTR_APP_BUYNOW_URL = "BuyNowURL";
        public const string REGSTR_APP_RENEWNOW_URL = "RenewNowURL";
        public const string REGSTR_VALUE_MACHINE_UNIQUE_ID = "macid";
        public const string REGSTR_INSTALLED_DATE_UTC = "utcinstalleddate";
        public const string REGSTR_ADDITIONALPARAMFROMAPP = "additionalparamfromapp";
        public const string REGSTR_REGISTERED = "Registered";
        public const string REGSTR_PHONENO = "TELNO";
        public const string REGSTR_DISK_REPORT_UNIT = "DiskReportUnit";
        public const string REGSTR_DISK_REPORT_SUMMARY_UNIT = "DiskReportSummaryUnit";
        public const string REGSTR_DECIMAL_PLACES = "DecimalPlaces";
        public const string REGSTR_EXCLUDED_PATHS = "ExcludedPaths";
        public const string REGSTR_EXCLUDED_FILES = "ExcludedFiles";

        public const string REGSTR_BIG_SIZE_FILES_FILTER = "BigSizeFilesFilter";
        public const string REGSTR_OLD_FILES_FILTER = "OldFilesFilter";
        public const string REGSTR_FE_VISIBLE_COLUMNS = "FEVisibleColumns";
        
        public const string REGSTR_FV_VISIBLE_COLUMNS = "FVVisibleColumns";
        public const string REGSTR_FSF_VISIBLE_COLUMNS = "FSFVisibleColumns";
        public const string REGSTR_OPEN_FORMS = "OpenForms";
        public const string REGSTR_UTILITIESKIT_ENABLED = "showutk";
        public const string REGSTR_COMMON_URL = "CommonURL";

        public const string REGSTR_APP_UTM_SRC = "utm_source";
        public const string REGSTR_APP_UTM_CAMPAIGN = "utm_campaign";
        public const string REGSTR_APP_UTM_MEDIUM = "utm_medium";
        public const string REGSTR_APP_UTM_AFFILIATEID = "affiliateid";
        public const string REGSTR_APP_X_AT = "x-at";

        public const string REGSTR_IS_SERVER_INFORMED_FOR_FREE_RECOVER = "IsServerInformedForFreeRecover";
        public const string FREE_EMAIL = "FreeEmail";
        public const string REGSTR_IS_FREE_RECOVER_DONE = "IsFreeRecoverDone";
        public const string REGSTR_EMAIL = "Email";
        public const string REGSTR_FreeAppTrialKey = "FreeAppTrialKey";

        public const string REGSTR_FREE_APP_REGISTERED = "IsFreeAppReg";

        public const string REGSTR_APP_UTM_DAYS = "utm_days";
        public const string REGSTR_APP_UTM_CID = "utm_cid";
        public const string REGSTR_APP_UTM_UPDATEDATE = "utm_updatedate";
        public const string REGSTR_APP_UTM_UPDT = "utm_updt";
        public const string REGSTR_APP_BUILD_TYPE = "bldtyp";
        public const string ScanAbortPR = "SCAN_ABORTPR";
        #endregion

        /// <summary>
        /// Stores the text under id 72322 in the per-user store only; Get_AppInstallDate reads the
        /// same id back.
        /// </summary>
        public void Set_AppInstallDate(string nValue)
        {
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72322), nValue, RegistryValueKind.String);

        }

        private cEnums.SCHEDULE_OPTIONS m_nScheduleType;

        /// <summary>
        /// Write-only: the value goes under id 72354 to both the per-user and the machine-wide
        /// store, so each store keeps its own copy.
        /// </summary>
        public static string ADDITIONAL_PARAM_FROM_APP
        {
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72354), value, RegistryValueKind.String);
                cGlobal.SetMachineWiseDataValue(PublicFunctions.PublicFunctions.ReturnMessageString(72354),value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// The read passes no fallback argument. The result goes through Convert.ToInt16, so a
        /// stored 40000 overflows (the limit is 32767); the exception is logged and the method
        /// returns 0, as it does for any other failure.
        /// </summary>
        public int GetBuildTypeRegistry()
        {
            int outInt = 0;
            try
            {
                outInt = Convert.ToInt16(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72402)));
            }
            catch (Exception exp)
            {
                
                // Passes this instance and the exception message to the format string that
                // ReturnMessageString returns for 72418.
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72418)), this, exp.Message));
                outInt = 0;
            }
            return outInt;
        }

        /// <summary>
        /// The setter writes to both stores, but the getter reads only the per-user copy, with an
        /// empty-string fallback argument.
        /// </summary>
        public static string utmInstalledDate
        {
            get
            {
                // The getter is not wrapped in try/catch, so an exception from the registry helper
                // goes straight to the caller.
                return Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72502), ""));
            }
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72502), value,RegistryValueKind.String);
                cGlobal.SetMachineWiseDataValue(PublicFunctions.PublicFunctions.ReturnMessageString(72502), value, RegistryValueKind.String);

            }
        }

        /// <summary>
        /// Pairs with Get_AppInstallURLFireDate through id 72538 and writes to the per-user store
        /// only.
        /// </summary>
        public void Set_AppInstallURLFireDate(string nValue)
        {
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72538), nValue, RegistryValueKind.String);
        }

        public string Get_AppInstallURLFireDate()
        {
            string outAppInstallURLFireDate = "";
            try
            {
                // An empty string is passed as the fallback argument; if the read throws, the
                // catch below also yields an empty string.
                outAppInstallURLFireDate = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72538), ""));
            }
            catch (Exception exp)
            {
               
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                outAppInstallURLFireDate = "";
            }
            return outAppInstallURLFireDate;
        }

        /// <summary>
        /// Stored as a QWORD in both stores and read back only from the per-user copy.
        /// </summary>
        public static long nHardwareHash
        {
            get
            {
                // The read passes -1 as its second argument. Convert.ToInt64 has no try/catch
                // around it, so a value that cannot be converted throws to the caller.
                return Convert.ToInt64(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72662), -1));
            }
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72662), value, RegistryValueKind.QWord);
                cGlobal.SetMachineWiseDataValue(PublicFunctions.PublicFunctions.ReturnMessageString(72662), value, RegistryValueKind.QWord);
            }
        }
        /// <summary>
        /// Only the in-memory field backs this property; a new instance starts with the enum's
        /// default value.
        /// </summary>
        public cEnums.SCHEDULE_OPTIONS ScheduleType
        {
            get
            {
                return m_nScheduleType;
            }
            set
            {
                m_nScheduleType = value;
            }
        }

        public string Get_AppInstallDate()
        {
            string outAppInstallDate = "";
            try
            {
                // Reads id 72322, the one Set_AppInstallDate writes; any failure is logged and
                // reported as an empty string.
                outAppInstallDate = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72322), ""));
            }
            catch (Exception exp)
            {
               
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72676)), this, exp.Message));
                outAppInstallDate = "";
            }
            return outAppInstallDate;
        }

        /// <summary>
        /// this function save the Data in the registry to be used .. 
        /// </summary>
        public void SetRegistartionSettings()
        {

            try
            {
                // Copies the current cGlobal.cRegDetails into the per-user store in a fixed order.
                // If any write throws, the empty catch drops the remaining writes, and the values
                // already written stay in place.
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72748), cGlobal.cRegDetails.Key, RegistryValueKind.String);
                // The booleans are stored as DWORDs through Convert.ToInt32, so true becomes 1 and
                // false becomes 0.
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72758), Convert.ToInt32(cGlobal.cRegDetails.IsExpired), RegistryValueKind.DWord);
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72776), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                // IsRegistered is written a second time, here under id 72792, so the 72776 and
                // 72792 entries hold the same 0 or 1.
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72792), Convert.ToInt32(cGlobal.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72828), cGlobal.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);

                // Application.StartupPath is the folder of the running executable, so this entry
                // is refreshed on every call.
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72854), Application.StartupPath, RegistryValueKind.String);
            }
            catch (Exception)
            {
            }
        } 

        public void Set_25PerNAGCount(int nValue)
        {
            // Pairs with Get_25PerNAGCount through id 72884; the int is stored as a DWORD.
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72884), nValue, RegistryValueKind.DWord);
        }
        public int Get_25PerNAGCount()
        {
            int outInt = 0;
            try
            {
                // A stored DWORD is narrowed by Convert.ToInt16: a value of 100 reads back as 100,
                // while 40000 throws, is logged and gives 0.
                outInt = Convert.ToInt16(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72884), 0));
            }
            catch (Exception exp)
            {
               
                // Reuses the log format for id 72584, which the other guarded getters share, so
                // their log lines look alike.
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                outInt = 0;
            }
            return outInt;
        }

        /// <summary>
        /// The setter stores an int as a DWORD, but the getter converts through text to a byte. A
        /// stored 1 reads as 1, while 300 throws OverflowException out of the getter.
        /// </summary>
        public int IsServerInformedForFreeRecover
        {
            get
            {
                // Read from the per-user store the setter writes. Missing or empty text reads as 0.
                string val = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72914)));
                // Only empty text is mapped to 0; any other text must parse as a whole number from
                // 0 to 255, or Convert.ToByte throws.
                if (string.IsNullOrEmpty(val))
                    return 0;
                else
                    return Convert.ToByte(val);
            }
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72914), value, RegistryValueKind.DWord);
            }

        }

        /// <summary>
        /// A short is written as a DWORD under id 72978; this class has no matching getter for it.
        /// </summary>
        public void SetFreeAppRegistered(short nValue)
        {
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(72978), nValue, RegistryValueKind.DWord);
        }

        public void Set_SegrattedNAGCount(int nValue)
        {
            // Pairs with Get_SegrattedNAGCount through id 73006.
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73006), nValue, RegistryValueKind.DWord);
        }
        public int Get_SegrattedNAGCount()
        {
            int outInt = 0;
            try
            {
                // This read has the same Int16 limit as the other counters, so values above 32767
                // come back as 0 after logging.
                outInt = Convert.ToInt16(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73006), 0));
            }
            catch (Exception exp)
            {
               
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                outInt = 0;
            }
            return outInt;
        }
        public string GetFreeEmailAddress()
        {
            string outEmail = string.Empty;
            try
            {
                // Reads the per-user copy first; SetFreeEmailAddress writes both copies under id
                // 73044.
                outEmail = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73044), ""));

                // Falls back to the machine-wide copy only when the per-user text is empty, so a
                // non-empty per-user value always wins.
                if (string.IsNullOrEmpty(outEmail))
                {
                    outEmail = Convert.ToString(cGlobal.GetMachineWiseDataValue(PublicFunctions.PublicFunctions.ReturnMessageString(73044), ""));

                }
                return outEmail;
            }
            catch (Exception exp)
            {
                
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                // Because the fallback read happens only when outEmail is empty, any failure
                // returns an empty string.
                return outEmail;
            }
        }
        /// <summary>
        /// Writes the same address to both stores so that GetFreeEmailAddress can recover it from
        /// the machine-wide copy.
        /// </summary>
        public void SetFreeEmailAddress(string nValue)
        {
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73044), nValue, RegistryValueKind.String);
            cGlobal.SetMachineWiseDataValue(PublicFunctions.PublicFunctions.ReturnMessageString(73044), nValue, RegistryValueKind.String);
        }

        public int IsFreeCleanDone
        {
            get
            {
                // Read from the per-user store the setter writes. An empty value reads as 0, and
                // anything outside 0..255 throws.
                string val = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73066)));
                // Like IsServerInformedForFreeRecover, empty text reads as 0, while any other text
                // must parse as a byte, and this getter has no try/catch.
                if (string.IsNullOrEmpty(val))
                    return 0;
                else
                    return Convert.ToByte(val);

            }
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73066), value, RegistryValueKind.DWord);
            }

        }


        public string GetEmailAddress()
        {
            string strValue = string.Empty;
            try
            {
                // Uses id 73104, the id SetEmailAddress writes, which is separate from the
                // free-email id 73044. No machine-wide fallback is tried.
                strValue = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73104), ""));
                return strValue;

            }
            catch (Exception exp)
            {
               
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                return strValue;
            }
            
        }

        /// <summary>
        /// The getter has no try/catch and maps empty text to string.Empty; the setter writes only
        /// to the per-user store.
        /// </summary>
        public string FreeAppTrialKey
        {
            get
            {
                string val = Convert.ToString(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73118)));
                if (string.IsNullOrEmpty(val))
                    return string.Empty;
                else
                    return val;
            }
            set
            {
                cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73118), value, RegistryValueKind.String);
            }

        }

        public void SetEmailAddress(string nValue)
        {
            // Per-user store only, so GetEmailAddress reads back exactly this value.
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73104), nValue, RegistryValueKind.String);
        }

        public void Set_FirstInstallNAGCount(int nValue)
        {
            // Pairs with Get_FirstInstallNAGCount through id 73152.
            cGlobal.SetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73152), nValue, RegistryValueKind.DWord);
        }
        public int Get_FirstInstallNAGCount()
        {
            int outInt = 0;
            try
            {
                // As with the other counters, a value that overflows Int16 or fails to convert is
                // logged and returned as 0.
                outInt = Convert.ToInt16(cGlobal.GetUserAppDataRegistryValue(PublicFunctions.PublicFunctions.ReturnMessageString(73152), 0));
            }
            catch (Exception exp)
            {
               
                cUtils.WriteToFile(String.Format((PublicFunctions.PublicFunctions.ReturnMessageString(72584)), this, exp.Message));
                outInt = 0;
            }
            return outInt;
        }

        public void SaveScheduleSettings()
        {
        }
       
    }
}
