/*
 * Holds process-wide state for the recovery app, such as scan mode, selected drive, device counts,
 * argument and model lists and the results table, along with helpers that refresh licence state
 * and build tracking URLs. CheckRegistration wraps LoadRegistrationDetails, which copies licence
 * data from cArmadilloHelper into cGlobal.cRegDetails and saves it through cRegistrySettings;
 * ResetRecoveryScaning then pushes the result to every listed image. The four combineUrl variants
 * each make sure the base address ends in a separator and fill a format template from registry
 * values read with GetCommanRegistry. Each then appends the shared parameter block from
 * GetURLBasicParams, which reads cRegDetails, a stored IP packed by ConvertIPToLong, and system
 * details. URLs built before LoadRegistrationDetails has run therefore carry whatever cRegDetails
 * held at that moment. Most helpers catch their own exceptions and fall back to an empty string,
 * zero or a log entry.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Helper.License;
using System.Configuration;
using System.IO;
using System.Net;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Data;
using System.Text;
using System.Web;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Static holder, so every field below is a single process-wide value: a write from any window
    /// is what every later reader sees.
    /// </summary>
    public static class cProgramVariableMethods
    {
        #region Global Variables
        public static bool bSilent = false;
        public static bool bCustomizedScan = false;
        public static bool bIsCountNag = false;
        public static bool bAutoLanuch = false;
        public static bool bComplete = false;
        /// <summary>
        /// Output buffer reused by StrFormatByteSize; its capacity of 11 is what the wrapper passes
        /// to the native call as the buffer length.
        /// </summary>
        public static StringBuilder sbForSize = new StringBuilder(11);

        public static string driveName = "";
        public static string SeldriveName = "";
        public static string DeviceType = "";
        public static string SelectedDriveName = "";
        public static string GetSelectedDriveName = "";
        /// <summary>
        /// Starts as Quick until a caller picks another scan type.
        /// </summary>
        public static PhotoRecoveryWPF.DataClasses.Helper.cEnums.ScanType scanType = PhotoRecoveryWPF.DataClasses.Helper.cEnums.ScanType.Quick;

        public static bool bIsStartUp = false;
        public static bool bIsStartUpNag = false;

        public static int TotalHardDiskCount = 0;
        public static int TotalCDROMCount = 0;
        public static int TotalREMOVABLECount = 0;
        public static int TotalPartiationsCount = 0;
        /// <summary>
        /// Formatted into the URL parameter templates, twice in the main one and once in the
        /// additional one.
        /// </summary>
        public const int ACTIVATION_PRODUCT_ID = 9881;
        public static bool IsRunningApplication = false;
        public static bool bIsStartUpAutoNags = false;
        public static bool bIs25PerNag = false;
        public static bool bIsPhotoRecoveryCompleted = false;
        public static bool bIsStartup_PM = false;
        /// <summary>
        /// The five track params are private and only read in this class, where they fill fixed
        /// slots in both GetURLBasicParams templates.
        /// </summary>
        private static string sTrackParam1 = string.Empty;
        private static string sTrackParam2 = string.Empty;
        private static string sTrackParam3 = string.Empty;
        private static string sTrackParam4 = string.Empty;
        private static string sTrackParam5 = string.Empty;

        /// <summary>
        /// Native Shlwapi formatter that turns a byte count into a short readable size;
        /// CharSet.Auto selects the wide-character entry point on current Windows.
        /// </summary>
        [DllImport("Shlwapi.dll", EntryPoint = "StrFormatByteSize", CharSet = CharSet.Auto)]
        public static extern long StrFormatByteSize(long fileSize, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder buffer, int bufferSize);

        /// <summary>
        /// Formats a byte count through the shared sbForSize buffer, so the returned string is a
        /// copy of whatever the native call last wrote there. For example, 1536 gives a kilobyte
        /// string such as "1.50 KB".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StrFormatByteSize(long filesize)
        {
            // The native return value is ignored; only the buffer contents are used.
            StrFormatByteSize(filesize, sbForSize, sbForSize.Capacity);
            return sbForSize.ToString();
        }

        /// <summary>
        /// NONE until a device is chosen.
        /// </summary>
        public static PhotoRecoveryWPF.DataClasses.Helper.cEnums.DeviceType SelectedDeviceType = PhotoRecoveryWPF.DataClasses.Helper.cEnums.DeviceType.NONE;

        internal static List<string> lstItems = new List<string>();
        // The program's command-line arguments, lower-cased (App_Startup and the second-instance handler add to it).
        public static List<string> oIFscyF34 = new List<string>();
        public static Queue<string> oScheduleQueue = new Queue<string>();
        /// <summary>
        /// Replaced as a whole, not appended to, each time LoadSupportModule runs.
        /// </summary>
        public static List<string> DeviceModels = new List<string>();
        // The download page and the user-name value name are not in the code.
        public static string sUrlADR = string.Empty;
        public const string USERNAME = "";
        /// <summary>
        /// Holds the same value as cGlobal.cRegDetails.IsRegistered after each
        /// LoadRegistrationDetails run that gets this far.
        /// </summary>
        public static bool isRegister = false;
        public static DataTable dtResults = new DataTable();
        #endregion
        #region Activation
        /// <summary>
        /// Entry point for refreshing licence state. It logs anything that escapes
        /// LoadRegistrationDetails, such as a failure in the cRegistrySettings constructor, which
        /// runs outside that method's own try, so callers never see an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckRegistration()
        {

            try
            {
                LoadRegistrationDetails();
            }
            catch (Exception ex)
            {
                // The log text is a fixed prefix followed by the full exception, including its
                // stack trace.
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4584) + ex);
            }
        }
        /// <summary>
        /// Called after a key is installed: reloads the licence state and hands it to the listed
        /// photos, so the footer and the recover gates see the new state without a restart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetRecoveryScaning()
        {
            // Must run before the loop so each image copies the freshly loaded IsRegistered rather
            // than the previous value.
            CheckRegistration();
            // An empty PRImageList makes this a no-op.
            foreach (PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList item in cGlobal.PRImageList)
            {
                item.IsRegister = cGlobal.cRegDetails.IsRegistered;
            }
        }

        /// <summary>
        /// Fills cGlobal.cRegDetails from cArmadilloHelper, copies IsRegistered into isRegister,
        /// logs a summary and then persists the state through SetRegistartionSettings. An exception
        /// from any step is logged and the remaining steps are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LoadRegistrationDetails()
        {
            // Created outside the try, so a failure here propagates to the caller instead of being
            // logged here.
            cRegistrySettings objRegistrySettings = new cRegistrySettings();
            bool result = false;
            try
            {
                var program = new cArmadilloHelper();

                // These assignments run in order. If a later call throws, the earlier fields
                // already hold new values while the rest keep their old ones.
                cGlobal.cRegDetails.IsRegistered = program.IsRegistered();
                cGlobal.cRegDetails.DaysLeft = program.DaysLeft();
                cGlobal.cRegDetails.IsExpired = program.Expired();
                cGlobal.cRegDetails.Key = program.UserKey();

                // Set only after IsRegistered has been read, so the two agree whenever this line
                // is reached.
                isRegister = cGlobal.cRegDetails.IsRegistered;

                // The key is logged as a fixed mask instead of its value; DaysInstalled appears
                // only in this log line and is not stored.
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4642), "****", cGlobal.cRegDetails.IsRegistered, cGlobal.cRegDetails.DaysLeft, program.DaysInstalled(), cGlobal.cRegDetails.IsExpired));
                // Runs last, once cRegDetails holds the new values, and is skipped when any
                // earlier call throws.
                objRegistrySettings.SetRegistartionSettings();
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5022) + ex);
            }
            return result;
        }

        /// <summary>
        /// Reads the machine's model names, which MainWindow checks before it records the install
        /// date and the hardware hash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadSupportModule()
        {
            // Queries WMI with the HHash computer-system query for the "Model" property. There is
            // no try here, so a WMI failure reaches the caller and DeviceModels keeps its previous
            // list.
            DeviceModels = HardwareQuery.WmiHelper.QueryWmi(PhotoRecovery.DataClasses.Helper.Utility.HHash.query_ComputerSystem, new List<string> { "Model" });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUserAppDataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                // Registry.SetValue creates the key if it is missing. Failures such as denied
                // access are logged rather than thrown.
                Registry.SetValue(cGlobal.VersionIndependentRegKey, name, value, kind);
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5092) + ex);
            }
        }

        #endregion

        #region Get UTM
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long ConvertIPToLong()
        {
            try
            {
                string IPPath = Path.Combine(PhotoRecoveryWPF.DataClasses.Helper.cGlobal.getCommonAppDataApplicationPath(), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5160));
                FileInfo IPInfo = new FileInfo(IPPath);
                string strIp = "";
                // With no file, strIp stays empty, TryParse fails and the method returns 0.
                if (IPInfo.Exists)
                {
                    strIp = File.ReadAllText(IPPath);
                }
                IPPath = null;
                IPAddress ip;
                if (IPAddress.TryParse(strIp, out ip))
                {
                    byte[] bytes = ip.GetAddressBytes();
                    // Each byte is widened to long before shifting. An int shift of a first byte
                    // of 128 or more would go negative; the long keeps 192<<24 as 3221225472.
                    return (long)bytes[0] << 24 |
                           (long)bytes[1] << 16 |
                           (long)bytes[2] << 8 |
                           bytes[3];
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // Errors return the same 0 as a missing file, so callers cannot tell the two
                // apart.
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetUserAppDataRegistryValue(string name, object value)
        {
            // Registry.GetValue returns the supplied default when the value name is missing and
            // null when the key itself does not exist.
            return Registry.GetValue(cGlobal.VersionIndependentRegKey, name, value);
        }

        /// <summary>
        /// Builds the shared parameter tail used by every combineUrl variant by filling an
        /// app-settings template, and as a side effect refreshes ADDITIONAL_PARAM_FROM_APP and the
        /// current language code. On any exception it returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetURLBasicParams()
        {
            string url = "";
            try
            {
                string nIEVersion = Convert.ToString(cGlobal.nIEVersion);
                // Side effect on shared language settings: LanguageCode is reset to the
                // lower-cased NameAbbv before it is formatted below.
                PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.LanguageCode = PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                cRegistrySettings cRegistrySettings = new cRegistrySettings();
                string strAppVersion = cGlobal.GetApplicationVersion();
                // Placeholders are positional: {0} OS name, {1} language, {2} app version, {3}
                // registered, {4} expired, {5} hardware hash, {6} packed IP, {7} install date, {8}
                // and {14} product id, {9}-{13} track params, {15} IE version, {16} .NET version,
                // {17} memory. Booleans format as "True" or "False".
                url = string.Format(Convert.ToString(ConfigurationManager.AppSettings[taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5182)]),
                       cGlobal.GetOSVersionName(),
                       cLanguageSettings.CurrentLangSettings.LanguageCode,
                       strAppVersion,
                       cGlobal.cRegDetails.IsRegistered,
                       cGlobal.cRegDetails.IsExpired,
                       cRegistrySettings.nHardwareHash,
                       ConvertIPToLong(),
                       cRegistrySettings.utmInstalledDate,
                       ACTIVATION_PRODUCT_ID,
                       sTrackParam1,
                       sTrackParam2,
                       sTrackParam3,
                       sTrackParam4,
                       sTrackParam5,
                       ACTIVATION_PRODUCT_ID,
                       nIEVersion,
                       cGlobal.GetDotNetVersion(),
                       cGlobal.GetMemoryInfo()
                       );
                // Second template without OS and language: {0} version, {1} registered, {2}
                // expired, {3} hash, {4} IP, {5} install date, {6} product id, {7}-{11} track
                // params, {12} IE, {13} .NET, {14} memory. It is not reached if the first Format
                // throws, and each call overwrites the previous value.
                cRegistrySettings.ADDITIONAL_PARAM_FROM_APP = string.Format(Convert.ToString(ConfigurationManager.AppSettings[taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5210)]),
                strAppVersion,
                cGlobal.cRegDetails.IsRegistered,
                cGlobal.cRegDetails.IsExpired,
                               
                //Install parameters
                cRegistrySettings.nHardwareHash,
                ConvertIPToLong(), 
                cRegistrySettings.utmInstalledDate,
                ACTIVATION_PRODUCT_ID,
                sTrackParam1,
                sTrackParam2,
                sTrackParam3,
                sTrackParam4,
                sTrackParam5,
                nIEVersion,
                cGlobal.GetDotNetVersion(),
                cGlobal.GetMemoryInfo()
                               );


                strAppVersion = null;
            }
            catch (Exception ex)
            {
            }

            // An empty string here means the build failed; callers still append it as is.
            return url;
        }
        /// <summary>
        /// Builds a full link from a base address by appending a separator when needed, filling a
        /// template from registry values, replacing one token, optionally adding a tracking suffix,
        /// then joining base and parameters and optionally URL-encoding the parameter part.
        /// Failures are logged and yield an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string combineUrl(string sInput, string sUTMContent = null, string sProductVersion = null, string sNagParent = null, bool bEncode = false, bool bTrackURL = false)
        {
            string sUrl = string.Empty; string strBasic = string.Empty;
            try
            {
                PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.LanguageCode = PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                // Unless the base already ends in one of the two separator strings, or a tracking
                // URL is being built, one separator is appended. The first is used when a marker
                // string is absent from the base, the second when it is present.
                if (!sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)) && !sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)) && !bTrackURL)
                {
                    if (!sInput.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5270)))
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258);
                    }
                    else
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264);
                    }
                }
                // The referrer value is read once and placed in slot {5} of whichever template is
                // used.
                string sReferrer = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5276));
                if (sUTMContent == null)
                {
                    // With no UTM content, slot {0} is empty, {1}-{4} come from the registry, {6}
                    // is the ntr_source value, {7} the country code and {8} the basic params.
                    strBasic = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5288),
                                    string.Empty, //Product version
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5600)),//ntr_source     
                                    cGlobal.GetCountryCode(), //Ctr_code
                                    GetURLBasicParams()
                                    );
                }
                else
                {
                    // With UTM content, slot {6} carries it, {7} the country code, {8} sNagParent
                    // and {9} the basic params.
                    strBasic = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5626),
                                    string.Empty, //product version
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    sUTMContent, //UTM_Content
                                    cGlobal.GetCountryCode(), //Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                }
                // The token replacement runs across the whole assembled parameter string,
                // including the GetURLBasicParams part.
                strBasic = strBasic.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5864));
                if (bTrackURL)
                {
                    // The suffix is added before encoding, so it is encoded along with the rest
                    // when bEncode is true.
                    strBasic += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5874);
                }
                // Only the parameter part is encoded; the base address is kept verbatim.
                // HttpUtility.UrlEncode turns spaces into '+'.
                sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5896), sInput, (bEncode ? System.Web.HttpUtility.UrlEncode(strBasic) : (strBasic)));

            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5912), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5978), ex.Message));
            }
            // These replacements run even after a failure. On an empty result both Contains checks
            // are false, so "" is returned.
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)); }
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)); }
            return sUrl;
        }
        /// <summary>
        /// Same flow as combineUrl, except the header and about slots get one fixed string and the
        /// uninstall slot gets utm_medium, which formats as empty when null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string combineUrlADR(string sInput, string sUTMContent = null, string sProductVersion = null, string sNagParent = null, bool bEncode = false, bool bTrackURL = false, string utm_medium = null)
        {
            string sUrl = string.Empty; string strBasic = string.Empty;
            string sUTMMedium = utm_medium;
            try
            {
                PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.LanguageCode = PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                // Same separator rule as combineUrl.
                if (!sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)) && !sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)) && !bTrackURL)
                {
                    if (!sInput.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5270)))
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258);
                    }
                    else
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264);
                    }
                }
                string sReferrer = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5276));
                if (sUTMContent == null)
                {
                    // Slot layout matches combineUrl's no-UTM template; only slots {1}-{3} differ
                    // in source.
                    strBasic = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5288),
                                    string.Empty, //Product version
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6044),//header
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6044),//about
                                    sUTMMedium,//uninstall
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5600)),//ntr_source     
                                    cGlobal.GetCountryCode(), //Ctr_code
                                    GetURLBasicParams()
                                    );
                }
                else
                {
                    // Slot layout matches combineUrl's UTM template.
                    strBasic = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5626),
                                    string.Empty, //product version
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6044),//header
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6044),//about
                                    sUTMMedium,//uninstall
                                    GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    sUTMContent, //UTM_Content
                                    cGlobal.GetCountryCode(), //Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                }
                // Same token replacement as combineUrl, applied before encoding.
                strBasic = strBasic.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5864));
                if (bTrackURL)
                {
                    strBasic += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5874);
                }
                // Only the parameter part is encoded when bEncode is true.
                sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5896), sInput, (bEncode ? System.Web.HttpUtility.UrlEncode(strBasic) : (strBasic)));

            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5912), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5978), ex.Message));
            }
            // Same post-processing as combineUrl, also applied to an empty result.
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)); }
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)); }
            return sUrl;
        }

        /// <summary>
        /// Reads a string value from the per-company application key, whose path is built from
        /// GetCompanyName and DATA_DIR_APP_NAME. A missing value returns the empty default and a
        /// missing key returns null, which Convert.ToString turns into "", so the result is never
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCommanRegistry(string nValueName)
        {
            return Convert.ToString(Registry.GetValue(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6070),cGlobal.GetCompanyName(),cGlobal.DATA_DIR_APP_NAME),
                                            nValueName, string.Empty));
        }
        /// <summary>
        /// Variant that switches on a stored installer-source value. When it is empty, the longer
        /// registry-driven templates are used; otherwise shorter templates carry installerSource in
        /// slot {1}. Unlike combineUrl, no token replacement is done, and exceptions are swallowed
        /// without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string combineUrlForIPBuild(string sInput,  string sUTMContent = null, string sNagParent = null, bool bEncode = false, bool bTrackURL = false)
        {
            string sUrl = string.Empty;
            try
            {
                PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.LanguageCode = PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                // Same separator rule as combineUrl.
                if (!sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)) && !sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)) && !bTrackURL)
                {
                    if (!sInput.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5270)))
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258);
                    }
                    else
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264);
                    }
                }
                string sReferrer = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5276));

                string installerSource = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6144));

                // GetCommanRegistry returns "" for an absent value, so this branch covers both a
                // missing and an empty installer source.
                if (string.IsNullOrEmpty(installerSource))
                {
                    if (sUTMContent == null)
                    {
                        // No UTM content: {0} empty, {1}-{4} registry values, {5} referrer, {6}
                        // ntr_source, {7} basic params, with no country code.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6170),
                                string.Empty, //Product version
                                GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                   sReferrer,
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5600)),//ntr_source                             
                                   GetURLBasicParams()
                                   );
                    }
                    else if (sUTMContent == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6360))
                    {
                        // This branch puts a fixed country string in slot {7} instead of
                        // GetCountryCode, then {8} sNagParent and {9} basic params.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6410),
                                string.Empty, //product version
                                 GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    sUTMContent,//UTM_Content
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6650),//Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                    }
                    else
                    {
                        // Other UTM content: {6} UTM content, {7} sNagParent, {8} basic params,
                        // with no country slot.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6668),
                                string.Empty, //product version
                                 GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                  sReferrer,
                                  sUTMContent,
                                  sNagParent,
                                  GetURLBasicParams()
                                  );
                    }
                }
                else
                {
                    if (sUTMContent == null)
                    {
                        // {0} empty, {1} installerSource, {2} basic params.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6886),
                                "", installerSource,
                                 GetURLBasicParams()
                                 );
                    }
                    else if (sUTMContent == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6360))
                    {
                        // {1} installerSource, {2} UTM content, {3} the same fixed country string,
                        // {4} sNagParent, {5} basic params.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6908),
                                string.Empty, //product version
                                installerSource,
                                sUTMContent,//UTM_Content
                                taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6650),//Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                    }
                    else
                    {
                        // {1} installerSource, {2} UTM content, {3} sNagParent, {4} basic params.
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7012),
                                string.Empty, //product version
                                 installerSource,
                                  sUTMContent,
                                  sNagParent,
                                  GetURLBasicParams()
                                  );
                    }
                }
                // Added before encoding, as in combineUrl.
                if (bTrackURL)
                {
                    sUrl += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5874);
                }
                // The base address stays unencoded; only the built parameter string is encoded
                // when bEncode is true.
                sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5896), sInput, (bEncode ? System.Web.HttpUtility.UrlEncode(sUrl) : (sUrl)));
                installerSource = null;
            }
            catch (Exception ex)
            {
            }
            // Runs even when the try failed, leaving an empty result unchanged.
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)); }
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)); }
            return sUrl;
        }
        
        /// <summary>
        /// Same branching and slot layouts as combineUrlForIPBuild, but the installer source comes
        /// from a different registry value name and failures are logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string combineUrlForCMPBuild(string sInput, string sUTMContent = null, string sNagParent = null, bool bEncode = false, bool bTrackURL = false)
        {
            string sUrl = string.Empty;
            try
            {
                PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.LanguageCode = PhotoRecoveryWPF.DataClasses.lang.cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                // Same separator rule as combineUrl.
                if (!sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)) && !sInput.EndsWith(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)) && !bTrackURL)
                {
                    if (!sInput.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5270)))
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258);
                    }
                    else
                    {
                        sInput += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264);
                    }
                }
                string sReferrer = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5276));
                // An empty value selects the registry-driven templates below; any non-empty value
                // selects the shorter installerSource templates.
                string installerSource = GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7094));

                if (string.IsNullOrEmpty(installerSource))
                {
                    if (sUTMContent == null)
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6170),
                                string.Empty, //Product version
                                GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                   sReferrer,
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5600)),//ntr_source                             
                                   GetURLBasicParams()
                                   );
                    }
                    else if (sUTMContent == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6360))
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6410),
                                string.Empty, //product version
                                 GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                   GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                    sReferrer,
                                    sUTMContent,//UTM_Content
                                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6650),//Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                    }
                    else
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6668),
                                string.Empty, //product version
                                 GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5498)),//header
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5522)),//about
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5550)),//uninstall
                                  GetCommanRegistry(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5574)),//nag_source
                                  sReferrer,
                                  sUTMContent,
                                  sNagParent,
                                  GetURLBasicParams()
                                  );
                    }
                }
                else
                {
                    // Short templates: installerSource replaces the header, about, uninstall, nag
                    // and referrer slots.
                    if (sUTMContent == null)
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6886),
                                "", installerSource,
                                 GetURLBasicParams()
                                 );
                    }
                    else if (sUTMContent == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6360))
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6908),
                                string.Empty, //product version
                                installerSource,
                                sUTMContent,//UTM_Content
                                taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6650),//Ctr_code
                                    sNagParent,//NAG_PARENT
                                    GetURLBasicParams()
                                    );
                    }
                    else
                    {
                        sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7012),
                                string.Empty, //product version
                                 installerSource,
                                  sUTMContent,
                                  sNagParent,
                                  GetURLBasicParams()
                                  );
                    }
                }
                // Added before encoding, so it is encoded too when bEncode is true.
                if (bTrackURL)
                {
                    sUrl += taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5874);
                }
                // Only the parameter part is encoded; the base address is kept verbatim.
                sUrl = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5896), sInput, (bEncode ? System.Web.HttpUtility.UrlEncode(sUrl) : (sUrl)));
                installerSource = null;
            }
            catch (Exception ex)
            {
                // Logs only the exception message, not the stack trace, then falls through to
                // return the empty sUrl.
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7126), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5978), ex.Message));
            }
            // Same post-processing as the other builders; an empty result passes through
            // unchanged.
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6028), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5258)); }
            if (sUrl.Contains(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036))) { sUrl = sUrl.Replace(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(6036), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(5264)); }
            return sUrl;
        }
        #endregion
    }
}
