/*
 * Holds the program-wide state and helpers that the recovery views share: static lists and flags
 * for scan, results and recovery, registry readers and writers, SQLite query builders, and file,
 * date, text and font utilities. Filter queries start in BuildFilterConditions, which rereads the
 * filter settings on every call and turns them into one WHERE fragment for Image_Tb and one for
 * ScanImage_Tb. The public query getters fall back to an unfiltered query when that fragment is
 * empty, and GetCountFromQuery runs a query on a fresh cData and reads its first cell. Most
 * registry-backed properties read once and cache any non-empty value. Static fields initialize in
 * textual order, so derived names copy DATA_DIR_APP_NAME as it stands at that moment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Text;
using System.Data;
using System.Reflection;
using PhotoRecoveryWPF.DataClasses.lang;

using System.Drawing.Imaging;

using PhotoRecoveryWPF.CustomizedControl;
using System.Linq;

using System.Runtime.CompilerServices;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// Almost everything is static and reached through the type. The few instance members, such as
    /// CheckDiskSpace and RecoverImageCount, need a cGlobal object.
    /// </summary>
    public class cGlobal
    {

        #region Object Type


        /// <summary>
        /// Registration state shared by the whole process. Nothing shown here saves it, so the
        /// values last only until the process ends or code resets them.
        /// </summary>
        public static class cRegDetails
        {
            public static bool IsRegistered { get; set; }
            public static long DaysLeft { get; set; }
            public static bool IsExpired { get; set; }
            public static string Key { get; set; }
            public static int TrialCleanItemCount { get; set; }
            /// <summary>
            /// Starts as ONLINE_ACTIVATION_NEEDED, and any other status has to be assigned
            /// explicitly.
            /// </summary>
            public static cEnums.ACTIVATION_STATUS App_Activation_Status { get; set; } = cEnums.ACTIVATION_STATUS.ONLINE_ACTIVATION_NEEDED;
        }

        // The promoted program the recovery view looks for under Program Files; its path is not in the code.
        public static class FilesDownload
        {
            public static string SoftPath = string.Empty;
        }

        #endregion

        #region Enums
        /// <summary>
        /// Chooses what the filter query builders select: the matching rows (All), their number
        /// (Count) or the sum of their ImageSize (Sum).
        /// </summary>
        public enum FilterBasedType
        {
            All,
            Count,
            Sum
        }
        /// <summary>
        /// Numbered from 1. FilterResults maps each value to one extension list, and any value
        /// outside 1 to 5 falls back to AllFiles.
        /// </summary>
        public enum eFilterType
        {
            AllFiles = 1,
            CommonFiles = 2,
            RawFiles = 3,
            DigitalCam = 4,
            PhotoFiles = 5,
        }

        public enum eBackWorkerType
        {
            Scan = 1,
            Recover = 2,
        }

        public enum eSelectMenu
        {
            home = 1,
            Scan = 2,
            Results = 3,
            Recover = 4,
            Setting = 5,
            Help = 6,
            Register = 7,
            About = 8
        }

        public enum eSettings
        {
            sizeSmaller = 1,
            BelowHW = 2,
            MaxSize = 3,
            commonPhoto = 4,
            RAWFile = 5,
            ModernPhoto=6,
            RareFile=7,
        }
        /// <summary>
        /// The units TryGetSizeInBytes converts, each 1024 times the one before: 1 KB is 1024
        /// bytes, 1 MB is 1048576 and 1 GB is 1073741824.
        /// </summary>
        public enum ByteMeasurment
        {
            Bytes,
            KB,
            MB,
            GB
        }

        public enum eCheckForUpdateType
        {
            Check_All_Servers = 0,
            Check_Primary_Server = 1,
            Check_Alternate_Server_1 = 2,
            Check_Alternate_Server_2 = 3
        }
        #endregion

        #region Fields

        /// <summary>
        /// The hidden-string accessor under the name the MainWindow pieces use (cGlobal.resFile.QcESjueEjB).
        /// </summary>
        public sealed class resFile : taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou
        {
        }

        public const string AppInstallUrlFireDate = @"AppInstallUrlFireDate";
        /// <summary>
        /// GetProductNameFromDesc and every registry path builder read this field, so it names both
        /// the Software sub-key and the application data folder. The fields that copy it
        /// (Application_FolderPath, AppFileName1 to 3 and UPDATE_DIR_APP_NAME) take its value once,
        /// when the type initializes. Assigning it later changes the registry paths but not those
        /// copies.
        /// </summary>
        public static string DATA_DIR_APP_NAME = "CydaLix";
        /// <summary>
        /// Read once when the type is first used, with a dot as the decimal separator whatever the
        /// locale. A registry string that does not parse as a double throws inside the type
        /// initializer.
        /// </summary>
        internal static double ShowRegisterPageNagHours = Convert.ToDouble(cProgramVariableMethods.GetUserAppDataRegistryValue(@"ShowRegisterPageNagHours", @"24.0"), CultureInfo.InvariantCulture);
        /// <summary>
        /// Parsed the same way as ShowRegisterPageNagHours; NagIntervalMinutes turns it into
        /// minutes.
        /// </summary>
        internal static double ShowRegisterPageNagFrequencyInHours = Convert.ToDouble(cProgramVariableMethods.GetUserAppDataRegistryValue(@"ShowRegisterPageNagFrequencyInHours", @"24.0"), CultureInfo.InvariantCulture);

        /// <summary>
        /// Image lists shared by the result views. An ObservableCollection raises CollectionChanged
        /// on each add, remove or clear, so any view bound to one of these lists updates with it.
        /// </summary>
        public static ObservableCollection<PhotoRecoveryImageList> PRImageList = new ObservableCollection<PhotoRecoveryImageList>();
        public static ObservableCollection<PhotoRecoveryImageList> PRImageListLast = new ObservableCollection<PhotoRecoveryImageList>();
        public static ObservableCollection<PhotoRecoveryImageList> PRImageAvailableList = new ObservableCollection<PhotoRecoveryImageList>();
        public static ObservableCollection<PhotoRecoveryImageList> PRImageFullyList = new ObservableCollection<PhotoRecoveryImageList>();
        public static ObservableCollection<PhotoRecoveryImageList> PRImageTempList = new ObservableCollection<PhotoRecoveryImageList>();
        /// <summary>
        /// Decides where DateofFirstInstall, GetulpReferrer and GetsbReferrer look: with
        /// NL_ONE_TIME_EMAIL_REGISTER they skip the GetCurrentRegistryValue lookup.
        /// </summary>
        internal static cEnums.eSetupType setupType = cEnums.eSetupType.Normal;
        internal static bool _setupPause = false;
        internal static bool DRrequested = false;
        internal static int _SetupPauseStep = 0;
        internal static bool RequestForceShutdown = false;
        internal static bool _restartApplication = false;
        internal static cIniFile oIniFile = null;
        internal static cIniFile oLangIniFile = null;
        internal static bool _offercontinue = false;
        internal static string ReqReferer = string.Empty;
        internal static Dictionary<string, string> QuoteDetails = new Dictionary<string, string>();
        internal static Dictionary<string, KeyValuePair<string, string>> FileDetailsList = new Dictionary<string, KeyValuePair<string, string>>();
        /// <summary>
        /// Built once when the type initializes, as a backslash, the company, a backslash, the
        /// product and a final backslash. getSaveLocationFile pastes it between the local
        /// application data folder and a date folder without adding separators of its own.
        /// </summary>
        public static string Application_FolderPath = "\\" + GetCompanyName() + "\\" + GetProductNameFromDesc() + "\\";
        /// <summary>
        /// The scan history database file in the folder that cUtils.getAppDataApplicationPath
        /// returns. It is computed once, at type initialization.
        /// </summary>
        public static string FILE_PATH = System.IO.Path.Combine(cUtils.getAppDataApplicationPath(), @"Scanned History_New.db");
        public static long TotalNoofRecoverImage = 0;
        public static long TotalNoofRecoverSize = 0;
        public static bool bOnlyScan25Per = true;
        /// <summary>
        /// DriveType value 0 is Unknown, and it stays so until a drive is chosen.
        /// </summary>
        public static System.IO.DriveType selectedDriveType = 0;
        public static cEnums.ScanType ScanType = cEnums.ScanType.Quick;
        public static int IndexDrive = 0;
        /// <summary>
        /// This is display text, not an extension list. FilterResults returns it for AllFiles, and
        /// BuildFilterConditions then adds no extension clause at all.
        /// </summary>
        public static string AllPhotos = "All Photos & Files";
        /// <summary>
        /// Page size: SGetArchiveFilesLast returns at most this many of the newest rows.
        /// </summary>
        public static int TotalShowItemCount = 25;
        public static int TotalOpenPages = 0;
        public static bool isNotFound = false;

        /// <summary>
        /// The extension lists are upper-case, comma-separated and have no dots.
        /// BuildFilterConditions lower-cases both the list and the stored extension before
        /// comparing, so case never matters, and a repeated entry only repeats a token that already
        /// matches.
        /// </summary>
        public static string CommonPhotos = "JPEG,JPG,PNG,BMP,TIF,TIFF,TGA,WMF,GIF,PNG";
        public static string DigitalRawPhotos = "CR2,CRW,ERF,DCR,KDC,DNG,MRW,NEF,NRW,ORF,PEF,RAF,RAW,RW2,RWL,SR2,SRF," +
                                                "3FR,ARI,BAY,CAP,CAP,CINE,CINE,CR3,DC2,DC2,DC3,DC4,DCS,EIP,EIP,FFF,FFF,FFF," +
                                                "FFF,GRAY,IA,IA,IARW,IIQ,IIQ,IMG,IMG,IMU,IMU,IPL,KC2,KC2,KC3,KC3,KC4,KC5,KC6,KC7+,KC7," +
                                                "KDC,KDC,LFP,LFP,MEF,MEF,MFQ,MFQ,MOS,MOS,MOS,NKSC,OBM,OBM,ORF,ORF,ORF," +
                                                "PEF,PXN,PXN,RAW,RAW,SC1,SC1,SC2,SC2,SC3,SC3,STI,STI,THM,THM,TIF,TIF,TIFF,TIFF,TIFF,X3F,X3F";
        public static string DigitalCamAndFilePhotos = "360,ACR,AI,A,ANA,APNG,AWP,AWI,ARTWORK,BMP,CAL,CAL,CALS,BPG,CD5,CD7,CDR,CDR,CF2,CIS,CLIP,CGM,$BQ,CPT,CVS,DCM,DIB,DJVU,DD,DNG,DPX,DN,DWG,DWG,DXF,DXF,EPS,EPSF,EPSI,EPS,EXR,F1X,F2X,FAMAS,FDRAW,FIF," +
                                                         "FITS,FITS,FL,FLIF,FMM,FPG,FS,FXG,G3,GEM,GIF,GIF,HD,HDR,HDP,HPGL,HRZ,IAX,IFF,ILBM,ILBM,IMG,INTERVISTAFTX,IPEG,IWI,JFIF,JP,J2K,JD,JXL,JXL,JPG,JPEG,JPGE,JPE,JPEGXR,JPM,JPM,JPC,KDC,KIC,KDC,KFX,KPG,KKRA,KTG,LWF,LBM,LM,LWI," +
                                                         "MAX,MBM,MIFF,MIFF,MPCT,MPCT,MPO,MSP,N,NIWI,NRW,ODG,ORA,OFR,OTA,PAM,PBM,PCD,PCX,PCX,PE,PE,PGF,PIC,PICT,PICT,PICT,PIX,PLY,PLY,PNG,PNG,PNM,PNM,PBM,PBM,PRIMAP,PSD,PSB,PSD,PSD,PSF,PSMODEL,PTX,PTG,PP,PPM,PPM,PPM,QFX,R3D,RA4,RAP,RAW,RW2,RWL,RW,RRW," +
                                                         "RAS,RIS,RGBE,RGB,RGB,RLA,SAI,SCI,SCN,SCRIPT,BIM,SFS,SGF,SGI,SID,SKM,SM,SNC,SDK4,SVG,SVG,SVGZ,SVG,V,VST,SVS,TGA,TIF,TIFF,TIFF,VDA,VPP,WBM,WBMP,WBMP,WBMB,WBM,WBMP,WBMP,WDP,WEBP,WEBP,EMF,WMF,WMF,WMZ,WMF,WPG," +
                                                         "XAR,XBM,XCF,XCF,XCF,XFA,XISF,XPM,XPM,XPM,XPM,XPM,XPS,XPS,X3F,XWD,YOB,ZAI,ZIF";
        public static string PhotoFile = "ARW,G3,CR2,CR3,CRM,CWF,DCR,DEM,DIB,DNG,DRF,EIP,ERF,INSP,FRM,FFF,FM,FMT,GPR,IAF,IPX,JPG,JPE," +
                                                "JPG,MBF,MFW,MLV,MNG,MPO,MRW,MRXS,MSK,M,MVI,NEF,NRW,NSN (Nikon),ORF,PLN,PTX,PXN,R3D,RAF,RAW,RTV,SNS,SRW,SVG,SVGZ,SWF (Macromedia & Adobe Flash),TAR,TIFF,TLA,THM,VOB,VID,X3F,XMP,XBM,XPM,YUV";

        /// <summary>
        /// The registry value name IsSetingsAdded reads and writes under CommonRegistryKey.
        /// </summary>
        public const string REGSTR_SETTINGS_ADDED = @"bSettingsAdded";
        public static bool IsSettingApplied = false;
        /// <summary>
        /// Copied from DATA_DIR_APP_NAME at type initialization: a name N gives N_1, N_2 and N_3.
        /// </summary>
        internal static string AppFileName1 = DATA_DIR_APP_NAME + "_1";
        internal static string AppFileName2 = DATA_DIR_APP_NAME + "_2";
        internal static string AppFileName3 = DATA_DIR_APP_NAME + "_3";

        public const string FirstInstalledNAGCount = @"FirstInstalledNagCount";
        public const string SegrattedNAGCount = @"SegrattedNagCount";
        public const string StartupNag = @"/startupnag";
        public const string ProductMessages = @"/productmessage";
        public static List<PartiationsList> Partitionlist = new List<PartiationsList>();
        public static bool isThreeNag = true;
        public const string OfferNAGCount = @"25PerNagCount";
        public static int sFisrtInstall = 0;
        public static int nIEVersion = 0;
        public static string UpdateVersion = string.Empty;
        public const string REGSTR_APP_UTM_CID = @"utm_cid";
        public static int CountDown = 59;
        public static bool AbortPRScan = false;
        public static int CountDown1;
        public static string drive = "";
        public static string SetupFileName = @"CydaLix-Data-Recovery.exe";
        public static PhotoRecoveryImageList RecoverImageName;
        public static bool IsFoundPhotos = true;
        public static cScanSettings oScanSettings = new cScanSettings();
        public static bool isRecoveredPhotos = false;
        internal static string ScanProp = "Thumnails";
        internal static List<string> m_lstProductShortNames = new List<string>();
        /// <summary>
        /// The shared registry settings object. The nag counters, the install date and the build
        /// type helpers here all go through it.
        /// </summary>
        internal static cRegistrySettings m_oRegistrySetting = new cRegistrySettings();
        internal static List<string> ShortUrlAgainProduct;
        public string m_UserName1 = @"Activate";
        public string m_Password1 = @"PASSWORD_PLACEHOLDER";
        public const string AppInstallDate = @"AppInstallDate";
        public static bool isRegister = false;
        public static bool isPRScanning = false;
        internal static string ApplicationName = "Microsoft Security Client UI";
        internal static List<string> m_lstMyProductShortNames = new List<string>();
        internal static ulong iTempDirSize = 600;
        /// <summary>
        /// A shared DataTable of selected rows, created empty with no columns.
        /// </summary>
        public static System.Data.DataTable dtSelect_Rows = new DataTable();

        /// <summary>
        /// The flags are read and written without a lock, and volatile keeps each read from using a
        /// stale cached value.
        /// </summary>
        internal static volatile bool m_bGetProductShortNamesAndUrlsThreadStarting;
        internal static volatile bool m_bGetProductShortNamesAndUrlsThreadRunning;
        internal static volatile bool m_bGetProductShortNamesAndUrlsThreadReady;

        /// <summary>
        /// Backing caches for the lazy properties below. An empty string means not loaded yet, so
        /// an empty registry value is looked up again on every read.
        /// </summary>
        private static string m_sCur_Drive = string.Empty;
        private static string m_sFilterExtensions = string.Empty;
        /// <summary>
        /// BuildFilterConditions fills these with the raw size settings, before any unit
        /// conversion.
        /// </summary>
        private static ulong m_iMinFileSize = 0;
        private static ulong m_iMaxFileSize = 0;
        private static string m_sUserDataPath = string.Empty;
        private static string m_sResultsFilterBy = string.Empty;

        /// <summary>
        /// An instance field, unlike the static counters around it.
        /// </summary>
        public int RecoverImageCount = 0;
        internal static string m_sDir;
        /// <summary>
        /// settingWebBrowser sets this so that the emulation value is handled only once per
        /// process.
        /// </summary>
        private static volatile bool m_bBrowserEmulationSet = false;
        private static string m_sNoOfDays = string.Empty;
        private static string m_sFirstInstallationDate = string.Empty;
        private static string m_sulpReferrer = string.Empty;
        private static string m_sbReferrer = string.Empty;
        private static string m_sIECrashRefferer = string.Empty;

        internal static int iConfigValue1 = 7;
        internal static int m_g_CheckUpdateMaxRetryCounter = 3;
        internal static int m_g_DownloadMaxRetries = 3;
        internal static int g_CheckforNetworkConnectionMaxRetries = 3;
        internal static int g_CachedIniTime = 1;
        internal static int m_g_CheckUpdateEachRetryWaitingTimeInMs = 2000;
        internal static List<string> g_DownloadFiles = new List<string>();
        /// <summary>
        /// Copied from DATA_DIR_APP_NAME at type initialization.
        /// </summary>
        internal static string UPDATE_DIR_APP_NAME = DATA_DIR_APP_NAME;
        /// <summary>
        /// Recomputed on each read from the WinForms startup folder.
        /// </summary>
        internal static string TempFolderRoot { get { return Application.StartupPath; } }

        // Names of the program's logon entries and reminder tasks (Task Scheduler and Run key).
        public static string ProductCode { get { return GetProductNameFromDesc(); } }
        /// <summary>
        /// Recomputed on each read from ProductCode, so these names follow later changes to
        /// DATA_DIR_APP_NAME.
        /// </summary>
        public static string TrayNagScheduleName { get { return ProductCode + "_TrayNagSchedule"; } }
        public static string PhotoRecovery_TrayNag { get { return ProductCode + "_TrayNag"; } }
        /// <summary>
        /// The prefix from GetScheduleTaskPrefix (the product code plus an underscore) followed by
        /// a string-table entry.
        /// </summary>
        public static string TrayNagTaskName { get { return GetScheduleTaskPrefix() + StringTable.Get(2100); } }
        public static string GetScheduleTaskPrefix() { return ProductCode + "_"; }
        // Registry root of the product without hive, ending in a separator (cLanguageSettings adds Common\Language).
        internal static string lrFWMIunnm() { return VersionIndependentCommonRootRegKeyNoHive + @"\"; }
        // The switch of the reminder entry made with auto-launch on (App_Startup parses it); that entry replaces the logon entry.
        public const string ACHIEVER = "/auto";
        // The other products' logon entry names are not in the code.
        public static string SingleFileRecoveryProductUniqueProcessName = string.Empty;
        public static string StartupProductName = string.Empty;
        public static string SmartDriveRecoveryProductName = string.Empty;

        // The language values sit in the product's own key: the code names no sub-key and no marker value.
        public static string ProductRegistryKeyPath = string.Empty;
        public static string PR_UNIQUE_ID = string.Empty;
        public const string ENGLISH_LANGUAGE_CODE = "en";
        public const string AutoShowTrayNag = "AutoshowTrayNags";
        /// <summary>
        /// SQLite schema of the general settings table: an auto-increment id plus eight INTEGER
        /// columns, one of them named like AutoShowTrayNag.
        /// </summary>
        public const string SQLQueryCreateTable_Settings_General = "create table Settings_General(id INTEGER PRIMARY KEY AUTOINCREMENT, AutoScan INTEGER, AutoUpdate INTEGER, AutoLaunch INTEGER, ScanCompressedfile INTEGER, ExitOnClose INTEGER, language_pref INTEGER, AutoSendLogs INTEGER, AutoshowTrayNags INTEGER)";
        public const string SQLQuerySelect_Settings_General = "select * from Settings_General";

        public static Dictionary<string, string> dicLanguageStrings = new Dictionary<string, string>();
        /// <summary>
        /// Returns the same dictionary instance, not a copy, so a change made through either name
        /// is seen through both.
        /// </summary>
        public static Dictionary<string, string> LanguageStringCache { get { return dicLanguageStrings; } }
        internal static cIniFile oNewStringsIni = null;

        /// <summary>
        /// Converts hours to minutes: the default of 24.0 hours gives 1440 minutes.
        /// </summary>
        internal static double NagFirstIntervalMinutes { get { return ShowRegisterPageNagHours * 60; } }
        internal static double NagIntervalMinutes { get { return ShowRegisterPageNagFrequencyInHours * 60; } }
        /// <summary>
        /// The same value as NagFirstIntervalMinutes.
        /// </summary>
        internal static double NagDelayMinutes { get { return NagFirstIntervalMinutes; } }
        /// <summary>
        /// Only reads the stored count; GetTrayNagCounter is the method that raises it.
        /// </summary>
        internal static int GetTrayNagCount() { return m_oRegistrySetting.Get_FirstInstallNAGCount(); }
        // Each 25 % nag pass (one a day) counts one more; Show25PerTrayNag shows the nag above 5.
        internal static int GetNagDayCount() { int nCount = m_oRegistrySetting.Get_25PerNAGCount() + 1; m_oRegistrySetting.Set_25PerNAGCount(nCount); return nCount; }
        // The restart flag win_Settings writes after a language change.
        internal static string strRegistryValueAutoRestartApp { get { return StringTable.Get(45654); } }
        // The checkout link is not in the code.
        internal static string strLinkGoToCheckOutFull = string.Empty;
        internal static List<string> StartupArguments { get { return cProgramVariableMethods.oIFscyF34; } }
        /// <summary>
        /// Returns whatever MainWindow.MainWindowReference holds at the moment of the read.
        /// </summary>
        internal static MainWindow mw { get { return MainWindow.MainWindowReference; } }

        // Values the tracking and update links report about this machine.
        internal static string GetOSVersionName() { return Environment.OSVersion.VersionString; }
        internal static string GetDotNetVersion() { return System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription; }
        /// <summary>
        /// The GC's total available memory in whole mebibytes, by integer division: 8589934592
        /// bytes gives 8192.
        /// </summary>
        internal static string GetMemoryInfo() { return (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576).ToString(); }
        /// <summary>
        /// The two-letter code of the current region, for example US.
        /// </summary>
        internal static string GetCountryCode() { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
        /// <summary>
        /// The build type from the registry settings, as text.
        /// </summary>
        internal static string GeneralBTG() { return m_oRegistrySetting.GetBuildTypeRegistry().ToString(); }

        #region Shared view and process state
        public const string gcStrNewLineEsc = "\n";
        // Marks items the recovery database does not hold, as MainViewModel does; the alternate text is not in the code.
        public static string RecoveredStatusText { get { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104186); } }
        /// <summary>
        /// Empty unless a value is assigned at run time.
        /// </summary>
        public static string RecoveredStatusTextAlternate = string.Empty;
        public static List<string> RecoveredPhotoIds = new List<string>();
        public static List<string> mul_lang_ScanningList = new List<string>();
        public static List<string> DeviceModelList = new List<string>();
        /// <summary>
        /// The process id, taken once at type initialization.
        /// </summary>
        public static int MySystemPID = Process.GetCurrentProcess().Id;
        public static int PurchaseStatus = 0;
        public static int TotalopenfolderCount = 0;
        public static int page = 1;
        public static int CurrentPageIndex = 0;
        public static bool isRecoveryInprogress = false;
        /// <summary>
        /// IsRecoveryRunning and IsRecoveryInProgress are two names for the same
        /// isRecoveryInprogress field, so setting either one changes both.
        /// </summary>
        public static bool IsRecoveryRunning { get { return isRecoveryInprogress; } set { isRecoveryInprogress = value; } }
        public static bool IsRecoveryInProgress { get { return isRecoveryInprogress; } set { isRecoveryInprogress = value; } }
        public static System.ComponentModel.BackgroundWorker oWorkerRecovery;
        public static bool IsSelectAll = false;
        /// <summary>
        /// A read-only view of IsSelectAll.
        /// </summary>
        public static bool IsAllSelected { get { return IsSelectAll; } }
        /// <summary>
        /// A second name for AbortPRScan; both read and write the same field.
        /// </summary>
        public static bool ScanAbortedByUser { get { return AbortPRScan; } set { AbortPRScan = value; } }
        public static bool IsProcessRunning = false;
        public static bool bIsFileScanningForImages = false;
        public static bool IsVaultMode = false;
        public static bool AlreayGetsProducts = false;
        public static bool bIsPreviewLoading = false;
        public static bool bInSetPRImageList = false;
        public static bool bIsListLoading = false;
        public static bool trialCountLimit = false;
        public static bool isTestWindow = false;
        public static bool isSavedScan = false;
        public static bool isRecoverImageView = false;
        public static bool AllLoad = false;
        public static bool IsFirstTimeLoad = true;
        public static bool IsDetailViewActive = false;
        public static bool CheckDataCheckbox = false;
        public static bool IsRestoreCheckbox = false;
        public static bool Recoverall = false;
        public static bool isPRScanOver = false;
        public static bool IsDemoMode = false;
        public static bool mbAppClosing_NothingFoundInQuickScan = false;
        public static bool CancelRecovery = false;
        public static bool blnReCalculatedImageSize = false;
        public static bool isPhotoSearch = false;
        public static bool isCurrentViewSearchActive = false;
        public static bool bStartSearchingClicked = false;
        public static bool IsSelectionPending = false;
        public static bool AllPhotosRecovered = false;
        public static bool wB2WkK6FsL = false;
        public static bool MiXWOhlCLB = false;
        public static bool AlLW74mt22 = false;
        public static bool UpdateProgressDeletePhotoList = false;
        #endregion
        // Each start-up reminder pass counts one more; ShowTrayStartupNag shows the reminder above 5 and sets the count back to 1.
        internal static int GetTrayNagCounter() { int nCount = GetTrayNagCount() + 1; m_oRegistrySetting.Set_FirstInstallNAGCount(nCount); return nCount; }
        // The number of recoverable photos the reminders announce: the list DataSource has just filled.
        internal static long AvailableImageCount() { return PRImageAvailableList.Count; }
        // Clears the extras a recovery run collected before the next one starts; the program keeps none, so nothing is left to clear.
        internal static void ClearExtrasArray() { }
        // The count the trim of log.db's PhotoIDTrace is held back by from 15 on; the program keeps no such count, so it is 0.
        internal static int CTItunes() { return 0; }

        #endregion

        #region Coommon

        /// <summary>
        /// Fills a WPF save dialog's Filter with one entry per GDI+ image encoder, then an All
        /// Files entry. It returns the 1-based position of the encoder that matches the extension
        /// of the dialog's current FileName, or 0 when none matches, which is the form FilterIndex
        /// takes. Filter should be empty on entry, because the first entry is appended with no
        /// separator and the positions count from it.
        /// </summary>
        public static int GetImageEncodersList(ref Microsoft.Win32.SaveFileDialog saveFileDialogPopup)
        {
            int returnindex = 0;
            try
            {
                ImageCodecInfo[] encoders;
                // GDI+ returns one ImageCodecInfo per encoder, and the order of this array sets
                // the positions of the entries.
                encoders = ImageCodecInfo.GetImageEncoders();
                string l = string.Empty;

                // Starts at 1 because dialog filter positions count from 1.
                int i = 1;
                foreach (ImageCodecInfo codecInfo in encoders)
                {
                    // Drops the first eight characters and turns Codec into Files: a codec named
                    // Built-in BMP Codec becomes BMP Files. A name shorter than eight characters
                    // makes Substring throw, which leads to the fixed fallback filter.
                    string encoderdesc = codecInfo.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    // Each entry is the description with its patterns in brackets, a pipe, and the
                    // patterns again. The entry is joined to the existing Filter by l, which is
                    // empty only for the first encoder.
                    saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, encoderdesc, codecInfo.FilenameExtension);

                    string tt = string.Empty;

                    // The lower-cased format description chooses which extension test below
                    // applies.
                    tt = codecInfo.FormatDescription.ToLower();
                    switch (tt)
                    {

                        case "bmp":
                            {
                                // Path.GetExtension returns the dot with the extension, so
                                // photo.BMP gives .bmp after ToLower. Replace turns a wildcard
                                // extension into an empty string, which matches no case.
                                if ((".bmp" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        case "jpeg":
                            {
                                // Both .jpeg and .jpg select the JPEG encoder.
                                if ((".jpeg" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".jpg" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        case "png":
                            {
                                if ((".png" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".png" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }

                        case "gif":
                            {
                                if ((".gif" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".giff" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        default:
                            {
                                if (tt == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString())
                                    returnindex = i;

                                break;
                            }
                    }
                    // Advances for every encoder, matched or not, so i always equals the position
                    // of the current entry.
                    i++;
                    // From the second entry on, a pipe separates the entries.
                    l = @"|";
                }

                // All Files comes last, so its position is the encoder count plus 1, and the
                // method never returns that position.
                saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, @"All Files", @"*.*");
            }
            catch (Exception)
            {
                // Any failure while building replaces the whole Filter with a fixed list of six
                // entries, dropping everything appended so far. returnindex keeps whatever value
                // it held when the exception was thrown.
                saveFileDialogPopup.Filter = @"Bitmap Files (*.bmp)|*.bmp" + @"|" + @"GIF Files (*.gif)|*.gif" + @"|" +
                             @"JPEG Files (*.jpg)|*.jpg" + @"|" + @"PNG Files (*.png)|*.png" + @"|" + @"TIF Files (*.tif)|*.tif" + @"|" + @"All Files(*.*)|*.*";
            }
            return returnindex;
        }


        /// <summary>
        /// The same steps as the WPF overload, for a WinForms SaveFileDialog. Change the two bodies
        /// together so that both dialogs get the same filters.
        /// </summary>
        public static int GetImageEncodersList(ref System.Windows.Forms.SaveFileDialog saveFileDialogPopup)
        {
            int returnindex = 0;
            try
            {
                ImageCodecInfo[] encoders;
                encoders = ImageCodecInfo.GetImageEncoders();
                string l = string.Empty;

                int i = 1;
                foreach (ImageCodecInfo codecInfo in encoders)
                {
                    string encoderdesc = codecInfo.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, encoderdesc, codecInfo.FilenameExtension);

                    string tt = string.Empty;

                    tt = codecInfo.FormatDescription.ToLower();
                    switch (tt)
                    {

                        case "bmp":
                            {
                                if ((".bmp" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        case "jpeg":
                            {
                                if ((".jpeg" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".jpg" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        case "png":
                            {
                                if ((".png" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".png" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }

                        case "gif":
                            {
                                if ((".gif" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()) || (".giff" == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString()))
                                { returnindex = i; }

                                break;
                            }
                        default:
                            {
                                if (tt == System.IO.Path.GetExtension(saveFileDialogPopup.FileName).Replace(".*", "").ToLower().ToString())
                                    returnindex = i;

                                break;
                            }
                    }
                    i++;
                    l = @"|";
                }

                saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, @"All Files", @"*.*");
            }
            catch (Exception)
            {
                saveFileDialogPopup.Filter = @"Bitmap Files (*.bmp)|*.bmp" + @"|" + @"GIF Files (*.gif)|*.gif" + @"|" +
                             @"JPEG Files (*.jpg)|*.jpg" + @"|" + @"PNG Files (*.png)|*.png" + @"|" + @"TIF Files (*.tif)|*.tif" + @"|" + @"All Files(*.*)|*.*";
            }
            return returnindex;
        }

        /// <summary>
        /// Builds the same encoder filter as GetImageEncodersList but does no extension matching,
        /// so the index it returns is 0 in every case.
        /// </summary>
        public static int GetImageEncodersListIndex(System.Windows.Forms.SaveFileDialog saveFileDialogPopup, string filename)
        {
            int returnindex = 0;
            try
            {
                ImageCodecInfo[] encoders;
                encoders = ImageCodecInfo.GetImageEncoders();
                string l = string.Empty;

                foreach (ImageCodecInfo codecInfo in encoders)
                {
                    string encoderdesc = codecInfo.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, encoderdesc, codecInfo.FilenameExtension);
                    l = @"|";
                }
                saveFileDialogPopup.Filter = String.Format(@"{0}{1}{2} ({3})|{3}", saveFileDialogPopup.Filter, l, @"All Files", @"*.*");
            }
            catch (Exception)
            {
                saveFileDialogPopup.Filter = @"Bitmap Files (*.bmp)|*.bmp" + @"|" + @"GIF Files (*.gif)|*.gif" + @"|" +
                             @"JPEG Files (*.jpg)|*.jpg" + @"|" + @"PNG Files (*.png)|*.png" + @"|" + @"TIF Files (*.tif)|*.tif" + @"|" + @"All Files(*.*)|*.*";
            }
            return returnindex;
        }

        public static string GetCopyrightDetails()
        {
            return ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute), true)).Copyright;
        }

        /// <summary>
        /// Stores the chosen list in m_sFilterExtensions as well as returning it, so each call
        /// overwrites that shared field. BuildFilterConditions uses the returned value, not the
        /// field.
        /// </summary>
        public static string FilterResults(eFilterType type)
        {
            try
            {
                switch (type)
                {
                    case eFilterType.AllFiles:
                        m_sFilterExtensions = AllPhotos;
                        break;
                    case eFilterType.CommonFiles:
                        m_sFilterExtensions = CommonPhotos;
                        break;
                    case eFilterType.RawFiles:
                        m_sFilterExtensions = DigitalRawPhotos;
                        break;
                    case eFilterType.DigitalCam:
                        m_sFilterExtensions = DigitalCamAndFilePhotos;
                        break;
                    case eFilterType.PhotoFiles:
                        m_sFilterExtensions = PhotoFile;
                        break;
                    default:
                        // An undefined enum value, such as (eFilterType)9, also ends here.
                        m_sFilterExtensions = AllPhotos;
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to {0} Error: {1}", "FilterResults", ex.Message));
            }
            return m_sFilterExtensions;
        }

        /// <summary>
        /// Removes repeated characters and keeps the first occurrence of each in order, so "aabca"
        /// gives "abc". It works on single characters, not on comma-separated items. Null input
        /// throws.
        /// </summary>
        public static string RemoveDuplicates(string input)
        {
            return new string(input.ToCharArray().Distinct().ToArray());
        }

        /// <summary>
        /// Lower-cases the input first, then keeps the first of each group of equal items:
        /// "JPG,png,jpg" gives "jpg,png". An empty item survives once, so "a,,b," gives "a,,b".
        /// </summary>
        public static string RemoveDuplicatesCommaSeparate(string input)
        {
            string[] items = input.ToLower().Split(new char[] { ',' }).Distinct().ToArray();
            return string.Join(",", items);
        }

        /// <summary>
        /// Returns true only when the drive that holds location has strictly more than size bytes
        /// free for the current user. Any failure, such as a relative path whose root is empty,
        /// returns false. Both the start and the end are logged.
        /// </summary>
        public bool CheckDiskSpace(string location, double size)
        {
            cUtils.WriteToFile("CheckDiskSpace started");
            try
            {
                // Path.GetPathRoot keeps only the root, so D:\Photos\a.jpg gives D:\.
                return new DriveInfo(System.IO.Path.GetPathRoot(location)).AvailableFreeSpace > size;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("CheckDiskSpace failed: " + ex);
                return false;
            }
            finally
            {
                cUtils.WriteToFile("CheckDiskSpace finished");
            }
        }

        #endregion

        #region Filter queries

        /// <summary>
        /// Converts a size to bytes with 1024-based units, for example 5 MB gives 5 * 1048576 =
        /// 5242880. Returns false for any unit without a case.
        /// </summary>
        private static bool TryGetSizeInBytes(ulong size, ByteMeasurment unit, out ulong sizeInBytes)
        {
            switch (unit)
            {
                case ByteMeasurment.Bytes:
                    sizeInBytes = size;
                    return true;
                case ByteMeasurment.KB:
                    sizeInBytes = size * 1024ul;
                    return true;
                case ByteMeasurment.MB:
                    sizeInBytes = size * 1048576ul;
                    return true;
                case ByteMeasurment.GB:
                    sizeInBytes = size * 1073741824ul;
                    return true;
                default:
                    sizeInBytes = 0ul;
                    return false;
            }
        }

        private static void BuildFilterConditions(out string imageCondition, out string scanCondition)
        {
            // The seven switches are read once per call, so a settings change applies to the next
            // query that is built.
            bool bSizeSmaller = Settings.RegistrySettings.Flag1Enabled;
            bool bBelowHW = Settings.RegistrySettings.Flag3Enabled;
            bool bMaxSize = Settings.RegistrySettings.Flag5Enabled;
            bool bCommonPhoto = Settings.RegistrySettings.Flag7Enabled;
            bool bRawFile = Settings.RegistrySettings.Flag8Enabled;
            bool bModernPhoto = Settings.RegistrySettings.Flag9Enabled;
            bool bRareFile = Settings.RegistrySettings.Flag10Enabled;
            List<string> imageParts = new List<string>();
            List<string> scanParts = new List<string>();
            ulong sizeInBytes;

            if (bSizeSmaller)
            {
                // The raw number is stored before conversion and then scaled by its unit: 10 with
                // KB gives the part Image_Tb.ImageSize >= 10240.
                m_iMinFileSize = Settings.RegistrySettings.SizeSetting2;
                // A unit TryGetSizeInBytes does not know returns false, so that bound is left out.
                if (TryGetSizeInBytes(m_iMinFileSize, Settings.RegistrySettings.Measurement11, out sizeInBytes))
                {
                    imageParts.Add("Image_Tb.ImageSize >= " + sizeInBytes);
                    scanParts.Add("ScanImage_Tb.ImageSize >= " + sizeInBytes);
                }
            }

            if (bMaxSize)
            {
                // The same steps for the upper bound, which is inclusive: 2 with MB keeps sizes up
                // to 2097152 bytes.
                m_iMaxFileSize = Settings.RegistrySettings.SizeSetting6;
                if (TryGetSizeInBytes(m_iMaxFileSize, Settings.RegistrySettings.Measurement12, out sizeInBytes))
                {
                    imageParts.Add("Image_Tb.ImageSize <= " + sizeInBytes);
                    scanParts.Add("ScanImage_Tb.ImageSize <= " + sizeInBytes);
                }
            }

            if (bBelowHW)
            {
                // Counter14 is used as the width limit and Counter13 as the height limit. A limit
                // of zero adds no part, so zero means unbounded.
                ulong maxWidth = Settings.RegistrySettings.Counter14;
                ulong maxHeight = Settings.RegistrySettings.Counter13;
                if (maxWidth > 0ul)
                {
                    imageParts.Add("Image_Tb.ImageWidth <= " + maxWidth);
                    scanParts.Add("ScanImage_Tb.ImageWidth <= " + maxWidth);
                }
                if (maxHeight > 0ul)
                {
                    imageParts.Add("Image_Tb.ImageHeight <= " + maxHeight);
                    scanParts.Add("ScanImage_Tb.ImageHeight <= " + maxHeight);
                }
            }

            // Cleared here, and afterwards left holding the last list that FilterResults returned.
            m_sFilterExtensions = string.Empty;
            string extensions = string.Empty;
            // Each list goes in after a comma, so two lists never run together into one token.
            if (bCommonPhoto)
            {
                // extensions always begins with a comma, as in ",JPEG,JPG,...". That leading comma
                // lets the first item match too.
                extensions += "," + FilterResults(eFilterType.CommonFiles);
            }
            if (bRawFile)
            {
                extensions += "," + FilterResults(eFilterType.RawFiles);
            }
            if (bModernPhoto)
            {
                extensions += "," + FilterResults(eFilterType.DigitalCam);
            }
            if (bRareFile)
            {
                extensions += "," + FilterResults(eFilterType.PhotoFiles);
            }
            // With no extension switch on, extensions takes the display text AllPhotos, but the
            // block below is skipped, so no extension part is added.
            if (!bCommonPhoto && !bRawFile && !bRareFile && !bModernPhoto)
            {
                extensions = FilterResults(eFilterType.AllFiles);
            }
            // The non-short-circuit | on these bools gives the same result as ||, since all four
            // are plain locals.
            if (bCommonPhoto | bRawFile | bRareFile | bModernPhoto)
            {
                // Searches for ",ext," inside the list with a trailing comma added, so only whole
                // items match. For jpg, the list ",jpeg,jpg,...,png," contains ",jpg,", while an
                // extension jp finds no ",jp," anywhere. The list is pasted into the SQL text, not
                // bound as a parameter.
                imageParts.Add("instr('" + extensions.ToLower() + ",', ',' || lower(Image_Tb.ImageExtension) || ',') > 0");
                scanParts.Add("instr('" + extensions.ToLower() + ",', ',' || lower(ScanImage_Tb.ImageExtension) || ',') > 0");
            }

            // With a 10 KB minimum and common photos on, the result is (Image_Tb.ImageSize >=
            // 10240 AND instr(...) > 0).
            imageCondition = imageParts.Count > 0 ? "(" + string.Join(" AND ", imageParts) + ")" : string.Empty;
            scanCondition = scanParts.Count > 0 ? "(" + string.Join(" AND ", scanParts) + ")" : string.Empty;
        }

        /// <summary>
        /// Returns an empty string when BuildFilterConditions gives no image condition; the callers
        /// then keep their unfiltered query.
        /// </summary>
        private static string BuildImageFilterQuery(FilterBasedType type)
        {
            string query = "";
            try
            {
                string imageCondition;
                string scanCondition;
                BuildFilterConditions(out imageCondition, out scanCondition);
                if (!string.IsNullOrEmpty(imageCondition))
                {
                    switch (type)
                    {
                        case FilterBasedType.All:
                            // A row passes when either the image row or its joined scan row meets
                            // every part. Through the LEFT JOIN, an image without a scan row has
                            // NULL scan columns, so its scan condition is NULL and only the image
                            // condition decides. An image with several scan rows comes out once
                            // per scan row. Lower-casing the whole clause also lower-cases the
                            // column names, which SQLite matches without regard to case.
                            query = "SELECT Image_Tb.* FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                        case FilterBasedType.Count:
                            // COUNT(*) counts joined rows, so it repeats an image once per scan
                            // row, as the All query does.
                            query = "SELECT COUNT(*) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                        case FilterBasedType.Sum:
                            // SUM gives NULL when no row matches; GetCountFromQuery and
                            // NoofFileSizeCount read that as 0.
                            query = "SELECT SUM(Image_Tb.ImageSize) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// The same as BuildImageFilterQuery, except that the row query uses DISTINCT, so identical
        /// joined image rows come out once. The Count and Sum texts match the non-distinct ones.
        /// </summary>
        private static string BuildDistinctImageFilterQuery(FilterBasedType type)
        {
            string query = "";
            try
            {
                string imageCondition;
                string scanCondition;
                BuildFilterConditions(out imageCondition, out scanCondition);
                if (!string.IsNullOrEmpty(imageCondition))
                {
                    switch (type)
                    {
                        case FilterBasedType.All:
                            query = "SELECT DISTINCT Image_Tb.* FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                        case FilterBasedType.Count:
                            query = "SELECT COUNT(*) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                        case FilterBasedType.Sum:
                            query = "SELECT SUM(Image_Tb.ImageSize) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR " + scanCondition.ToLower();
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// The same conditions again, with the scan condition in an extra pair of parentheses and
        /// the rows ordered by ImageId, so repeated calls see the rows in a stable order.
        /// </summary>
        private static string BuildOrderedImageFilterQuery(FilterBasedType type)
        {
            string query = "";
            try
            {
                string imageCondition;
                string scanCondition;
                BuildFilterConditions(out imageCondition, out scanCondition);
                if (!string.IsNullOrEmpty(imageCondition))
                {
                    switch (type)
                    {
                        case FilterBasedType.All:
                            query = "SELECT Image_Tb.* FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR (" + scanCondition.ToLower() + ") ORDER BY Image_Tb.ImageId";
                            break;
                        case FilterBasedType.Count:
                            query = "SELECT COUNT(*) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR (" + scanCondition.ToLower() + ") ORDER BY Image_Tb.ImageId";
                            break;
                        case FilterBasedType.Sum:
                            query = "SELECT SUM(Image_Tb.ImageSize) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE " + imageCondition.ToLower() + " OR (" + scanCondition.ToLower() + ") ORDER BY Image_Tb.ImageId";
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// A page of Image_Tb rows: limit rows after skipping offset rows, so (25, 50) gives rows
        /// 51 to 75. Without an active filter, the plain table query is used.
        /// </summary>
        internal static string GetImagePageQuery(int limit, int offset)
        {
            string query = string.Empty;
            try
            {
                query = "SELECT * FROM Image_Tb LIMIT " + limit + " OFFSET " + offset;
                try
                {
                    string filterQuery = string.Empty;
                    filterQuery = BuildImageFilterQuery(FilterBasedType.All);
                    if (!string.IsNullOrEmpty(filterQuery))
                    {
                        // The filter query has no ORDER BY, so LIMIT and OFFSET apply to the order
                        // in which SQLite returns the rows.
                        query = filterQuery + " LIMIT " + limit + " OFFSET " + offset;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// The same as GetImagePageQuery, but using the DISTINCT filter query.
        /// </summary>
        internal static string GetDistinctImagePageQuery(int limit, int offset)
        {
            string query = string.Empty;
            try
            {
                query = "SELECT DISTINCT * FROM Image_Tb LIMIT " + limit + " OFFSET " + offset;
                try
                {
                    string filterQuery = string.Empty;
                    filterQuery = BuildDistinctImageFilterQuery(FilterBasedType.All);
                    if (!string.IsNullOrEmpty(filterQuery))
                    {
                        query = filterQuery + " LIMIT " + limit + " OFFSET " + offset;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// Every Image_Tb row ordered by ImageId, or the ordered filter query when a filter is on.
        /// </summary>
        internal static string GetOrderedImageQuery()
        {
            string query = string.Empty;
            try
            {
                query = "SELECT * FROM Image_Tb ORDER BY ImageId";
                try
                {
                    string filterQuery = string.Empty;
                    filterQuery = BuildOrderedImageFilterQuery(FilterBasedType.All);
                    if (!string.IsNullOrEmpty(filterQuery))
                    {
                        query = filterQuery;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// SQL text for the number of rows the filter keeps, or for the whole table when no filter
        /// is on.
        /// </summary>
        internal static string GetFilterCountQuery()
        {
            string query = string.Empty;
            try
            {
                query = "SELECT COUNT(*) FROM Image_Tb";
                try
                {
                    string filterQuery = string.Empty;
                    filterQuery = BuildImageFilterQuery(FilterBasedType.Count);
                    if (!string.IsNullOrEmpty(filterQuery))
                    {
                        query = filterQuery;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// The total size query. Without a filter, it sums the images on drives that either have a
        /// scan record whose ScanPath starts with Manually or have a TrackSize above MainWindow.GB.
        /// With a filter, it sums the filtered rows instead and drops that drive rule.
        /// </summary>
        internal static string GetFilterSizeQuery()
        {
            string query = string.Empty;
            try
            {
                query = "SELECT SUM(ImageSize) FROM Image_Tb WHERE DriveId IN (SELECT DriveId FROM Drive_Tb WHERE DriveId IN (SELECT DriveId FROM ScanRecord_tb WHERE ScanPath LIKE 'Manually%') OR TrackSize > " + (long)MainWindow.GB + ")";
                if (!string.IsNullOrEmpty(BuildImageFilterQuery(FilterBasedType.Sum)))
                {
                    // The filter SQL is built a second time here, so the settings are read twice
                    // in one call.
                    query = BuildImageFilterQuery(FilterBasedType.Sum);
                }
            }
            catch (Exception)
            {
            }
            return query;
        }

        /// <summary>
        /// The filtered row count, or 0 when the database is missing or the query fails.
        /// </summary>
        internal static long GetFilteredImageCount()
        {
            return GetCountFromQuery(GetFilterCountQuery);
        }

        /// <summary>
        /// The row count of Image_Tb, with no filter.
        /// </summary>
        internal static long GetTotalImageCount()
        {
            return GetCountFromQuery(() => "SELECT COUNT(*) FROM Image_Tb");
        }

        /// <summary>
        /// Queries on the results table (cData.ResultsTableSql). The scan filter's image clause
        /// applies to it through the Image_Tb alias.
        /// </summary>
        private static string GetResultsQuery(string sColumns)
        {
            string imageCondition;
            string scanCondition;
            BuildFilterConditions(out imageCondition, out scanCondition);
            // PhotoRecovery is aliased as Image_Tb, so the image part of the filter, written
            // against Image_Tb columns, applies to it unchanged. The scan part plays no role here.
            return "SELECT " + sColumns + " FROM PhotoRecovery AS Image_Tb" + (string.IsNullOrEmpty(imageCondition) ? "" : " WHERE " + imageCondition.ToLower());
        }

        /// <summary>
        /// Rows StartIndex to Count of the filtered results, both counted from 1.
        /// </summary>
        internal static string SGetArchiveFiles(int StartIndex, int Count)
        {
            // Converts the 1-based inclusive range to SQL: (26, 50) gives LIMIT 25 OFFSET 25. The
            // rows are ordered by id so that pages do not overlap.
            return GetResultsQuery("*") + " ORDER BY id LIMIT " + (Count - StartIndex + 1) + " OFFSET " + (StartIndex - 1);
        }

        /// <summary>
        /// The rows a recovery of all found photos reads (RecoverFiles): Count rows from StartIndex
        /// (counted from 0), and their number.
        /// </summary>
        internal static string GetRecoverImageQuery(int StartIndex, int Count)
        {
            // Shifts a 0-based start and a count to the 1-based inclusive range that
            // SGetArchiveFiles takes: (0, 25) becomes (1, 25), which gives LIMIT 25 OFFSET 0.
            return SGetArchiveFiles(StartIndex + 1, StartIndex + Count);
        }

        internal static long GetRecoverImageCount()
        {
            // The same filtered count of the results table that GET_TOTAL_COUNT returns.
            return GET_TOTAL_COUNT();
        }

        internal static string SGetArchiveFilesCount(int StartIndex, int Count)
        {
            return GetResultsQuery("COUNT(*)");
        }

        internal static string SGetArchiveFilesLast()
        {
            // The newest results first by id, at most TotalShowItemCount rows (25 unless that
            // field is changed).
            return GetResultsQuery("*") + " ORDER BY id DESC LIMIT " + TotalShowItemCount;
        }

        internal static long GET_TOTAL_COUNT()
        {
            return GetCountFromQuery(() => GetResultsQuery("COUNT(*)"));
        }

        /// <summary>
        /// Opens a new cData for each call and builds the query only after the database has opened,
        /// so the filter settings are read at that moment. The result is the first cell of the
        /// first row, and an empty cell, which SUM over no rows gives, counts as 0. A missing
        /// database, a failed open or any exception also gives 0.
        /// </summary>
        private static long GetCountFromQuery(Func<string> queryProvider)
        {
            long totalcount = 0;
            cData oData = new cData();
            try
            {
                string selectQuery = string.Empty;
                try
                {
                    try
                    {
                        if (oData.IsExitsDBPath() && oData.OpenDatabase())
                        {
                            selectQuery = queryProvider();
                            DataTable dtResultSet = new DataTable();
                            oData.SelectData(selectQuery, ref dtResultSet);
                            if (dtResultSet != null && dtResultSet.Rows.Count > 0)
                            {
                                // A round trip through text: a SQL NULL becomes an empty string
                                // and then "0". A non-integer text throws, and the catch leaves
                                // the result at 0.
                                totalcount = Convert.ToInt64((dtResultSet.Rows[0][0].ToString() == "") ? "0" : dtResultSet.Rows[0][0].ToString());
                            }
                            if (dtResultSet != null)
                            {
                                dtResultSet.Dispose();
                                dtResultSet = null;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On failure the open connection is closed and oData is set to null, so
                        // the finally block does not close it a second time.
                        if (oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == ConnectionState.Open)
                        {
                            oData.oSQLiteConnection.Close();
                            oData.oSQLiteConnection.Dispose();
                            oData.Dispose();
                            oData = null;
                        }
                    }
                }
                finally
                {
                    // Also runs on success, and closes the connection only if it is still open.
                    if (oData != null && oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oData.oSQLiteConnection.Close();
                        oData.oSQLiteConnection.Dispose();
                        oData.Dispose();
                        oData = null;
                    }
                }
            }
            catch (Exception)
            {
            }
            return totalcount;
        }

        #endregion

        /// <summary>
        /// Returns the total bytes of the images that GetFilterSizeQuery selects, using the same
        /// open, query and close steps as GetCountFromQuery. A failed query is logged together with
        /// its SQL text. Returns 0 when nothing matches or anything fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long NoofFileSizeCount()
        {
            long totalcount = 0;
            try
            {
                string selectImageQuery = string.Empty;
                cData oData = new cData();
                {
                    try
                    {
                        if (oData.IsExitsDBPath() && oData.OpenDatabase())
                        {
                            selectImageQuery = GetFilterSizeQuery();
                            DataTable dtResultSet = new DataTable();
                            oData.SelectData(selectImageQuery, ref dtResultSet);
                            if (dtResultSet != null)
                            {
                                if (dtResultSet.Rows.Count > 0)
                                {
                                    // An empty first cell, as SUM over no rows gives, becomes 0.
                                    totalcount = Convert.ToInt64((dtResultSet.Rows[0][0].ToString() == "") ? "0" : dtResultSet.Rows[0][0].ToString());

                                }
                                dtResultSet.Dispose();
                                dtResultSet = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (oData.oSQLiteConnection != null && oData.oSQLiteConnection.State == ConnectionState.Open)
                        {
                            oData.oSQLiteConnection.Close();
                            oData.oSQLiteConnection.Dispose();
                            oData.Dispose();
                            oData = null;
                        }

                        cUtils.WriteToFile(string.Format(@"Failed to {0} Query: {1}, Error: {2}", "NoofFileSizeCount", selectImageQuery, ex.Message));
                    }
                }
            }
            catch (Exception)
            {
            }
            return totalcount;
        }

        /// <summary>
        /// The current drive from the common registry key, read on first use and then cached. The
        /// setter updates only the cache, not the registry, and an empty value sends the next read
        /// back to the registry.
        /// </summary>
        internal static string Cur_Drive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sCur_Drive))
                {
                    m_sCur_Drive = Convert.ToString(GetCommonRegistryValue("CurDrive", string.Empty));
                }
                return m_sCur_Drive;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sCur_Drive = value;
            }
        }

        /// <summary>
        /// The path from the UserData registry key, cached once it is non-empty. The setter writes
        /// only the registry, so after the getter has cached a path, later reads keep returning the
        /// cached one.
        /// </summary>
        internal static string UserDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_sUserDataPath))
                {
                    m_sUserDataPath = Convert.ToString(GetUserAppDataRegistryValue(@"UserDataPath", string.Empty));
                }
                return m_sUserDataPath;
            }
            set
            {
                SetUserAppDataRegistryValue(@"UserDataPath", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Returns the text between the first a and the first b in c. With a "&lt;", b "&gt;" and c
        /// "x&lt;ab&gt;y", the start is 1 + 1 = 2 and the length is 4 - 1 - 1 = 2, which gives
        /// "ab". If Substring throws, for example when b is missing and the length turns negative,
        /// the result is an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSubstringByString(string a, string b, string c)
        {
            string returnstring = string.Empty;
            try
            {
                returnstring = c.Substring(c.IndexOf(a) + a.Length, c.IndexOf(b) - c.IndexOf(a) - a.Length);
            }
            catch (Exception)
            {
                returnstring = "";
            }
            return returnstring;
        }
        /// <summary>
        /// Reads the common key first and the UserData key second, and keeps the first non-empty
        /// value. An empty result is looked up again on the next read. The setter changes only the
        /// cache.
        /// </summary>
        internal static string ResultsFilterBy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sResultsFilterBy))
                {
                    if (string.IsNullOrEmpty(m_sResultsFilterBy))
                    {
                        m_sResultsFilterBy = Convert.ToString(cGlobal.GetCommonRegistryValue("ResultsFilterBy", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sResultsFilterBy))
                    {
                        m_sResultsFilterBy = Convert.ToString(GetUserAppDataRegistryValue("ResultsFilterBy", string.Empty));
                    }
                }
                return m_sResultsFilterBy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sResultsFilterBy = value;
            }
        }

        #region Common function

        /// <summary>
        /// Cuts names longer than seven characters to their first seven plus "...": Photograph
        /// gives Photogr... . Null input is logged and gives an empty string.
        /// </summary>
        public static string AutoEllipsisStringValueView(string strName)
        {
            string returnvalue = string.Empty;
            try
            {
                if (strName.Length > 7)
                {
                    returnvalue = strName.Substring(0, 7) + "...";
                }
                else
                {
                    returnvalue = strName;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to AutoEllipsisStringValueView Error: {0}", ex.Message));
            }
            return returnvalue;
        }

        /// <summary>
        /// Cuts names to 25 characters with nothing appended. Shorter names come back unchanged,
        /// and null gives an empty string.
        /// </summary>
        public static string AutoEllipsisStringValueView_One(string strName)
        {
            string returnvalue = string.Empty;
            try
            {
                if (strName.Length > 25)
                {
                    returnvalue = strName.Substring(0, 25) + "";
                }
                else
                {
                    returnvalue = strName;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to AutoEllipsisStringValueView_One Error: {0}", ex.Message));
            }
            return returnvalue;
        }

        /// <summary>
        /// Builds the local application data folder, then Application_FolderPath, then the date
        /// from getCurrentUTCDate in dd-MM-yyyy form, and creates that folder if it is absent. If
        /// the date lookup fails, the date part is empty and the product folder itself is used.
        /// </summary>
        public static string getSaveLocationFile()
        {
            string folderName = string.Empty;
            try
            {
                folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + Application_FolderPath + getCurrentUTCDate();
                if (!System.IO.Directory.Exists(folderName))
                {
                    System.IO.Directory.CreateDirectory(folderName);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getSaveLocationDirectory Error: {0}", ex.Message));
            }
            return folderName;
        }

        /// <summary>
        /// The same path and steps as getSaveLocationFile.
        /// </summary>
        public static string getSaveLocationDirectory()
        {
            string folderName = string.Empty;
            try
            {
                folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + Application_FolderPath + getCurrentUTCDate();
                if (!System.IO.Directory.Exists(folderName))
                {
                    System.IO.Directory.CreateDirectory(folderName);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getSaveLocationDirectory Error: {0}", ex.Message));
            }
            return folderName;
        }

        /// <summary>
        /// Creates a subfolder of DirectoryLocation named by getCurrentUTCTime, such as "Win
        /// 123456", and returns its path.
        /// </summary>
        public static string getSaveLocationDirectory(string DirectoryLocation)
        {
            string folderName = string.Empty;
            try
            {
                folderName = DirectoryLocation + @"\" + getCurrentUTCTime();
                if (!System.IO.Directory.Exists(folderName))
                {
                    System.IO.Directory.CreateDirectory(folderName);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getSaveLocationDirectory Error: {0}", ex.Message));
            }
            return folderName;
        }

        /// <summary>
        /// Deletes startLocation if it has no files and no subfolders. Otherwise it deletes each
        /// direct subfolder that is empty. It goes only one level deep, so a subfolder that holds
        /// only empty folders stays.
        /// </summary>
        public static void DeleteFilesIfEmpty(string startLocation)
        {
            try
            {


                if (System.IO.Directory.GetFiles(startLocation).Length == 0 &&
                    System.IO.Directory.GetDirectories(startLocation).Length == 0)
                {
                    System.IO.Directory.Delete(startLocation, false);
                }

                // startLocation may have been deleted just above, so its existence is checked
                // before listing it.
                if (System.IO.Directory.Exists(startLocation))
                {
                    foreach (string directory in System.IO.Directory.GetDirectories(startLocation))
                    {
                        try
                        {
                            if (System.IO.Directory.GetFiles(directory).Length == 0 &&
                                System.IO.Directory.GetDirectories(directory).Length == 0)
                            {
                                System.IO.Directory.Delete(directory, false);
                            }
                        }
                        catch
                        {
                            // A subfolder that cannot be checked or deleted is skipped after
                            // MainWindow.CleanMemory runs, and the loop goes on.
                            MainWindow.CleanMemory();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to DeleteFilesIfEmpty Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Works depth first: each subfolder is cleaned before it is tested, so a tree of only
        /// empty folders is removed from the bottom up, while startLocation itself is kept. Each
        /// recursive call catches its own errors, but an error at this level ends the loop for the
        /// remaining siblings.
        /// </summary>
        public static void DeleteDirectoriesIfEmpty(string startLocation)
        {
            try
            {
                foreach (string directory in System.IO.Directory.GetDirectories(startLocation))
                {
                    DeleteDirectoriesIfEmpty(directory);
                    if (System.IO.Directory.GetFiles(directory).Length == 0 &&
                        System.IO.Directory.GetDirectories(directory).Length == 0)
                    {
                        System.IO.Directory.Delete(directory, false);
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to DeleteDirectoriesIfEmpty Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The current UTC time converted to India Standard Time and formatted as dd-MM-yyyy. If
        /// that zone is not found, the lookup throws, and the method logs the error and returns an
        /// empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getCurrentUTCDate()
        {
            string date = string.Empty;
            try
            {
                System.DateTime dtnow = System.DateTime.UtcNow;
                System.TimeZoneInfo indiatime = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                date = System.TimeZoneInfo.ConvertTimeFromUtc(dtnow, indiatime).ToString("dd-MM-yyyy");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getCurrentUTCDate Error: {0}", ex.Message));
            }
            return date;
        }

        public static string getCurrentUTCDateTime()
        {
            string datetime = string.Empty;
            try
            {
                System.DateTime dtnow = System.DateTime.UtcNow;
                System.TimeZoneInfo indiatime = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The date and the 12-hour time with AM or PM in India Standard Time, then a space
                // and six fraction-of-second digits taken from the local clock in a separate read.
                datetime = System.TimeZoneInfo.ConvertTimeFromUtc(dtnow, indiatime).ToString("yyyy-MM-dd hh:mm:ss tt") + DateTime.Now.ToString(" ffffff");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getCurrentUTCDateTime Error: {0}", ex.Message));
            }
            return datetime;
        }

        /// <summary>
        /// Returns "Win", a space and the six fraction-of-second digits of the local clock, for
        /// example "Win 123456". The zone lookup affects only the failure case: if it throws, the
        /// result is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getCurrentUTCTime()
        {
            string datetime = string.Empty;
            try
            {
                System.DateTime dtnow = System.DateTime.UtcNow;
                System.TimeZoneInfo indiatime = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                datetime = "Win" + DateTime.Now.ToString(" ffffff");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to getCurrentUTCDateTime Error: {0}", ex.Message));
            }
            return datetime;
        }

        /// <summary>
        /// Works like AutoEllipsisStringValueView with the cut length given by index: ("Recovery",
        /// 4) gives Reco... . A negative index makes Substring throw, which is logged and gives an
        /// empty string.
        /// </summary>
        public static string AutoEllipsisStringValue(string strName, int index)
        {
            string returnvalue = string.Empty;
            try
            {
                if (strName.Length > index)
                {
                    returnvalue = strName.Substring(0, index) + "...";
                }
                else
                {
                    returnvalue = strName;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to AutoEllipsisStringValueView_One Error: {0}", ex.Message));
            }
            return returnvalue;
        }


        /// <summary>
        /// The Data folder under the startup folder, computed on the first read and then cached.
        /// There is no setter.
        /// </summary>
        internal static string CurDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                if (string.IsNullOrEmpty(m_sDir))
                {
                    m_sDir = System.IO.Path.Combine(Application.StartupPath, "Data");
                }
                return m_sDir;
            }
        }

        /// <summary>
        /// Registers this process's exe name under the per-user FEATURE_BROWSER_EMULATION key, so
        /// that the WebBrowser control renders in the mode of its engine version. It does this at
        /// most once per process.
        /// </summary>
        public static void settingWebBrowser()
        {
            try
            {
                if (m_bBrowserEmulationSet)
                {
                    return;
                }
                // The flag is set before the work, so a failed attempt is not retried within the
                // same process.
                m_bBrowserEmulationSet = true;

                const string feature = "FEATURE_BROWSER_EMULATION";

                int version;
                // A throwaway WebBrowser is created only to read the engine's major version.
                using (var wb = new WebBrowser())
                    version = wb.Version.Major;

                int ieValue;
                // Maps the major version to the value that is written: 10 gives 10001, and
                // anything below 8 gives 7000.
                if (version >= 11)
                    ieValue = 11001;
                else if (version == 10)
                    ieValue = 10001;
                else if (version == 9)
                    ieValue = 9999;
                else if (version == 8)
                    ieValue = 8888;
                else
                    ieValue = 7000;


                // CreateSubKey opens the key or creates it. The value is written only when none
                // exists yet for this exe name, so an existing setting is kept.
                using (var appKey = Registry.CurrentUser.CreateSubKey(
                    @"Software\Microsoft\Internet Explorer\Main\FeatureControl\" + feature,
                    RegistryKeyPermissionCheck.ReadWriteSubTree))

                    if (appKey.GetValue(Process.GetCurrentProcess().ProcessName + ".exe") == null)
                        appKey.SetValue(Process.GetCurrentProcess().ProcessName + ".exe", ieValue, RegistryValueKind.DWord);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Returns the current DATA_DIR_APP_NAME; the registry paths and ProductCode call it on
        /// every use.
        /// </summary>
        public static string GetProductNameFromDesc()
        {
            return DATA_DIR_APP_NAME;
        }

        /// <summary>
        /// The company from the executing assembly's AssemblyCompanyAttribute. It names the
        /// Software sub-key in every registry path here and the company folder in
        /// Application_FolderPath.
        /// </summary>
        public static string GetCompanyName()
        {
            return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), true)).Company;
        }

        /// <summary>
        /// Reads a value under the HKEY_CURRENT_USER Software key of the company and product, as
        /// text. Registry.GetValue gives null when the key is missing, and Convert.ToString turns
        /// that into an empty string.
        /// </summary>
        public static string GetCommanRegistry(string nValueName)
        {
            return Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + GetCompanyName() + @"\" + DATA_DIR_APP_NAME, nValueName, string.Empty));
        }

        /// <summary>
        /// The number of days since the stored install date. Both dates are parsed as dd-MM-yyyy,
        /// so the time of day drops out, and an install date ten days back gives "10". Each read
        /// also writes the result to the UserData value Days. A negative difference keeps the
        /// previous value, and a stored date in another format makes ParseExact throw out of the
        /// getter.
        /// </summary>
        internal static string DateNoOfDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!string.IsNullOrEmpty(Convert.ToString(m_oRegistrySetting.Get_AppInstallDate())))
                {
                    System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                    string f = "dd-MM-yyyy";
                    DateTime FirstSet = DateTime.ParseExact(Convert.ToString(m_oRegistrySetting.Get_AppInstallDate()), f, provider.DateTimeFormat);
                    DateTime CurSet = DateTime.ParseExact(DateTime.Now.ToString("dd-MM-yyyy"), f, provider.DateTimeFormat);
                    TimeSpan ts = CurSet - FirstSet;
                    int days = ts.Days;
                    if (days >= 0)
                    {
                        m_sNoOfDays = days.ToString();
                    }
                    f = null;
                    provider = null;
                }
                else
                {
                    m_sNoOfDays = string.Empty;
                }

                SetUserAppDataRegistryValue(@"Days", m_sNoOfDays, RegistryValueKind.String);

                return m_sNoOfDays;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The setter writes only the registry; the next read recalculates the value and
                // overwrites it.
                SetUserAppDataRegistryValue(@"Days", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Writes a value under CommonRegistryKey. Registry.SetValue creates the key if it is
        /// needed, and any failure is logged and dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCommonRegistryValue(string a, object b, RegistryValueKind c)
        {
            try
            {
                Registry.SetValue(CommonRegistryKey, a, b, c);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to Registry value set, Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Reads a value under CommonRegistryKey. A missing value gives b, a missing key gives
        /// null, and an exception gives an empty string instead of b.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommonRegistryValue(string a, object b)
        {
            try
            {
                return Registry.GetValue(CommonRegistryKey, a, b);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to Get Registry: {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// The first install date, cached once it is non-empty. GetCurrentRegistryValue is tried
        /// first unless setupType is NL_ONE_TIME_EMAIL_REGISTER, and then the common key. The
        /// setter changes only the cache.
        /// </summary>
        internal static string DateofFirstInstall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sFirstInstallationDate))
                {
                    if (setupType != cEnums.eSetupType.NL_ONE_TIME_EMAIL_REGISTER)
                        m_sFirstInstallationDate = Convert.ToString(GetCurrentRegistryValue(@"FirstInstallationDate", string.Empty));

                    if (string.IsNullOrEmpty(m_sFirstInstallationDate))
                        m_sFirstInstallationDate = Convert.ToString(GetCommonRegistryValue(@"FirstInstallationDate", string.Empty));
                }
                return m_sFirstInstallationDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sFirstInstallationDate = value;
            }
        }

        /// <summary>
        /// The same lookup as DateofFirstInstall, with the UserData key as a third source; the
        /// first non-empty value is kept.
        /// </summary>
        internal static string GetulpReferrer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sulpReferrer))
                {
                    if (setupType != cEnums.eSetupType.NL_ONE_TIME_EMAIL_REGISTER)
                    {
                        m_sulpReferrer = Convert.ToString(GetCurrentRegistryValue(@"ulpReferrer", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sulpReferrer))
                    {
                        m_sulpReferrer = Convert.ToString(GetCommonRegistryValue("ulpReferrer", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sulpReferrer))
                    {
                        m_sulpReferrer = Convert.ToString(GetUserAppDataRegistryValue("ulpReferrer", string.Empty));
                    }
                }
                return m_sulpReferrer;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sulpReferrer = value;
            }
        }

        /// <summary>
        /// The same three-step lookup, for bReferrer.
        /// </summary>
        internal static string GetsbReferrer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sbReferrer))
                {
                    if (setupType != cEnums.eSetupType.NL_ONE_TIME_EMAIL_REGISTER)
                    {
                        m_sbReferrer = Convert.ToString(GetCurrentRegistryValue(@"bReferrer", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sbReferrer))
                    {
                        m_sbReferrer = Convert.ToString(cGlobal.GetCommonRegistryValue(@"bReferrer", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sbReferrer))
                    {
                        m_sbReferrer = Convert.ToString(GetUserAppDataRegistryValue(@"bReferrer", string.Empty));
                    }

                }
                return m_sbReferrer;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sbReferrer = value;
            }
        }

        /// <summary>
        /// A three-step lookup that, unlike the other referrers, tries GetCurrentRegistryValue
        /// whatever setupType is.
        /// </summary>
        internal static string IECrashReferrer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(m_sIECrashRefferer))
                {
                    m_sIECrashRefferer = Convert.ToString(GetCurrentRegistryValue(@"IECrashReferer", string.Empty));

                    if (string.IsNullOrEmpty(m_sIECrashRefferer))
                    {
                        m_sIECrashRefferer = Convert.ToString(GetCommonRegistryValue("IECrashReferer", string.Empty));
                    }
                    if (string.IsNullOrEmpty(m_sIECrashRefferer))
                    {
                        m_sIECrashRefferer = Convert.ToString(GetUserAppDataRegistryValue(@"IECrashReferer", string.Empty));
                    }
                }
                return m_sIECrashRefferer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_sIECrashRefferer = value;
            }
        }

        /// <summary>
        /// Builds the same HKEY_CURRENT_USER path as CommonRegistryKey. A missing value gives b,
        /// and any exception gives an empty string.
        /// </summary>
        internal static object GetCurrentRegistryValue(string a, object b)
        {
            try
            {
                string currentRegistryKey = string.Format(@"HKEY_CURRENT_USER\Software\{0}\{1}", GetCompanyName(), DATA_DIR_APP_NAME);

                return Registry.GetValue(currentRegistryKey, a, b);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to GetCurrentRegistryValue  Error : {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// The full path including the hive, the form that Registry.GetValue and Registry.SetValue
        /// expect. It is rebuilt on each read, so it follows DATA_DIR_APP_NAME.
        /// </summary>
        internal static string CommonRegistryKey
        {
            get
            {
                try
                {
                    return string.Format(@"HKEY_CURRENT_USER\Software\{0}\{1}", GetCompanyName(), DATA_DIR_APP_NAME);
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("Failed to get common registry key Error: {0}", ex.Message));
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The same path without the hive, the form that opening a sub-key of Registry.CurrentUser
        /// takes.
        /// </summary>
        internal static string CommonRootRegKeyNoHive
        {
            get
            {
                return string.Format(@"Software\{0}\{1}", GetCompanyName(), DATA_DIR_APP_NAME);
            }
        }

        /// <summary>
        /// The same text as CommonRootRegKeyNoHive; lrFWMIunnm appends a trailing backslash to it.
        /// </summary>
        public static string VersionIndependentCommonRootRegKeyNoHive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return string.Format(@"Software\{0}\{1}", GetCompanyName(), DATA_DIR_APP_NAME);
            }
        }

        /// <summary>
        /// Stored as a DWORD, so true and false are written as 1 and 0 and read back through
        /// Convert.ToBoolean. A missing value or a missing key reads as false.
        /// </summary>
        public static bool IsSetingsAdded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Convert.ToBoolean(GetCommonRegistryValue(REGSTR_SETTINGS_ADDED, false));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetCommonRegistryValue(REGSTR_SETTINGS_ADDED, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// The product name followed by _CheckSum: a product named N gives N_CheckSum.
        /// </summary>
        internal static string GetCheckSumName()
        {
            return string.Format("{0}_CheckSum", GetProductNameFromDesc());
        }

        /// <summary>
        /// Copies img into a new Bitmap and clones cropArea out of it with the same pixel format.
        /// cropArea has to lie within the image, or Clone throws.
        /// </summary>
        public static System.Drawing.Image cropImage(Image img, Rectangle cropArea)
        {
            var bmpImage = new Bitmap(img);
            return bmpImage.Clone(cropArea, bmpImage.PixelFormat);
        }

        /// <summary>
        /// The file version text from AssemblyFileVersionAttribute.
        /// </summary>
        public static string GetApplicationVersion()
        {
            return ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute), true)).Version;

        }

        /// <summary>
        /// The same as GetCommonRegistryValue with a null default, so a missing value reads as
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommonRegistryValue(string a)
        {
            return GetCommonRegistryValue(a, null);
        }
        /// <summary>
        /// Application.UserAppDataPath ends in company, product and version folders. Cutting at the
        /// last backslash drops the version folder, which gives one folder shared by all versions,
        /// created here if it is absent.
        /// </summary>
        public static string getCommonAppDataApplicationPath()
        {
            string hs = System.Windows.Forms.Application.UserAppDataPath;
            hs = hs.Substring(0, hs.LastIndexOf(@"\"));

            if (!Directory.Exists(hs))
            {
                Directory.CreateDirectory(hs);
            }
            return hs;
        }



        /// <summary>
        /// The UserData sub-key under the product key, including the hive; every UserAppData and
        /// MachineWise helper builds on it.
        /// </summary>
        public static string VersionIndependentRegKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return string.Format(@"HKEY_CURRENT_USER\Software\{0}\{1}\UserData", GetCompanyName(), GetProductNameFromDesc());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string unicodeEscape(string anyString)
        {
            string str = string.Empty;
            try
            {
                str = anyString.Replace(string.Concat(@"\", "u1400"), "");
                str = str.Replace(string.Concat(@"\", "u1680"), "");
                str = str.Replace(string.Concat(@"\", "u180E"), "");
                str = str.Replace(string.Concat(@"\", "u2000"), "");
                str = str.Replace(string.Concat(@"\", "u2001"), "");
                str = str.Replace(string.Concat(@"\", "u2002"), "");
                str = str.Replace(string.Concat(@"\", "u2003"), "");
                str = str.Replace(string.Concat(@"\", "u2004"), "");
                str = str.Replace(string.Concat(@"\", "u2005"), "");
                str = str.Replace(string.Concat(@"\", "u2006"), "");
                str = str.Replace(string.Concat(@"\", "u2007"), "");
                str = str.Replace(string.Concat(@"\", "u2008"), "");
                str = str.Replace(string.Concat(@"\", "u2009"), "");
                str = str.Replace(string.Concat(@"\", "u200A"), "");
                str = str.Replace(string.Concat(@"\", "u200B"), "");
                str = str.Replace(string.Concat(@"\", "u202F"), "");
                str = str.Replace(string.Concat(@"\", "u205F"), "");
                str = str.Replace(string.Concat(@"\", "u205F"), "");
                str = str.Replace(string.Concat(@"\", "u205F"), "");
                str = str.Replace(string.Concat(@"\", "u3000"), "");
                str = str.Replace(string.Concat(@"\", "u2028"), "");
                str = str.Replace(string.Concat(@"\", "u2029"), "");
                str = str.Replace(string.Concat(@"\", "uFEFF"), "");
                str = str.Replace(string.Concat(@"\", "u0001"), "");
                str = str.Replace(string.Concat(@"\", "u0002"), "");
                str = str.Replace(string.Concat(@"\", "u0003"), "");
                str = str.Replace(string.Concat(@"\", "u0004"), "");
                str = str.Replace(string.Concat(@"\", "u0005"), "");
                str = str.Replace(string.Concat(@"\", "u0006"), "");
                str = str.Replace(string.Concat(@"\", "u0007"), "");
                str = str.Replace(string.Concat(@"\", "u0008"), "");
                str = str.Replace(string.Concat(@"\", "u0009"), "");
                str = str.Replace(string.Concat(@"\", "u000A"), "");
                str = str.Replace(string.Concat(@"\", "u000B"), "");
                str = str.Replace(string.Concat(@"\", "u000C"), "");
                str = str.Replace(string.Concat(@"\", "u000D"), "");
                str = str.Replace(string.Concat(@"\", "u000E"), "");
                str = str.Replace(string.Concat(@"\", "u000F"), "");
                str = str.Replace(string.Concat(@"\", "u0010"), "");
                str = str.Replace(string.Concat(@"\", "u0011"), "");
                str = str.Replace(string.Concat(@"\", "u0012"), "");
                str = str.Replace(string.Concat(@"\", "u0013"), "");
                str = str.Replace(string.Concat(@"\", "u0014"), "");
                str = str.Replace(string.Concat(@"\", "u0015"), "");
                str = str.Replace(string.Concat(@"\", "u0016"), "");
                str = str.Replace(string.Concat(@"\", "u0017"), "");
                str = str.Replace(string.Concat(@"\", "u0018"), "");
                str = str.Replace(string.Concat(@"\", "u0019"), "");
                str = str.Replace(string.Concat(@"\", "u001A"), "");
                str = str.Replace(string.Concat(@"\", "u001B"), "");
                str = str.Replace(string.Concat(@"\", "u001C"), "");
                str = str.Replace(string.Concat(@"\", "u001D"), "");
                str = str.Replace(string.Concat(@"\", "u001E"), "");
                str = str.Replace(string.Concat(@"\", "u001F"), "");
                str = str.Replace(string.Concat(@"\", "u007F"), "");
                str = str.Replace(string.Concat(@"\", "u0080"), "");
                str = str.Replace(string.Concat(@"\", "u0081"), "");
                str = str.Replace(string.Concat(@"\", "u0082"), "");
                str = str.Replace(string.Concat(@"\", "u0083"), "");
                str = str.Replace(string.Concat(@"\", "u0084"), "");
                str = str.Replace(string.Concat(@"\", "u0085"), "");
                str = str.Replace(string.Concat(@"\", "u0086"), "");
                str = str.Replace(string.Concat(@"\", "u0087"), "");
                str = str.Replace(string.Concat(@"\", "u0088"), "");
                str = str.Replace(string.Concat(@"\", "u0089"), "");
                str = str.Replace(string.Concat(@"\", "u008A"), "");
                str = str.Replace(string.Concat(@"\", "u008B"), "");
                str = str.Replace(string.Concat(@"\", "u008C"), "");
                str = str.Replace(string.Concat(@"\", "u008D"), "");
                str = str.Replace(string.Concat(@"\", "u008E"), "");
                str = str.Replace(string.Concat(@"\", "u008F"), "");
                str = str.Replace(string.Concat(@"\", "u0090"), "");
                str = str.Replace(string.Concat(@"\", "u0091"), "");
                str = str.Replace(string.Concat(@"\", "u0092"), "");
                str = str.Replace(string.Concat(@"\", "u0093"), "");
                str = str.Replace(string.Concat(@"\", "u0094"), "");
                str = str.Replace(string.Concat(@"\", "u0095"), "");
                str = str.Replace(string.Concat(@"\", "u0096"), "");
                str = str.Replace(string.Concat(@"\", "u0097"), "");
                str = str.Replace(string.Concat(@"\", "u0098"), "");
                str = str.Replace(string.Concat(@"\", "u0099"), "");
                str = str.Replace(string.Concat(@"\", "u009A"), "");
                str = str.Replace(string.Concat(@"\", "u009B"), "");
                str = str.Replace(string.Concat(@"\", "u009C"), "");
                str = str.Replace(string.Concat(@"\", "u009D"), "");
                str = str.Replace(string.Concat(@"\", "u009E"), "");
                str = str.Replace(string.Concat(@"\", "u009F"), "");
                str = str.Replace(string.Concat(@"\", "u00A0"), "");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(@"Failed to unicodeEscape() " + ex.Message);
            }
            return str;
        }

        /// <summary>
        /// The same hive-less path as CommonRootRegKeyNoHive.
        /// </summary>
        internal static string SettingsDataStoreRootRegKeyNoHive
        {
            get
            {
                return string.Format(@"Software\{0}\{1}", GetCompanyName(), DATA_DIR_APP_NAME);
            }
        }

        /// <summary>
        /// Reads from the UserData key. A missing value gives defaultValue, but a missing key gives
        /// null. There is no catch, so a registry error reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetUserAppDataRegistryValue(string name, object defaultValue)
        {
            return Registry.GetValue(VersionIndependentRegKey, name, defaultValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserAppDataRegistryValue(string a)
        {
            return cGlobal.GetUserAppDataRegistryValue(a, (object)null);
        }
        /// <summary>
        /// Writes to the UserData key and creates the key if it is needed. Errors reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUserAppDataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            Registry.SetValue(VersionIndependentRegKey, name, value, kind);
        }

        /// <summary>
        /// The machine-wide copy of the UserData values: the same key under HKEY_LOCAL_MACHINE.
        /// Writing there needs elevation; a failed write is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMachineWiseDataValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                Registry.SetValue(VersionIndependentRegKey.Replace("HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE"), name, value, kind);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to set machine-wide value {0}: {1}", name, ex.Message));
            }
        }

        /// <summary>
        /// Reads the HKEY_LOCAL_MACHINE copy. A missing key gives null, and a missing value or an
        /// exception gives defaultValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetMachineWiseDataValue(string name, object defaultValue)
        {
            try
            {
                return Registry.GetValue(VersionIndependentRegKey.Replace("HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE"), name, defaultValue);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to get machine-wide value {0}: {1}", name, ex.Message));
                return defaultValue;
            }
        }

        /// <summary>
        /// The font fields stay null until InitFonts runs, so it has to be called before any of
        /// them is used.
        /// </summary>
        public static string AppFont = @"Segoe UI";
        public static Font AppFontNormalSemiBold = null;
        public static Font AppFontNormalRegular = null;
        public static Font AppFontNormalBold = null;
        public static Font AppFontBigRegular = null;
        public static Font AppFontBigBold = null;
        public static Font AppFontMoreBigRegular = null;
        public static Font AppFontMoreBigBold = null;
        public static Font AppFontMoreBiggerBold = null;
        public static Font AppFontMoreBiggerRegular = null;
        public static Font AppFontSmallRegular = null;
        public static Font AppFontSmallBold = null;
        public static Font AppFontDAPTitleBold = null;
        public static Font AppFontUKTitleBold = null;
        public static Font AppFontMainBorderTitleBold = null;
        static string ScreenFontDefaultFONTNAME11 = @"Segoe UI";
        static string ScreenFontDefaultFONTNAME = @"Microsoft Sans Serif";
        public static Font gfntSegoeUI11 = null;

        /// <summary>
        /// Compares the name with every installed family name, ignoring case, and disposes the
        /// collection after the check.
        /// </summary>
        private static bool DoesFontExist(string name)
        {
            using (var fontsCollection = new InstalledFontCollection())
            {
                return fontsCollection.Families.Any(x => x.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Uses the family in ScreenFontDefaultFONTNAME11 when it is installed and the OS major
        /// version is 6 or higher, and ScreenFontDefaultFONTNAME otherwise. It then creates every
        /// shared font with its size in pixels. AppFontNormalSemiBold names its family directly and
        /// uses the regular style, so the fallback does not apply to it. Calling the method again
        /// replaces all the fonts with new objects.
        /// </summary>
        public static void InitFonts()
        {
            string ABC = ScreenFontDefaultFONTNAME11;
            if (!DoesFontExist(ScreenFontDefaultFONTNAME11))
            {
                ABC = ScreenFontDefaultFONTNAME;
            }
            // A major version below 6 forces the fallback family even when the first family is
            // installed.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                ABC = ScreenFontDefaultFONTNAME;
            }
            AppFontNormalSemiBold = new Font(@"Segoe UI", 20f, GraphicsUnit.Pixel);
            AppFontNormalRegular = new Font(ABC, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontNormalBold = new Font(ABC, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontBigRegular = new Font(ABC, 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontBigBold = new Font(ABC, 13f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontMoreBigRegular = new Font(ABC, 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontMoreBigBold = new Font(ABC, 16f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontMoreBiggerBold = new Font(ABC, 18f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontMoreBiggerRegular = new Font(ABC, 18f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontSmallRegular = new Font(ABC, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontSmallBold = new Font(ABC, 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontDAPTitleBold = new Font(ABC, 26f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI11 = new Font(ABC, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontMainBorderTitleBold = new Font(ABC, 15f, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontUKTitleBold = new Font(ABC, 22f, FontStyle.Bold, GraphicsUnit.Pixel);
        }

        #endregion
    }
}
