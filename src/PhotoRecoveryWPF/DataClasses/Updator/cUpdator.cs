/*
 * Checks remote servers for a newer application build, downloads the installer described there and
 * runs it. CheckForUpdate fetches an ini document from the configured base URLs, keeps the text in
 * LsLastUpdateCheckedStatus for reuse within cGlobal.g_CachedIniTime minutes, writes it lowercased
 * to update.ini and queues an entry in LsUpdates when the ini's Update_Version is above the
 * running version. StartDownloadUpdates passes LsUpdates through DownloadUpdates and the resumable
 * DownloadSingleUpdateWebClientRange. When attempts fail it retries, moves to another server
 * through GetDownloadServer and reruns the check without events. Progress events all carry the one
 * shared oUpdateProgressClass instance. A check has to run first, because downloading and
 * InstallDownloadedUpdate both work from the LsUpdates list that CheckForUpdate fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using System.Net.Cache;

using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecovery.DataClasses.Helper;

namespace PhotoRecoveryWPF.DataClasses.Updator
{
    /// <summary>
    ///   This class is used to update the application
    /// </summary>
    public class cUpdator
    {
        #region Private Variables
        //Product Details
        private string m_UpdateUrl; //Holds the Update URL
        /// <summary>
        /// Every CheckForUpdate call rebuilds this from ApplicationId, the product name and
        /// CurrentUpdateVersion, so a value assigned through UpdateParams lasts only until the next
        /// check. It is appended directly after each base URL when the ini is requested.
        /// </summary>
        private string m_UpdateParams;  //Holds the Update Params used in URL.e.g. ?version=4.0.06.11
        /// <summary>
        /// The constructor never assigns this, so it is zero until a caller sets
        /// CurrentUpdateVersion. Only parameters built after that assignment carry the new value.
        /// </summary>
        private uint m_CurrentUpdateVersion;  //Holds uint value of current version to check with InI for ex.10001
        
        private string m_Product;   //Holds Product name to check ex.TD to check IF|TD
        private string m_ApplicationId;  //Holds Current application version to check with url.e.g. 11.0.1.0
        private string m_MachineId;  //Holds Machine id

        private string m_CurrentVersionDate;    //Holds the current version name

        private int m_nDaysLeft;
        private string m_UpdateParamsAdvanced;
        /// <summary>
        /// Folder that holds every LocalDownloadPath. CheckForUpdate and GetDetailsFromINI create
        /// it on demand, because the download opens a FileStream at that path and needs the folder
        /// to exist.
        /// </summary>
        private string m_LocalSavePath;
        private long m_TotalSize;
        private long m_CurrentSize;
        /// <summary>
        /// The download loops read this before each file and before writing each 16 KB chunk. Once
        /// it is true they return DownloadAborted without deleting anything, so the partial file
        /// stays on disk and a later ranged request can continue it.
        /// </summary>
        private Boolean m_bStop;
        /// <summary>
        /// While this is true, the download methods sleep in 200 ms steps on the calling thread.
        /// The network response and the output file stay open until the flag is cleared.
        /// </summary>
        private Boolean m_bPause;
        private string m_DownloadToken; //Holds the token which is used in downloading the files.
        private Thread m_UpdateCheckThread;
        private int m_nUpdateCheckInterval; //Update Check interval in minutes
        /// <summary>
        /// Incremented before each file is fetched, so it is 1-based. It supplies the "n of total"
        /// value in the total-progress text.
        /// </summary>
        private int nNoOfFileDownloaded;    //Number of files handled in the current download
        private static int s_nUpdateCounter;
        private int m_nInstallDelayTime;    //Update Install Delay in minutes
        /// <summary>
        /// Reads the application version, short product name, base update URL, local save folder
        /// and download token once, and builds the basic query parameters. Collections and flags
        /// are set up before any public method uses them.
        /// </summary>
        public cUpdator()
        {
            m_DownloadToken = string.Empty;
            LsUpdates = new List<cUpdateDetails>();            
            oUtils = new cUtils();
            _RaiseEvents = true;
            LsLastUpdateCheckedStatus = new List<cUpdateAvaiableDetails>();

            m_ApplicationId = cGlobal.GetApplicationVersion();
            m_Product = oUtils.GetShortProductName();
            
            m_UpdateUrl = oUtils.GetUpdateUrl();
            // m_CurrentUpdateVersion is still zero at this point. CheckForUpdate rebuilds these
            // parameters with whatever values the caller has set by the time of the check.
            m_UpdateParams = oUtils.GetUpdateParamsBasic(m_ApplicationId, m_Product, m_CurrentUpdateVersion);
            m_LocalSavePath = oUtils.GetUpdatePath();         
            m_DownloadToken = cResourceManager.LoadString("STR_DOWNLOAD_TOKEN");          

            m_bPause = false;
            m_bStop = false;
            LsLastUpdateCheckedStatus.Clear();
        }
        #endregion
        #region Internal Classes
        /// <summary>
        /// Class to hold avaiable update detials
        /// </summary>
        public class cUpdateAvaiableDetails
        {
            /// <summary>
            /// One cached ini download: whether it succeeded, which base URL served it, its raw
            /// text and when it was fetched. LastCheckTime is what GetLastModifiedIniDetails and
            /// StartDownloadUpdates compare against cGlobal.g_CachedIniTime.
            /// </summary>
            bool m_isIniChecked;
            string m_IniFoundFromURL;
            string m_IniDetails;
            DateTime m_LastCheckTime;
            /// <summary>
            /// To check whether the ini file is checked from url or not
            /// </summary>
            public bool isIniChecked
            {
                get { return m_isIniChecked; }
                set { m_isIniChecked = value; }
            }
            /// <summary>
            /// URL From which the ini is received
            /// </summary>
            public string IniFoundFromURL
            {
                get { return m_IniFoundFromURL; }
                set { m_IniFoundFromURL = value; }
            }
            /// <summary>
            /// Ini details which downloaded from url
            /// </summary>
            public string IniDetails
            {
                get { return m_IniDetails; }
                set { m_IniDetails = value; }
            }
            /// <summary>
            /// Last Check time of Ini
            /// </summary>
            public DateTime LastCheckTime
            {
                get { return m_LastCheckTime; }
                set { m_LastCheckTime = value; }
            }
        }
        #endregion

        #region Public Variables 

        public string CurrentVersionDate
        {
            get { return m_CurrentVersionDate; }
            set { m_CurrentVersionDate = value; }
        }
        public string LocalSavePath
        {
            get { return m_LocalSavePath; }
            set { m_LocalSavePath = value; }
        }        
        public string UpdateUrl
        {
            get { return m_UpdateUrl; }
            set { m_UpdateUrl = value; }
        }
        public string UpdateParams
        {
            get { return m_UpdateParams; }
            set { m_UpdateParams = value; }
        }
        public uint CurrentUpdateVersion
        {
            get { return m_CurrentUpdateVersion; }
            set { m_CurrentUpdateVersion = value; }
        }
        public string ProductName
        {
            get { return m_Product; }
            set { m_Product = value; }
        }
        public string ApplicationId
        {
            get { return m_ApplicationId; }
            set { m_ApplicationId = value; }
        }
        public string MachineID
        {
            get { return m_MachineId; }
            set { m_MachineId = value; }
        }
        public int DaysLeft
        {
            get { return m_nDaysLeft; }
            set { m_nDaysLeft = value; }
        }        
        public string UpdateParamsAdvanced
        {
            get { return m_UpdateParamsAdvanced; }
            set { m_UpdateParamsAdvanced = value; }
        }
        /// <summary>
        /// Updates found by the last check, in download order. CheckForUpdate clears and refills
        /// it. StartDownloadUpdates and InstallDownloadedUpdate base their decisions on entry 0,
        /// and DownloadUpdates walks every entry.
        /// </summary>
        public List<cUpdateDetails> LsUpdates;
        public cUtils oUtils;
        /// <summary>
        /// A single progress object that UpdateProgress, InitializeTotalUpdateProgressBar and
        /// TotalUpdateProgress fill and pass on, and that StartDownloadUpdates reads for the
        /// finished message. Handlers receive the same instance each time, so a handler that keeps
        /// a reference sees its values change on later reports.
        /// </summary>
        public PhotoRecovery.DataClasses.Helper.cProgressArgs oUpdateProgressClass;
        /// <summary>
        /// Gates the progress, total-progress, install and final finished events. The public
        /// no-argument CheckForUpdate sets it back to true, and the silent re-check inside
        /// StartDownloadUpdates does not change it.
        /// </summary>
        public bool _RaiseEvents;
        public cPhoneNoDetails PhoneDetails;
        public Boolean Stop    {
            get { return m_bStop; }
            set { m_bStop = value; }
        }
        public Boolean Pause    {
            get { return m_bPause; }
            set { m_bPause = value; }
        }
        #endregion
        #region Events And Delegates
        public delegate void delUpdateUI(int nNumber, cEnums.eDownloadStatus enumStatus);
        /// <summary>
        /// Event to raise when updater is initialized
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="PrintInNewLine"></param>
        public delegate void delUpdateInitalized(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised at the very start of CheckForUpdate, before any network request, and only when
        /// that call's bRaiseEvents argument is true.
        /// </summary>
        public event delUpdateInitalized oShowUpdateInitializedEvent;
        /// <summary>
        /// Event to raise during updator progress
        /// </summary>
        /// <param name="oProgress"></param>
        public delegate void delUpdateProgress(cProgressArgs oProgress);
        /// <summary>
        /// Raised by the download methods for each chunk read and once after the last chunk, only
        /// while a handler is attached and _RaiseEvents is true.
        /// </summary>
        public event delUpdateProgress oShowUpdateProgress;

        /// <summary>
        /// Event to raise when all updates are initialized
        /// </summary>
        /// <param name="oProgress"></param>
        /// <param name="PrintInNewLine"></param>
        public delegate void delUpdateTotalInitialized(cProgressArgs oProgress, bool PrintInNewLine);
        /// <summary>
        /// Raised once by DownloadUpdates, after the disk-space test and before the first file,
        /// with the first update's name and "1 of N" text.
        /// </summary>
        public event delUpdateTotalInitialized oShowUpdateTotalInitializedEvent;
        /// <summary>
        /// Event to raise during total updates download
        /// </summary>
        /// <param name="oProgress"></param>
        public delegate void delUpdateTotalProgress(cProgressArgs oProgress);
        /// <summary>
        /// Raised after each file whose status is anything except DownloadError. The update count
        /// is the maximum and the number of files handled so far is the progress.
        /// </summary>
        public event delUpdateTotalProgress oShowUpdateTotalProgress;

        /// <summary>
        /// Event to raise when all updates are finished
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="PrintInNewLine"></param>
        /// <param name="bSuccess"></param>
        public delegate void delUpdateFinished(string sMessage, bool PrintInNewLine, bool bSuccess);
        /// <summary>
        /// The bSuccess argument is false when the ini check fails and true when the application is
        /// up to date. At the end of StartDownloadUpdates it carries the overall download result.
        /// DownloadUpdates also raises it on Stop without checking _RaiseEvents.
        /// </summary>
        public event delUpdateFinished oShowUpdateFinishedEvent;

        /// <summary>
        /// Event to raise during updator install process
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="PrintInNewLine"></param>
        public delegate void delUpdateInstallStatus(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised by InstallDownloadedUpdate just before it starts the installer process.
        /// </summary>
        public event delUpdateInstallStatus oShowUpdateInstallEvent;

        private delegate void delFilesReadProgress(int filesRead, int totalFiles);
        private delegate void delSetText(string text);
        private delegate void delNoArguments();

        #endregion Events And Delegates


        #region Public Functions

        /// <summary>
        /// Called when user clicks Check Update button
        /// Check For New Update
        /// </summary>
        /// <returns></returns>
        public cEnums.eUpdateStatus CheckForUpdate(bool bCheckAppUpdate=true)
        {
            // Turns events back on for a check the user starts. StartDownloadUpdates and the
            // progress helpers read the _RaiseEvents field rather than a parameter, so this
            // assignment decides whether the later download reports anything.
            _RaiseEvents = true;
            return CheckForUpdate_New(_RaiseEvents,bCheckAppUpdate);
        }

        /// <summary>
        /// Private function to check for available update. Before actual checking , the INI file will be cached , and all updator functions will
        /// work with cached ini file , rather check online again for ini
        /// </summary>
        /// <returns></returns>
        public cEnums.eUpdateStatus CheckForUpdate_New(Boolean _RaiseEvents, bool bCheckAppUpdate = true)
        {
            // The parameter named _RaiseEvents hides the field inside this method and is only
            // forwarded; the field keeps its value. Check_All_Servers is the server choice handed
            // to GetUpdateUrlCollection, unlike the single-server values that StartDownloadUpdates
            // passes on retries.
            return CheckForUpdate(_RaiseEvents, cGlobal.eCheckForUpdateType.Check_All_Servers, bCheckAppUpdate);
        }

        /// <summary>
        /// Function to get last modified ini details which is checked in last 2 minutes
        /// </summary>
        /// <returns></returns>
        public Boolean GetLastModifiedIniDetails(out string sIniDetails)
        {
            // Returns the cached ini text only while its age is under cGlobal.g_CachedIniTime
            // minutes. A stale entry is removed so the next check downloads again. Example with a
            // limit of 2: a check 90 seconds ago gives 1.5 < 2, so the text is returned with true.
            // At 3 minutes the list is cleared and false is returned. An empty list also gives
            // false with an empty string.
            sIniDetails = string.Empty;

            Boolean bFlag = false;
            try
            {
                if (LsLastUpdateCheckedStatus.Count > 0)
                {
                    if (DateTime.Now.Subtract(LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < cGlobal.g_CachedIniTime)
                    {
                        sIniDetails = LsLastUpdateCheckedStatus[0].IniDetails;
                        bFlag = true;
                    }
                    else
                    {
                        LsLastUpdateCheckedStatus.Clear();
                    }
                }

            }
            catch (Exception)
            {
            }
            return bFlag;
        }
        /// <summary>
        /// Holds at most one entry. CheckForUpdate clears it before adding, and every reader in
        /// this class looks only at index 0.
        /// </summary>
        public List<cUpdateAvaiableDetails> LsLastUpdateCheckedStatus;//Holds last updates status ,so that we can use it just after checking update

        #endregion Public Functions


        #region Private Functions
        /// <summary>
        /// Function to Get WebResponse with no cache
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public WebResponse GetResponseNoCache(Uri uri, int nTimeOutInMilliSecond)
        {
            // Uses the proxy from the scan settings, or the system default proxy when
            // LoadProxySettings returns null. The NoCacheNoStore policy makes every ini request go
            // to the network instead of a local HTTP cache. A timeout of zero or less keeps the
            // WebRequest default. GetResponse throws on connection failures and HTTP error
            // statuses, and the caller has to close the returned response.
            WebRequest req = WebRequest.Create(uri);
            req.Proxy = (IWebProxy)cGlobal.oScanSettings.LoadProxySettings() ?? WebRequest.DefaultWebProxy;
            if (nTimeOutInMilliSecond > 0)
            {
                req.Timeout = nTimeOutInMilliSecond;
            }

            HttpRequestCachePolicy noCachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            req.CachePolicy = noCachePolicy;

            WebResponse response = req.GetResponse();
            // Console diagnostic only; nothing else reads IsFromCache.
            Console.WriteLine("Is the response from the cache? {0}", response.IsFromCache);
            return response;
        }

        /// <summary>
        /// Returns a status for the caller to act on and leaves any queued update in LsUpdates. It
        /// reuses a fresh cached ini or downloads one with retries, saves it lowercased to
        /// update.ini, and compares Update_Version with the running version. When the server's
        /// version is newer it describes the installer from the application_details section. Any
        /// exception, such as a malformed version string or a non-numeric size, is logged and
        /// reported as ConnectionError.
        /// </summary>
        public cEnums.eUpdateStatus CheckForUpdate(Boolean bRaiseEvents,cGlobal.eCheckForUpdateType eCheckUpdateType, bool bCheckAppUpdate = true)
        {
            try
            {
                //Raise an event saying that updates initialized
                if ((oShowUpdateInitializedEvent != null) & bRaiseEvents)
                {
                    oShowUpdateInitializedEvent(cResourceManager.LoadString("STR_DOWNLOAD_CHECKING_UPDATE"), true);
                }

                // Cleared before anything else, so a failed or up-to-date check never leaves
                // entries from an earlier check behind for StartDownloadUpdates or
                // InstallDownloadedUpdate.
                LsUpdates.Clear();
                // Rebuilt here so that changes made to ApplicationId, ProductName or
                // CurrentUpdateVersion after construction reach the server.
                m_UpdateParams = oUtils.GetUpdateParamsBasic(m_ApplicationId, m_Product, m_CurrentUpdateVersion);
                string sIniContent = string.Empty;

                //First Colect update Urls from Ini , These urls all base url which contains located of ini files only
                List<string> LsUpdateUrls = oUtils.GetUpdateUrlCollection(eCheckUpdateType);

                // A fresh cached ini skips the network entirely, so a repeated check within the
                // cache time reuses the same text. StartDownloadUpdates clears this cache before
                // its re-checks so that those checks download again.
                Boolean bIniFound = GetLastModifiedIniDetails(out sIniContent);

                if (!bIniFound)
                {
                    //In this case (when we awre going  download ini ) , we should retry mutiple time
                    for (int i = 0; i < cGlobal.m_g_CheckUpdateMaxRetryCounter; i++)
                    {
                        //Try each ini url until one of them responds
                        foreach (string sU in LsUpdateUrls)
                        {
                            // Each pass tries the base URLs in list order with m_UpdateParams
                            // appended, and the first success ends the search. The result is
                            // cached with the URL that served it, which StartDownloadUpdates later
                            // maps back to a server type. A failed DownloadWebPage leaves
                            // exception text in sIniContent, but that text is used only after
                            // bIniFound becomes true.
                            if (DownloadWebPage(string.Format("{0}{1}", sU, m_UpdateParams), out sIniContent, false) == true)
                            {
                                LsLastUpdateCheckedStatus.Clear();
                                LsLastUpdateCheckedStatus.Add(new cUpdateAvaiableDetails()
                                {
                                    isIniChecked = true,
                                    IniFoundFromURL = sU,
                                    IniDetails = sIniContent,
                                    LastCheckTime = DateTime.Now
                                });
                                bIniFound = true;
                                break;
                            }
                        }
                        if (bIniFound)
                        {
                            break;
                        }
                        // Reached only after a pass in which every URL failed, including the last
                        // pass. With 3 retries and 2 URLs that means at most 6 requests and 3
                        // waits before ConnectionError.
                        Thread.Sleep(cGlobal.m_g_CheckUpdateEachRetryWaitingTimeInMs);
                    }
                }

                //Now we should have ini content
                if (bIniFound == false)
                {
                    //Raise an event saying that the update check failed
                    if ((oShowUpdateFinishedEvent != null) & bRaiseEvents)
                    {
                        // Returns before touching the disk, so update.ini keeps the contents
                        // written by the previous successful check.
                        oShowUpdateFinishedEvent(cResourceManager.LoadString("STR_UPDATE_ERROR_ON_CHECK"), true, false);
                    }
                    return cEnums.eUpdateStatus.ConnectionError;
                }

                // The text goes to a file because cWin32APIs reads ini values from a file path.
                // FileMode.Create truncates any earlier copy, so stale keys from an older ini
                // cannot remain.
                string sTempPathForUpdate = Path.Combine(cUtils.getAppDataApplicationPath(), "update.ini");
                FileStream iFs = new FileStream(sTempPathForUpdate, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(iFs);
                // The whole document is lowercased, including download URLs and SHA1 values.
                // CheckDownloadedUpdate therefore lowercases both sides of its hash comparison,
                // and download requests use the lowercase URL.
                sw.Write(sIniContent.ToLower());
                sw.Close();
                iFs.Close();

                int nUpdateNoProductFound = 0;

                //FOR APP UPDATES
                int.TryParse(cWin32APIs.IniReadValue("UPDATE_DETAILS", "NoUpdateFileFound", sTempPathForUpdate), out nUpdateNoProductFound);

                //Get Native application information
                string sUpdateVersion = string.Empty;
                sUpdateVersion = cWin32APIs.IniReadValue("application_details", "Update_Version", sTempPathForUpdate);
                System.Version Current_App_Version = new System.Version(cGlobal.GetApplicationVersion());
                System.Version Update_App_Version = new System.Version(string.IsNullOrEmpty(sUpdateVersion) ? "1.0.0.0" : sUpdateVersion);

                // Recorded on cGlobal even when no upgrade is queued, including when
                // bCheckAppUpdate is false.
                cGlobal.UpdateVersion = Convert.ToString(Update_App_Version);

                // With bCheckAppUpdate false the upgrade branch is skipped even for a newer server
                // version. Control then goes to the UpdateAvailable count in the else branch.
                if (Update_App_Version > Current_App_Version & bCheckAppUpdate == true)
                {
                    cUpdateDetails oProductUpdateDetails = new cUpdateDetails();
                    oProductUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue("application_details", "App_Download_URL", sTempPathForUpdate);
                    // App_Download_Size has to be an integer; an empty or non-numeric value throws
                    // and the whole check returns ConnectionError. DownloadUpdates later records
                    // this size as DownloadedSize when a file already on disk passes the hash
                    // check.
                    oProductUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("application_details", "App_Download_Size", sTempPathForUpdate));
                    oProductUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("application_details", "Update_SHA1", sTempPathForUpdate));
                    // Open_in_IE goes through Convert.ToInt32 and throws on bad text.
                    // Is_Mandatory_App_Update goes through TryParse and silently becomes 0. Both
                    // are later compared with cEnums.eFlag.TRUE. OpenInBrowser makes
                    // StartDownloadUpdates hand the URL to the shell instead of downloading it.
                    oProductUpdateDetails.OpenInBrowser = Convert.ToInt32(cWin32APIs.IniReadValue("application_details", "Open_in_IE", sTempPathForUpdate));
                    int sMandatoryUpdate = 0;
                    int.TryParse(cWin32APIs.IniReadValue("application_details", "Is_Mandatory_App_Update", sTempPathForUpdate), out sMandatoryUpdate);
                    
                    oProductUpdateDetails.IsMandatoryUpdate = sMandatoryUpdate;
                    oProductUpdateDetails.UpdateType = (int)cEnums.eUpdateType.ApplicationUpgrade;
                    oProductUpdateDetails.Secquence = 1;
                    //Make file name standard
                    string sUpdateFileDestination = oProductUpdateDetails.UpdateUrl.Substring(oProductUpdateDetails.UpdateUrl.LastIndexOf("/") + 1);

                    // Created here because the download opens a FileStream at LocalDownloadPath,
                    // which needs the folder to exist.
                    if (!Directory.Exists(m_LocalSavePath))
                    {
                        Directory.CreateDirectory(m_LocalSavePath);
                    }

                    // Example: App_Download_URL "a/b/setup.exe" gives UpdateName "setup.exe",
                    // saved inside m_LocalSavePath. A URL with no "/" is used whole as the name,
                    // because LastIndexOf returns -1 and Substring starts at 0.
                    oProductUpdateDetails.LocalDownloadPath = Path.Combine(m_LocalSavePath, sUpdateFileDestination);
                    oProductUpdateDetails.UpdateName = sUpdateFileDestination;

                    LsUpdates.Add(oProductUpdateDetails);
                    oProductUpdateDetails = null;
                }
                else
                {
                    int UpdateCount = 0;
                    // UpdateAvailable is read only when no upgrade was queued. A zero, missing or
                    // non-numeric value reports UptoDate and raises the finished event with
                    // success true.
                    int.TryParse(cWin32APIs.IniReadValue("UPDATE_DETAILS", "UpdateAvailable", sTempPathForUpdate), out UpdateCount);
                    if (UpdateCount <= 0  && LsUpdates.Count == 0)
                    {
                        //Raise an event saying that no update was found
                        if ((oShowUpdateFinishedEvent != null) & bRaiseEvents)
                        {
                            oShowUpdateFinishedEvent(cResourceManager.LoadString("STR_APP_UPDATE_NOT_FOUND"), true, true);
                        }
                        return cEnums.eUpdateStatus.UptoDate;
                    }
                }

                if (LsUpdates.Count > 0)
                {
                    // Maps the first queued entry to a status. ApplicationUpgrade gives
                    // NewAppUpdateAvailable. OutOfBand picks the browser variant when
                    // OpenInBrowser is TRUE and the mandatory variant when IsMandatoryUpdate is
                    // TRUE. Any other type gives NewUpdateAvailable.
                    if (LsUpdates[0].UpdateType == (int)cEnums.eUpdateType.ApplicationUpgrade)
                    {
                        return cEnums.eUpdateStatus.NewAppUpdateAvailable;
                    }
                    else if (LsUpdates[0].UpdateType == (int)cEnums.eUpdateType.OutOfBand)
                    {
                        if (LsUpdates[0].OpenInBrowser == (int)cEnums.eFlag.TRUE)
                        {
                            return LsUpdates[0].IsMandatoryUpdate == (int)cEnums.eFlag.TRUE ? cEnums.eUpdateStatus.NewMandatoryUpdateInBrowserUpdatesAvailable : cEnums.eUpdateStatus.NewUpdateInBrowserUpdatesAvailable;
                        }

                        return LsUpdates[0].IsMandatoryUpdate == (int)cEnums.eFlag.TRUE ? cEnums.eUpdateStatus.NewMandatoryUpdateAvailable : cEnums.eUpdateStatus.NewAppUpdateAvailable;
                    }
                    else
                    {
                        return cEnums.eUpdateStatus.NewUpdateAvailable;
                    }
                }
            }
            catch (System.Exception _oException)
            {
                // Only the exception message is written to the log, not the stack, and the caller
                // sees only ConnectionError.
                cUtils.WriteToFile(string.Format("{0} : {1}", "Check For Updates", _oException.Message));
                return cEnums.eUpdateStatus.ConnectionError;
            }
            //Everything done, no updates found
            return cEnums.eUpdateStatus.ConnectionError;
        }


        /// <summary>
        /// Function to Update telephone no.
        /// </summary>
        /// <param name="m_PhoneDetails"></param>
        /// <returns></returns>
        public Boolean UpdateTelephoneNo(cPhoneNoDetails m_PhoneDetails)
        {
            // Works out which support number to store. With none stored the default is used.
            // Otherwise the default is used unless PhoneListForUpdate maps the stored number to a
            // replacement. Example: stored X with map {X→Y} stores Y, and stored Z not in the map
            // stores the default. Writes happen only when the result is non-empty and differs from
            // the stored value; the return value says whether they happened.
            Boolean bIsChanged = false;
            try
            {
                //Customised updation is allowed only for English
                if (cLanguageSettings.CurrentLangSettings.NameAbbv != "en")
                {
                    // Any language other than English leaves the stored value untouched and
                    // returns false.
                    return false;
                }

                //Nothing to update without phone details
                if (m_PhoneDetails == null)
                {                    
                    return false;
                }

                string PhoneNo = string.Empty;
                //Get serialized phoneno from registry
                string oldPhnNo = Convert.ToString(cGlobal.GetCommonRegistryValue(cRegistrySettings.REGSTR_PHONENO, string.Empty));
                if (string.IsNullOrEmpty(oldPhnNo))
                {
                    PhoneNo = m_PhoneDetails.DefaultPhoneNo;
                }
                else
                {
                    PhoneNo = m_PhoneDetails.DefaultPhoneNo;
                    // A null or empty map means every stored number resolves to the default.
                    if (m_PhoneDetails.PhoneListForUpdate != null && m_PhoneDetails.PhoneListForUpdate.Count>0)
                    {                         
                        if (m_PhoneDetails.PhoneListForUpdate.ContainsKey(oldPhnNo))
                        {
                            PhoneNo = m_PhoneDetails.PhoneListForUpdate[oldPhnNo];
                        }                        
                    }
                }
                if (!string.IsNullOrEmpty(PhoneNo))
                {
                    if (oldPhnNo != PhoneNo)
                    {
                        bIsChanged = true;

                        // Written to both registry locations so they hold the same value.
                        // bIsChanged is set before these writes, so a write that throws is
                        // swallowed and the method still returns true.
                        cGlobal.SetCommonRegistryValue(cRegistrySettings.REGSTR_PHONENO, PhoneNo, Microsoft.Win32.RegistryValueKind.String);
                        cGlobal.SetUserAppDataRegistryValue(cRegistrySettings.REGSTR_PHONENO, PhoneNo, Microsoft.Win32.RegistryValueKind.String);

                    }
                }
            }
            catch (Exception)
            {
            }

            return bIsChanged;
        }

        /// <summary>
        /// Function to update list collection from ini
        /// </summary>
        /// <param name="section"></param>
        /// <param name="TempPathForUpdate"></param>
        /// <param name="nUpdateType"></param>
        /// <param name="nIndex"></param>
        /// <param name="sequence"></param>
        /// <returns></returns>        
        public cUpdateDetails GetDetailsFromINI(string section, string TempPathForUpdate, cEnums.eUpdateType nUpdateType, int nIndex, int sequence)
        {
            // Builds one cUpdateDetails from an ini section whose keys carry an optional numeric
            // suffix. Index 0 reads version, url, TotalSize and Update_SHA1; index 2 reads
            // version2, url2, TotalSize2 and Update_SHA12. Any failure, such as a non-numeric
            // TotalSize, is swallowed, and the object comes back filled only up to that point.
            cUpdateDetails oUpdateDetails = new cUpdateDetails();
            try
            {
                oUpdateDetails.UpdateVersion = Convert.ToString(cWin32APIs.IniReadValue(section, "version" + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oUpdateDetails.UpdateUrl = cWin32APIs.IniReadValue(section, "url" + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate);
                oUpdateDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue(section, "TotalSize" + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oUpdateDetails.UpdateType = (int)nUpdateType;
                oUpdateDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue(section, "Update_SHA1" + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oUpdateDetails.Secquence = sequence;

                string sSourcePath, sUpdateFileDestination;
                sSourcePath = oUpdateDetails.UpdateUrl;
                // UpdateName is the URL's last segment, and LocalDownloadPath places it under
                // m_LocalSavePath. Two entries with the same file name therefore share one local
                // file.
                sUpdateFileDestination = sSourcePath.Substring(sSourcePath.LastIndexOf("/") + 1);

                if (!Directory.Exists(m_LocalSavePath))
                {
                    Directory.CreateDirectory(m_LocalSavePath);
                }


                oUpdateDetails.LocalDownloadPath = Path.Combine(m_LocalSavePath, sUpdateFileDestination);
                oUpdateDetails.UpdateName = sUpdateFileDestination;

                // When the section contains RandomURL, url1 to url3 are read without the index
                // suffix. A RandomURL value above zero makes DownloadUpdates choose among these
                // mirrors at random.
                if (cWin32APIs.IniKeyExists(section, "RandomURL", TempPathForUpdate))
                {
                    oUpdateDetails.UpdateUrl1 = cWin32APIs.IniReadValue(section, "url1", TempPathForUpdate);
                    oUpdateDetails.UpdateUrl2 = cWin32APIs.IniReadValue(section, "url2", TempPathForUpdate);
                    oUpdateDetails.UpdateUrl3 = cWin32APIs.IniReadValue(section, "url3", TempPathForUpdate);
                    oUpdateDetails.RandomURL = Convert.ToInt16(cWin32APIs.IniReadValue(section, "RandomURL", TempPathForUpdate));
                }
            }
            catch (Exception)
            {
            }
            return oUpdateDetails;
        }

        /// <summary>
        /// Function to start updating
        /// </summary>
        /// <returns></returns>        
        public Boolean StartDownloadUpdates()
        {
            // Downloads what the last check queued, with retries at two levels. The inner loop
            // repeats DownloadUpdates up to g_CheckforNetworkConnectionMaxRetries times while the
            // result is DownloadError or PartialDownload; any other result ends it. If an outer
            // round still ends failing, the next server is chosen and CheckForUpdate reruns
            // without events to refill LsUpdates, for up to m_g_DownloadMaxRetries rounds.
            Boolean bIsUpdateSucessfull = false;
            try
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                //Get the server type which is actually downloading first ini
                cGlobal.eCheckForUpdateType sServerType = (LsLastUpdateCheckedStatus.Count > 0 ? oUtils.GetUrlServerType(LsLastUpdateCheckedStatus[0].IniFoundFromURL) : cGlobal.eCheckForUpdateType.Check_Primary_Server);

                if (LsUpdates.Count > 0)
                {
                    // A browser-type update is passed to the shell as a URL and counted as a
                    // success, with no download or hash check.
                    if (LsUpdates[0].OpenInBrowser == (int)cEnums.eFlag.TRUE)
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(LsUpdates[0].UpdateUrl) { UseShellExecute = true });
                        bIsUpdateSucessfull = true;
                    }
                    else
                    {
                        Boolean bAbortUpdateDownload = false;
                        for (int nRetryCounter = 1; nRetryCounter <= cGlobal.m_g_DownloadMaxRetries; nRetryCounter++)
                        {
                            for (int i = 0; i < cGlobal.g_CheckforNetworkConnectionMaxRetries; i++)
                            {
                                // A silent re-check that found nothing leaves LsUpdates empty.
                                // This ends the inner loop as a failure, and the outer loop may
                                // then try another server.
                                if (LsUpdates.Count == 0)
                                {
                                    bIsUpdateSucessfull = false;
                                    bAbortUpdateDownload = true;
                                    break;
                                }

                                cEnums.eDownloadStatus DownloadStatus = DownloadUpdates();
                                if (oUpdateProgressClass == null)
                                {
                                    oUpdateProgressClass = new cProgressArgs();
                                }
                                // bAbortUpdateDownload set to true means "try again", and only
                                // DownloadError and PartialDownload set it.
                                // DownloadFailed_LowDiskSpace and unknown statuses leave
                                // bIsUpdateSucessfull at its previous value.
                                switch (DownloadStatus)
                                {
                                    case cEnums.eDownloadStatus.DownloadSucessFull:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_UPDATE_COMPLETED");
                                        bIsUpdateSucessfull = true;
                                        bAbortUpdateDownload = false;
                                        break;
                                    case cEnums.eDownloadStatus.DownloadError:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_UPDATE_ERROR_ON_CHECK");
                                        bAbortUpdateDownload = true;
                                        bIsUpdateSucessfull = false;
                                        break;
                                    case cEnums.eDownloadStatus.PartialDownload:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_PARTIAL_SUCCESS");
                                        bAbortUpdateDownload = true;
                                        bIsUpdateSucessfull = false;
                                        break;
                                    case cEnums.eDownloadStatus.DownloadAborted:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_USER_ABORTED");
                                        bAbortUpdateDownload = false;
                                        bIsUpdateSucessfull = false;
                                        break;
                                    case cEnums.eDownloadStatus.InstallError:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_UPLOAD_INSTALL_ERROR");
                                        bAbortUpdateDownload = false;
                                        bIsUpdateSucessfull = false;
                                        break;
                                    case cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace:
                                        oUpdateProgressClass.CustomMessage = cResourceManager.LoadString("STR_LOW_DISK_SPACE");
                                        bAbortUpdateDownload = false;
                                        break;
                                    default:
                                        break;
                                }
                                if (oUpdateProgressClass != null)
                                {
                                    oUpdateProgressClass.PrintOnNewLine = true;
                                }

                                if (bAbortUpdateDownload == false)
                                {
                                    break;
                                }

                                // The wait between inner attempts uses the same interval as the
                                // ini retries in CheckForUpdate.
                                Thread.Sleep(cGlobal.m_g_CheckUpdateEachRetryWaitingTimeInMs);
                            }

                            //Clear visited download urls
                            cGlobal.g_DownloadFiles = new List<string>();

                            // The list of tried mirrors was just reset, so each outer round can
                            // choose any mirror again. The round loop ends on success or on any
                            // status that is not retried.
                            if (bAbortUpdateDownload == false || bIsUpdateSucessfull == true)
                            {
                                break;
                            }
                            else
                            {
                                //If bAbortUpdateDownload  is true, it means we could not make a successfull attemp
                                //Make an another check

                                //Switch the server to next check server , becasue current one has not worked fine
                                if (nRetryCounter < cGlobal.m_g_DownloadMaxRetries)
                                {
                                    try
                                    {
                                        // Rotation example: with the ini from the primary server,
                                        // the first failed round moves to Alternate_1 and the
                                        // second to Alternate_2. If the cached ini is still fresh,
                                        // the server is worked out again from the URL that served
                                        // it.
                                        sServerType = GetDownloadServer(sServerType);
                                        //Get details from cached last update ini details  , If any , in order to find out whether update server is changed for this machine so that try with it
                                        if (LsLastUpdateCheckedStatus.Count > 0)
                                        {
                                            if (DateTime.Now.Subtract(LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < cGlobal.g_CachedIniTime)
                                            {
                                                sServerType = GetDownloadServer(oUtils.GetUrlServerType(LsLastUpdateCheckedStatus[0].IniFoundFromURL));
                                            }
                                            // Clearing the cache whether or not it is fresh makes
                                            // the following CheckForUpdate download a new ini from
                                            // the chosen server instead of reusing the cached
                                            // text.
                                            LsLastUpdateCheckedStatus.Clear();
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    // Runs with events off so the UI does not show a second check,
                                    // and rebuilds LsUpdates for the next round. No re-check
                                    // happens after the last round.
                                    CheckForUpdate(false, sServerType, true);
                                }
                            }

                        }
                    }
                }

                if ((oShowUpdateFinishedEvent != null) && (_RaiseEvents==true))
                {
                    // The message comes from the shared progress object, so it is whatever the
                    // last switch case or progress report left there. When LsUpdates was empty and
                    // nothing ran, it is the value oUpdateProgressClass already held.
                    oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, oUpdateProgressClass.PrintOnNewLine, bIsUpdateSucessfull);
                }
            }
            catch (Exception)
            {
            }
            return bIsUpdateSucessfull;
        }
        /// <summary>
        /// Function to get next download server
        /// </summary>        
        /// <returns></returns>
        public cGlobal.eCheckForUpdateType GetDownloadServer(cGlobal.eCheckForUpdateType eCurrentServer)
        {
            // Cycles All → Primary → Alternate_1 → Alternate_2 → Primary, so after the first step
            // the rotation never returns to Check_All_Servers. Any other input maps to
            // Check_All_Servers.
            cGlobal.eCheckForUpdateType newServer = cGlobal.eCheckForUpdateType.Check_Alternate_Server_2;
            try
            {
                switch (eCurrentServer)
                {
                    case cGlobal.eCheckForUpdateType.Check_All_Servers:
                        newServer = cGlobal.eCheckForUpdateType.Check_Primary_Server;
                        break;
                    case cGlobal.eCheckForUpdateType.Check_Primary_Server:
                        newServer = cGlobal.eCheckForUpdateType.Check_Alternate_Server_1;
                        break;
                    case cGlobal.eCheckForUpdateType.Check_Alternate_Server_1:
                        newServer = cGlobal.eCheckForUpdateType.Check_Alternate_Server_2;
                        break;
                    case cGlobal.eCheckForUpdateType.Check_Alternate_Server_2:
                        newServer = cGlobal.eCheckForUpdateType.Check_Primary_Server;
                        break;
                    default:
                        newServer = cGlobal.eCheckForUpdateType.Check_All_Servers;
                        break;
                }
            }
            catch (Exception)
            {
            }
            return newServer;
        }

        /// <summary>
        /// Function to Download all the available updates
        /// </summary>        
        private cEnums.eDownloadStatus DownloadUpdates()
        {
            // Fetches each queued update in order, skipping any whose local file already passes
            // the hash check, and returns the first status that is not a success. If a transfer
            // succeeds but the file then fails the hash check, the loop stops with
            // PartialDownload, which StartDownloadUpdates retries. The file stays on disk, and the
            // next attempt requests only the bytes after its current length.
            cEnums.eDownloadStatus DownloadStatus = cEnums.eDownloadStatus.DownloadSucessFull;
            try
            {
                //Check whether download event is pausing or aborting
                if (m_bStop)
                {
                    if (oShowUpdateFinishedEvent != null)
                    {
                        // A Stop request before anything starts raises the finished event even
                        // when _RaiseEvents is false, then DownloadAborted is returned.
                        oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, true, true);
                    }
                    return cEnums.eDownloadStatus.DownloadAborted;
                }

                //Make sure we have enough updates to download
                if (LsUpdates.Count == 0)
                {
                    return cEnums.eDownloadStatus.DownloadError;
                }

                // Free space is tested on the root of the drive that holds cGlobal's common app
                // data folder. A shortage returns before any progress event.
                if (cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(cGlobal.getCommonAppDataApplicationPath())) == false)
                {
                    return cEnums.eDownloadStatus.DownloadFailed_LowDiskSpace;
                }
                else
                {
                    // The total bar starts with the first update's name and "1 of N" text before
                    // any bytes are transferred.
                    InitializeTotalUpdateProgressBar(string.Format(cResourceManager.LoadString("STR_UPDATE_DOWNLOADING_NO_MANY"), 1, LsUpdates.Count), LsUpdates[0].UpdateName, 100, 2, true, 0);
                }
                //For Each Updates (Product|Application|Av_Engne.....)
                nNoOfFileDownloaded = 0;
                for (int n = 0; n < LsUpdates.Count; n++)
                {
                    //Check whether download event is pausing or aborting
                    if (m_bStop)
                    {
                        if (oShowUpdateFinishedEvent != null)
                        {
                            oShowUpdateFinishedEvent(oUpdateProgressClass.CustomMessage, true, true);
                        }

                        return cEnums.eDownloadStatus.DownloadAborted;
                    }

                    nNoOfFileDownloaded++;
                    m_CurrentSize = m_TotalSize = 0;
                    cEnums.eDownloadStatus DownloadStatusFile = cEnums.eDownloadStatus.DownloadError;
                    if (LsUpdates.Count > 1)
                    {
                        if (n > 0)
                        {
                            DownloadStatusFile = cEnums.eDownloadStatus.PartialDownload;
                        }
                    }

                    string sSourcePath = string.Empty;


                    // Mirror choice: the three mirror URLs, minus those already tried in this
                    // round, are shuffled by sorting on new GUIDs and the first is taken. Example:
                    // if url1 was tried, either url2 or url3 is chosen. Once all three have been
                    // tried, FirstOrDefault gives null and the main UpdateUrl is used instead.
                    if (LsUpdates[n].RandomURL > 0)
                    {
                        List<string> lsUrl = new List<string>();
                        lsUrl.Add(LsUpdates[n].UpdateUrl1);
                        lsUrl.Add(LsUpdates[n].UpdateUrl2);
                        lsUrl.Add(LsUpdates[n].UpdateUrl3);

                        if (cGlobal.g_DownloadFiles.Count > 0)
                        {
                            //Get the items which are not visited
                            lsUrl = lsUrl.Except(cGlobal.g_DownloadFiles).ToList();
                        }

                        sSourcePath = lsUrl.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
                        //Add the url to visited list
                        cGlobal.g_DownloadFiles.Add(sSourcePath);

                        if (string.IsNullOrEmpty(sSourcePath))
                        {
                            sSourcePath = LsUpdates[n].UpdateUrl;
                        }
                    }
                    else
                    {
                        sSourcePath = LsUpdates[n].UpdateUrl;
                    }

                    // Counts only the bytes received in this attempt. When the file was already on
                    // disk, the ini TotalSize is used instead.
                    int sDownloadSize = 0;

                    //First check if the file is already downloaded if yes no need to download again
                    if (CheckDownloadedUpdate(LsUpdates[n]) == false)
                    {
                        // Resumable transfer into LocalDownloadPath; sDownloadSize comes back
                        // through ref with the bytes written during this call.
                        DownloadStatusFile = DownloadSingleUpdateWebClientRange(sSourcePath, LsUpdates[n].LocalDownloadPath, ref  sDownloadSize, LsUpdates[n].UpdateName, LsUpdates[n]);
                    }
                    else
                    {
                        sDownloadSize = LsUpdates[n].TotalSize;
                        DownloadStatusFile = cEnums.eDownloadStatus.DownloadSucessFull;
                    }

                    // After a file succeeds, the tried-mirror list is reset so the next file can
                    // use any of its mirrors.
                    if (DownloadStatusFile == cEnums.eDownloadStatus.DownloadSucessFull)
                    {
                        //Clear visited download urls if success
                        cGlobal.g_DownloadFiles = new List<string>();
                    }

                    // Total progress advances for every status except DownloadError, and it counts
                    // files handled, not bytes.
                    if (DownloadStatusFile != cEnums.eDownloadStatus.DownloadError)
                    {
                        TotalUpdateProgress(string.Format(cResourceManager.LoadString("STR_UPDATE_DOWNLOADING_NO_MANY"), nNoOfFileDownloaded, LsUpdates.Count), LsUpdates[n].UpdateName, LsUpdates.Count, nNoOfFileDownloaded, true, 0);
                    }
                    if (DownloadStatusFile.Equals(cEnums.eDownloadStatus.DownloadSucessFull))
                    {
                        // DataUpdate entries skip the second hash check and record their ini
                        // TotalSize as downloaded. Every other type is hashed again after the
                        // transfer.
                        if (LsUpdates[n].UpdateType != (int)cEnums.eUpdateType.DataUpdate)
                        {
                            //Need to check whether we have actually downloaded all bytes of file , there is smallest possibility ,at the end we 
                            // have less bytes read , after reading completed
                            if (CheckDownloadedUpdate(LsUpdates[n]) == true)
                            {
                                LsUpdates[n].DownloadedSize = sDownloadSize;
                            }
                            else
                            {
                                DownloadStatus = cEnums.eDownloadStatus.PartialDownload;
                                break;
                            }
                        }
                        else
                        {
                            LsUpdates[n].DownloadedSize = LsUpdates[n].TotalSize;
                        }
                    }
                    else
                    {
                        // Any status other than success ends the whole batch at once, so later
                        // files are not attempted in this call.
                        return DownloadStatusFile;
                    }
                }
                return DownloadStatus;
            }
            catch (System.Exception)
            {
                return cEnums.eDownloadStatus.DownloadError;
            }
        }

        /// <summary>
        /// Function to check whether no file is corrupt
        /// </summary>
        /// <param name="oCurrentUpdateFile"></param>
        /// <returns></returns>
        public Boolean CheckDownloadedUpdate(cUpdateDetails oCurrentUpdateFile)
        {
            // True only when the file exists and the value from oUtils.getSha128 equals
            // UpdateSha1, ignoring case. A missing file, a null UpdateSha1 (whose ToLower throws)
            // or a read error all give false, which DownloadUpdates treats as "download again".
            Boolean bFlag = false;
            try
            {
                //Make sure we have SHA1 to verify validity
                if (File.Exists(oCurrentUpdateFile.LocalDownloadPath))
                {
                    if (oUtils.getSha128(oCurrentUpdateFile.LocalDownloadPath).ToLower() == oCurrentUpdateFile.UpdateSha1.ToLower())
                    {
                        bFlag = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return bFlag;
        }

        /// <summary>
        /// Function to download individual file with webclient
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="detinationPath"></param>
        /// <param name="DownloadSize"></param>
        /// <param name="sMessage"></param>
        /// <param name="oCurrentUpdate"></param>
        /// <returns></returns>
        private cEnums.eDownloadStatus DownloadSingleUpdateWebClientNotUsed(string SourcePath, string detinationPath, ref int DownloadSize, string sMessage, cUpdateDetails oCurrentUpdate)
        {
            // Whole-file variant: waits out a pause, honours Stop, and makes one no-cache request
            // only to read ContentLength. A second WebClient request then streams the body into
            // the local file.
            while (m_bPause == true)
            {
                System.Threading.Thread.Sleep(200);
                continue;
            }

            //Check whether download event is pausing or aborting
            if (m_bStop)
            {
                return cEnums.eDownloadStatus.DownloadAborted;
            }

            System.IO.Stream strInput = null;
            System.IO.Stream strOutput = null;
            HttpWebResponse webResponseInstance = null;

            using (WebClient wc = new WebClient())
            {
                try
                {
                    webResponseInstance = (HttpWebResponse)GetResponseNoCache(new Uri(SourcePath), 20000);
                    long lTotalBytesToRead = webResponseInstance.ContentLength;
                    wc.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                    strInput = wc.OpenRead(SourcePath);
                    // FileMode.Create truncates any partial file, so this variant always starts
                    // from byte 0.
                    strOutput = new FileStream(detinationPath, FileMode.Create, FileAccess.Write, FileShare.None);

                    // It stores the current number of bytes we retrieved from the server
                    int bytesSize = 0;
                    // A buffer for storing and writing the data retrieved from the server
                    double iTotalDownloadedSize = 0.0;
                    double dlPercentage = 0.0;
                    byte[] downBuffer = new byte[16 * 1024];//16,384 bytes
                    while ((bytesSize = strInput.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        while (m_bPause == true)
                        {
                            System.Threading.Thread.Sleep(200);
                            continue;
                        }

                        //Check whether download event is pausing or aborting
                        if (m_bStop)
                        {
                            return cEnums.eDownloadStatus.DownloadAborted;
                        }

                        if (iTotalDownloadedSize > 0)
                        {
                            dlPercentage = Math.Round((DownloadSize * (100.0 / lTotalBytesToRead)), 1);
                        }

                        if (oShowUpdateProgress != null)
                        {
                            UpdateProgress(string.Format(cResourceManager.LoadString(oCurrentUpdate.UpdateType == (int)cEnums.eUpdateType.OutOfBand ? "STR_UPDATE_DOWNLOAD_STATUS" : "STR_UPDATE_DOWNLOAD_STATUS_PERCENTAGE_1"),
                                                Math.Round((iTotalDownloadedSize / 1024.0), 1),
                                                Math.Round((lTotalBytesToRead / 1024.0), 1),
                                                dlPercentage),
                                                SourcePath,
                                                Convert.ToInt32(Math.Round((lTotalBytesToRead / 1024.0), 1)),
                                                Convert.ToInt32(Math.Round((iTotalDownloadedSize / 1024.0), 1)),
                                                false, Convert.ToInt32(dlPercentage));
                        }

                        // store the downloaded bytes on disk
                        strOutput.Write(downBuffer, 0, bytesSize);
                        iTotalDownloadedSize += bytesSize;
                        DownloadSize = DownloadSize + bytesSize;
                    }

                    if (oShowUpdateProgress != null)
                    {
                        dlPercentage = Math.Round((DownloadSize * (100.0 / lTotalBytesToRead)), 1);

                        UpdateProgress(string.Format(cResourceManager.LoadString("STR_UPDATE_DOWNLOAD_STATUS_PERCENTAGE_1"),
                                       Math.Round((iTotalDownloadedSize / 1024.0), 1),
                                       Math.Round((lTotalBytesToRead / 1024.0), 1),
                                       dlPercentage),
                                       SourcePath,
                                       Convert.ToInt32(Math.Round((lTotalBytesToRead / 1024.0), 1)),
                                       Convert.ToInt32(Math.Round((iTotalDownloadedSize / 1024.0), 1)),
                                       false, Convert.ToInt32(dlPercentage));
                    }
                }
                catch (System.Exception)
                {
                    return cEnums.eDownloadStatus.DownloadError;
                }
                finally
                {
                    // The length-probe response and both streams are closed on every path,
                    // including the DownloadAborted return inside the read loop.
                    if (webResponseInstance != null)
                    {
                        webResponseInstance.Close();
                    }
                    if (strInput != null)
                    {
                        strInput.Close();
                    }
                    if (strOutput != null)
                    {
                        strOutput.Close();
                    }
                }
            }
            return cEnums.eDownloadStatus.DownloadSucessFull;
        }

        /// <summary>
        /// Function to download individual file with httpwebrequest
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="detinationPath"></param>
        /// <param name="DownloadSize"></param>
        /// <param name="sMessage"></param>
        /// <param name="oCurrentUpdate"></param>
        /// <returns></returns>
        private cEnums.eDownloadStatus DownloadSingleUpdateWebClientRange(string SourcePath, string detinationPath, ref int DownloadSize, string sMessage, cUpdateDetails oCurrentUpdate)
        {
            // Downloads one file with resume: bytes already on disk are kept and only the rest is
            // requested. bDeleteFile is set only for an HTTP error response. After an abort,
            // timeout or network failure the partial file therefore stays for the next attempt to
            // continue.
            Boolean bDeleteFile = false;
            // Pausing is a wait in 200 ms sleeps on the calling thread, and Stop is checked only
            // after the pause ends.
            while (m_bPause == true)
            {
                System.Threading.Thread.Sleep(200);
                continue;
            }

            //Check whether download event is pausing or aborting
            if (m_bStop)
            {
                return cEnums.eDownloadStatus.DownloadAborted;
            }

            System.IO.Stream strInput = null;
            System.IO.Stream strOutput = null;
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {

                long strTillNow = 0;
                if (File.Exists(detinationPath))
                {
                    FileInfo oFileE = new FileInfo(detinationPath);
                    strTillNow = oFileE.Length;
                }

                // Example: with 40,960 bytes already on disk, the file is opened for append and
                // the request asks for bytes from offset 40,960 onward. A missing or empty file is
                // created fresh, and the whole body is requested.
                if (strTillNow > 0)
                {
                    strOutput = new FileStream(detinationPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                }
                else
                {
                    strOutput = new FileStream(detinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
                }


                request = (HttpWebRequest)HttpWebRequest.Create(SourcePath);
                if (strTillNow > 0)
                {
                    // AddRange with a single value requests everything from that offset to the
                    // end. The response ContentLength is then the remaining byte count, not the
                    // full file size.
                    request.AddRange((int)strTillNow);
                }

                // GetResponse throws WebException for HTTP error statuses. The catch below turns
                // that into DownloadError and decides whether the file is deleted.
                response = (HttpWebResponse)request.GetResponse();
                strInput = response.GetResponseStream();

                long lTotalBytesToRead = response.ContentLength;
                // It stores the current number of bytes we retrieved from the server
                int bytesSize = 0;
                // A buffer for storing and writing the data retrieved from the server
                double iTotalDownloadedSize = 0.0;
                double dlPercentage = 0.0;
                byte[] downBuffer = new byte[16 * 1024];//16,384 bytes
                while ((bytesSize = strInput.Read(downBuffer, 0, downBuffer.Length)) > 0)
                {
                    while (m_bPause == true)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }

                    //Check whether download event is pausing or aborting
                    if (m_bStop)
                    {
                        return cEnums.eDownloadStatus.DownloadAborted;
                    }

                    // The percentage uses the bytes received before the current chunk against this
                    // response's length, and it stays 0 for the first chunk. Example: DownloadSize
                    // 4,096 with ContentLength 16,384 gives 4,096 × (100 / 16,384) = 25.0.
                    if (iTotalDownloadedSize > 0)
                    {
                        dlPercentage = Math.Round((DownloadSize * (100.0 / lTotalBytesToRead)), 1);
                    }

                    if (oShowUpdateProgress != null)
                    {
                        // Sizes are reported in KB rounded to one decimal. OutOfBand updates use
                        // the STR_UPDATE_DOWNLOAD_STATUS text, and every other type uses the
                        // percentage text.
                        UpdateProgress(string.Format(cResourceManager.LoadString(oCurrentUpdate.UpdateType != (int)cEnums.eUpdateType.OutOfBand ? "STR_UPDATE_DOWNLOAD_STATUS_PERCENTAGE_1" : "STR_UPDATE_DOWNLOAD_STATUS"),
                                            Math.Round((iTotalDownloadedSize / 1024.0), 1),
                                            Math.Round((lTotalBytesToRead / 1024.0), 1),
                                            dlPercentage),
                                        SourcePath,
                                        Convert.ToInt32(Math.Round((lTotalBytesToRead / 1024.0), 1)),
                                        Convert.ToInt32(Math.Round((iTotalDownloadedSize / 1024.0), 1)),
                                        false, Convert.ToInt32(dlPercentage));
                    }

                    // store the downloaded bytes on disk
                    strOutput.Write(downBuffer, 0, bytesSize);
                    iTotalDownloadedSize += bytesSize;
                    // DownloadSize is the caller's ref counter, so it also carries the byte count
                    // back to DownloadUpdates.
                    DownloadSize = DownloadSize + bytesSize;
                }

                if (oShowUpdateProgress != null)
                {
                    // After the loop the percentage includes the last chunk, so a complete
                    // transfer reports 100.0.
                    dlPercentage = Math.Round((DownloadSize * (100.0 / lTotalBytesToRead)), 1);

                    UpdateProgress(string.Format(cResourceManager.LoadString("STR_UPDATE_DOWNLOAD_STATUS_PERCENTAGE_1"),
                                   Math.Round((iTotalDownloadedSize / 1024.0), 1),
                                   Math.Round((lTotalBytesToRead / 1024.0), 1),
                                   dlPercentage),
                                   SourcePath,
                                   Convert.ToInt32(Math.Round((lTotalBytesToRead / 1024.0), 1)),
                                   Convert.ToInt32(Math.Round((iTotalDownloadedSize / 1024.0), 1)),
                                   false, Convert.ToInt32(dlPercentage));
                }
            }
            catch (WebException ex)
            {
                // A protocol error means the server returned an HTTP error status, for instance
                // when it rejects the requested range. The local file is then marked for deletion,
                // so the next attempt starts from byte 0.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    bDeleteFile = true;
                }
                return cEnums.eDownloadStatus.DownloadError;
            }
            catch (System.Exception)
            {
                return cEnums.eDownloadStatus.DownloadError;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (strInput != null)
                {
                    strInput.Close();
                }
                if (strOutput != null)
                {
                    strOutput.Close();
                }
                // Deletion happens after the output stream is closed, because the file cannot be
                // deleted while this process still holds it open.
                if (bDeleteFile)
                {
                    if (File.Exists(detinationPath))
                    {
                        File.Delete(detinationPath);
                    }
                }
            }
            return cEnums.eDownloadStatus.DownloadSucessFull;
        }

        /// <summary>
        /// Function to Get File
        /// </summary>
        /// <param name="sSourceURL"></param>
        /// <param name="sDestinationPath"></param>
        public void DownloadFile(string sSourceURL, string sDestinationPath)
        {

            // Resumable download with no retries, progress events or Stop/Pause checks. It appends
            // to an existing file from its current length using a 1,024,000-byte buffer. For a new
            // file, AddRange(0) requests the whole body. Exceptions propagate to the caller.
            int BytesRead = 1024 * 1000;
            long strTillNow = 0;

            if (File.Exists(sDestinationPath))
            {
                FileInfo oFileE = new FileInfo(sDestinationPath);
                strTillNow = oFileE.Length;
            }

            FileStream localFile;
            if (strTillNow > 0)
            {
                localFile = new FileStream(sDestinationPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            }
            else
            {
                localFile = new FileStream(sDestinationPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            }

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(sSourceURL);
            req.AddRange((int)strTillNow);
            HttpWebResponse response = (HttpWebResponse)req.GetResponse();
            Stream stream = response.GetResponseStream();

            int dataRead;
            byte[] bytes = new byte[BytesRead];

            while ((dataRead = stream.Read(bytes, 0, bytes.Length)) > 0)
            {
                localFile.Write(bytes, 0, dataRead);
            }
            localFile.Close();
            stream.Close();
            response.Close();
        }

        /// <summary>
        /// Function to download single web page
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="PageContent"></param>
        /// <param name="isEncoded"></param>
        /// <returns></returns>
        public Boolean DownloadWebPage(String Url, out String PageContent, Boolean isEncoded = false)
        {
            // Returns true with the full body as text. On any failure it returns false with the
            // exception's text in PageContent, so callers have to test the result before using the
            // content.
            PageContent = string.Empty;
            try
            {
                // A timeout of 0 keeps the WebRequest default timeout.
                WebResponse objResponse = GetResponseNoCache(new Uri(Url), 0);
                Stream ReceiveStream = objResponse.GetResponseStream();
                StreamReader sr = null;
                sr = new StreamReader(ReceiveStream);
                PageContent = sr.ReadToEnd();
                sr.Close();
                ReceiveStream.Close();
                objResponse.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The exception text replaces PageContent, so the out value is never the page on
                // the failure path.
                PageContent = ex.ToString(); return false;
            }
        }

        /// <summary>
        /// Procedure to verify installation
        /// </summary>
        /// <param name="boWaitForExit"></param>
        public void InstallApplicationUpdate(Object oDetails, Boolean boWaitForExit)
        {
            // Starts the installer at LocalDownloadPath with the fixed arguments through the
            // shell, adding the runas verb only when the OS major version is above 5. oDetails has
            // to be a cUpdateDetails. A wrong type, a missing file or a declined elevation prompt
            // is swallowed silently. The method waits for the process and disposes it only when
            // boWaitForExit is true.
            try
            {
                cUpdateDetails oUpdateDetails = (cUpdateDetails)oDetails;
                Boolean boTempWaitForExit = boWaitForExit;
                string strFileName = string.Empty;
                string strArguments = string.Empty;
                strFileName = oUpdateDetails.LocalDownloadPath;
                strArguments = "/S /REBOOTOK";
                
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = strFileName;
                proc.StartInfo.Arguments = strArguments;
                proc.StartInfo.UseShellExecute = true;

                //Run as administrator
                if (System.Environment.OSVersion.Version.Major > 5)
                {
                    proc.StartInfo.Verb = "runas";         //start installer with Admin-rights
                }
                //Start install
                proc.Start();
                //Wait until installation is finished
                if (boTempWaitForExit)
                {
                    proc.WaitForExit();
                    proc.Dispose();
                }

            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Function to Initiate download of Application updates not waiting to complete the download
        /// </summary>
        /// <param name="oDetails"></param>
        public void InstallApplicationUpdate(Object oDetails)
        {
            // Same start sequence as the two-argument overload, but it never waits. It returns as
            // soon as the installer process has started.
            try
            {
                cUpdateDetails oUpdateDetails = (cUpdateDetails)oDetails;
                Boolean boWaitForExit = false;
                string strFileName = string.Empty;
                string strArguments = string.Empty;
                strFileName = oUpdateDetails.LocalDownloadPath;
                strArguments = "/S /REBOOTOK";

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = strFileName;
                proc.StartInfo.Arguments = strArguments;
                proc.StartInfo.UseShellExecute = true;

                //Run as administrator
                if (System.Environment.OSVersion.Version.Major > 5)
                {
                    proc.StartInfo.Verb = "runas";         //start installer with Admin-rights
                }
                //Start install
                proc.Start();
                //Wait until installation is finished
                if (boWaitForExit)
                {
                    proc.WaitForExit();
                    proc.Dispose();
                }

            }
            catch (System.Exception)
            {
            }
        }
        #endregion Private Functions

        #region UPDATE EVENTS CALLER FUNCTIONS

        private void ShowUpdateProgress(PhotoRecovery.DataClasses.Helper.cProgressArgs oProgress)
        {
        }

        /// <summary>
        /// Removes duplicates while keeping order: the first occurrence stays and later ones are
        /// dropped, with the dictionary used only to test membership. Example: [a, b, a, c] gives
        /// [a, b, c]. A null source throws, and for reference types a null item throws from
        /// Dictionary.ContainsKey.
        /// </summary>
        internal List<T> GetUniqueItems<T>(List<T> source)
        {
            List<T> uniques = new List<T>(source.Count);
            Dictionary<T, object> d = new Dictionary<T, object>();
            foreach (T item in source)

                if (!d.ContainsKey(item))

                {

                    uniques.Add(item);

                    d.Add(item, null);

                }
            return uniques;
        }

        /// <param name="sMessage"></param>
        /// <param name="PrintInNewLine"></param>
        /// <param name="DownloadPercentage"></param>
        internal void UpdateProgress(string sMessage, bool PrintInNewLine, int DownloadPercentage)
        {
            // Short form with no scan item and zero counts, forwarded to the full overload.
            UpdateProgress(sMessage, string.Empty, 0, 0, PrintInNewLine, DownloadPercentage);
        }

        /// <param name="sMessage"></param>
        /// <param name="sScanItem"></param>
        /// <param name="iMaxCount"></param>
        /// <param name="iProgress"></param>
        /// <param name="PrintInNewLine"></param>
        /// <param name="DownloadPercentage"></param>
        internal void UpdateProgress(string sMessage, string sScanItem, int iMaxCount, int iProgress, bool PrintInNewLine, int DownloadPercentage)
        {
            // Fills the shared oUpdateProgressClass and raises the per-file progress event.
            // StartTime is reset on every call, so it holds the time of the latest report rather
            // than the start of the download. Nothing happens unless a handler is attached and
            // _RaiseEvents is true.
            if ((oShowUpdateProgress != null) & (_RaiseEvents==true))
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new PhotoRecovery.DataClasses.Helper.cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = PrintInNewLine;
                oUpdateProgressClass.MaxCount = iMaxCount;
                oUpdateProgressClass.Progress = iProgress;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oUpdateProgressClass.DownloadPercentage = DownloadPercentage;
                oShowUpdateProgress(oUpdateProgressClass);
            }
        }

        /// <param name="sMessage"></param>
        /// <param name="sScanItem"></param>
        /// <param name="iMaxCount"></param>
        /// <param name="iProgress"></param>
        /// <param name="PrintInNewLine"></param>
        /// <param name="DownloadPercentage"></param>
        internal void InitializeTotalUpdateProgressBar(string sMessage, string sScanItem, int iMaxCount, int iProgress, bool PrintInNewLine, int DownloadPercentage)
        {
            // Same fill as UpdateProgress, but it raises the total-initialized event, which also
            // receives PrintInNewLine as a separate argument.
            if ((oShowUpdateTotalInitializedEvent != null) && (_RaiseEvents==true))
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new PhotoRecovery.DataClasses.Helper.cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = PrintInNewLine;
                oUpdateProgressClass.MaxCount = iMaxCount;
                oUpdateProgressClass.Progress = iProgress;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oUpdateProgressClass.DownloadPercentage = DownloadPercentage;
                oShowUpdateTotalInitializedEvent(oUpdateProgressClass, PrintInNewLine);
            }
        }

        /// <param name="sMessage"></param>
        /// <param name="sScanItem"></param>
        /// <param name="iMaxCount"></param>
        /// <param name="iProgress"></param>
        /// <param name="PrintInNewLine"></param>
        /// <param name="DownloadPercentage"></param>
        internal void TotalUpdateProgress(string sMessage, string sScanItem, int iMaxCount, int iProgress, bool PrintInNewLine, int DownloadPercentage)
        {
            // Same fill again for the total-progress event. Because the object is shared, these
            // calls overwrite the per-file values last set by UpdateProgress.
            if ((oShowUpdateTotalProgress != null) && (_RaiseEvents == true))
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new PhotoRecovery.DataClasses.Helper.cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = PrintInNewLine;
                oUpdateProgressClass.MaxCount = iMaxCount;
                oUpdateProgressClass.Progress = iProgress;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oUpdateProgressClass.DownloadPercentage = DownloadPercentage;
                oShowUpdateTotalProgress(oUpdateProgressClass);
            }
        }

        #endregion END UPDATE EVENTS CALLER FUNCTIONS


        #region REVISIT

        /// <summary>
        /// Function to get base64 content using url
        /// </summary>
        /// <param name="sUrl"></param>
        /// <returns></returns>
        private string GetBase64ContentFromUrl(string sUrl)
        {
            // Returns the response body as base64, or an empty string on any failure. An empty
            // result looks the same as an empty body.
            string sContent = string.Empty;
            try
            {
                Uri myUri = new Uri(sUrl);
                sContent = Convert.ToBase64String(new WebClient().DownloadData(myUri));
                myUri = null;
            }
            catch (Exception)
            {
            }
            return sContent;
        }
        #endregion REVISIT

        /// <summary>
        /// Runs the first queued update's file directly, with UseShellExecute false so no runas
        /// verb applies, and blocks until it exits. The file is then deleted whether the run
        /// succeeded or not. Returns true only when the process started and exited. An empty
        /// LsUpdates or a missing file returns false and deletes nothing.
        /// </summary>
        internal bool InstallDownloadedUpdate()
        {
            bool Result = false;
            try
            {
                if (LsUpdates.Count > 0)
                {
                    string LocalFile = LsUpdates[0].LocalDownloadPath;
                    if (File.Exists(LocalFile))
                    {
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        startInfo.CreateNoWindow = false;
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = LocalFile;

                        startInfo.Arguments = "/S /REBOOTOK";

                        try
                        {
                            if ((oShowUpdateInstallEvent != null) && (_RaiseEvents==true))
                            {
                                oShowUpdateInstallEvent(cResourceManager.LoadString("STR_UPDATE_INSTALL_DETAILS"), true);
                            }
                            // The using block disposes the Process after WaitForExit. The exit
                            // code is not examined, so an installer that fails still gives true.
                            using (System.Diagnostics.Process exeProcess = System.Diagnostics.Process.Start(startInfo))
                            {
                                exeProcess.WaitForExit();
                            }
                            Result = true;
                        }
                        catch (System.Exception)
                        {
                            Result = false;
                        }
                        try
                        {
                            // Deleted after any run attempt, so a later CheckDownloadedUpdate
                            // won't find the file and another try means downloading it again.
                            // Deletion errors are ignored.
                            File.Delete(LocalFile);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                Result = false;
            }

            return Result;
        }
    }
}
