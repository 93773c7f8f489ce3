/*
 * Keeps the application's preferences and its startup registration: a SQLite Preferences.db in the
 * app-data folder holds the general settings, the registry holds the language choice, and a
 * Windows Task Scheduler task or a Run-key value makes the program start at logon. The constructor
 * runs first: it creates the database file and the Settings_General and Internet_Settings tables
 * when they are absent, then sets defaults that ShowGeneralSettings can overwrite from the stored
 * row and SaveGeneralSettings writes back, also pushing the language to the registry.
 * AddInStartupList and AddTrayNagInStartList try a logon-triggered task first and fall back to a
 * value under the HKLM Run key, while the Remove methods delete tasks and Run values in HKLM and
 * HKCU. The task-creating helpers take the task name from the shared sProductCode field, so the
 * caller must set it before calling them. Proxy settings live in static fields that every instance
 * shares.
 */
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Helper.Utility;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Action = Microsoft.Win32.TaskScheduler.Action;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Windows.Forms;
using ProcessPriorityClass = System.Diagnostics.ProcessPriorityClass;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// This class contains common application level properties and methods
    /// </summary>
    public class cScanSettings
    {
        /// <summary>
        /// List of language entries exposed through LanguageDetails; the constructor starts it
        /// empty, and nothing in this class fills it.
        /// </summary>
        private List<cLanguageSettings> _LanguageDetails;
        private cLanguageSettings _CurrentLangSettings;

        /// <summary>
        /// SQLite helper for Preferences.db; the constructor opens it to create tables, closes it,
        /// then gives it a new connection object built from its connection string for the later
        /// queries.
        /// </summary>
        private Utility.cSQliteFunction ODatabaseFunctions;
        /// <summary>
        /// Name given to the scheduled task and to the Run-key value by each task helper here. It
        /// starts as cGlobal.ProductCode, but AddTrayNagInStartList overwrites it with a tray-nag
        /// name, and it keeps that name until AddInStartupList resets it.
        /// </summary>
        private string sProductCode;
        /// <summary>
        /// Wrapper used to check whether the Task Scheduler service is available and to apply
        /// trigger settings to a task definition.
        /// </summary>
        private cTaskScheduler oTaskScheduler;
        /// <summary>
        /// Relative path of the Run key; it is opened under both HKLM and HKCU.
        /// </summary>
        private string sCommonStartUpKey;
        private string sVersionIndependantMainKey;
        /// <summary>
        /// Tray-nag task and Run-value name, set from cGlobal.PhotoRecovery_TrayNag in the
        /// constructor.
        /// </summary>
        private string sHelperScheduleName;

        public cLanguageSettings CurrentLangSettings
        {
            get { return _CurrentLangSettings; }
            set { _CurrentLangSettings = value; }
        }

        /// <summary>
        /// Numeric preference stored in the language_pref column; the constructor default is 33. It
        /// is separate from LanguageID, which is the value the registry receives.
        /// </summary>
        private int _LanguagePref;
        public int LanguagePref
        {
            get { return _LanguagePref; }
            set { _LanguagePref = value; }
        }

        /// <summary>
        /// Loaded from and saved to the ExitOnClose column; the constructor sets it to true.
        /// </summary>
        private bool _ExitOnClose;
        public bool ExitOnClose
        {
            get { return _ExitOnClose; }
            set { _ExitOnClose = value; }
        }

        public List<cLanguageSettings> LanguageDetails
        {
            get { return _LanguageDetails; }
            set { _LanguageDetails = value; }
        }

        /// <summary>
        /// Code written to and read from the "Language" registry value; SetLanguageInRegistry
        /// replaces an empty one with the English code before writing.
        /// </summary>
        private string _LanguageCode;
        public string LanguageCode
        {
            get { return _LanguageCode; }
            set { _LanguageCode = value; }
        }

        /// <summary>
        /// Written as the "LangID" DWORD; GetLanguageFromRegistry sets it to 0 when no key supplies
        /// one.
        /// </summary>
        private int _LanguageID;
        public int LanguageID
        {
            get { return _LanguageID; }
            set { _LanguageID = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public cScanSettings()
        {
            // Created before the database work so that LanguageDetails is never null.
            _LanguageDetails = new List<cLanguageSettings>();

            _ExitOnClose = true;

            ODatabaseFunctions = new Utility.cSQliteFunction();
            sProductCode = cGlobal.ProductCode;
            oTaskScheduler = new cTaskScheduler();
            sCommonStartUpKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            sVersionIndependantMainKey = @"Software\Telravo\PhotoRecovery";
            sHelperScheduleName = cGlobal.PhotoRecovery_TrayNag;
            // The file lives in the per-application app-data folder; when it is missing, an empty
            // SQLite file is created so the connection below has a file to open.
            string sDbPath = System.IO.Path.Combine(cUtils.getAppDataApplicationPath(), "Preferences.db");

            if (!File.Exists(sDbPath))
            {
                SQLiteConnection.CreateFile(sDbPath);
            }

            // GetSchema needs an open connection, so it is opened here if the helper left it
            // closed.
            ODatabaseFunctions.CreateConnection(sDbPath);
            if (ODatabaseFunctions.DatabaseConnection.State == ConnectionState.Closed)
            {
                ODatabaseFunctions.DatabaseConnection.Open();
            }

            // GetSchema("Tables") returns one row per table, and filtering on Table_Name shows
            // whether Settings_General exists; the create statement from cGlobal is passed to
            // deleteData only when the table is absent, so existing rows are kept.
            if (ODatabaseFunctions.DatabaseConnection.GetSchema("Tables").Select("Table_Name='Settings_General'").Length == 0)
            {
                ODatabaseFunctions.deleteData(cGlobal.SQLQueryCreateTable_Settings_General);
            }

            // Checked again so that the second schema query also runs on an open connection after
            // the helper call above.
            if (ODatabaseFunctions.DatabaseConnection.State == ConnectionState.Closed)
            {
                ODatabaseFunctions.DatabaseConnection.Open();
            }

            // Same existence test for Internet_Settings, whose columns hold the proxy flag,
            // address, port, auto-detect flag, authentication and credentials, plus an
            // autoincrement id and a timestamp default.
            if (ODatabaseFunctions.DatabaseConnection.GetSchema("Tables").Select("Table_Name='Internet_Settings'").Length == 0)
            {
                ODatabaseFunctions.deleteData(@"create table Internet_Settings(id INTEGER PRIMARY KEY AUTOINCREMENT, Use_Proxy INTEGER
                , server_address TEXT, port INTEGER, detect_settings INTEGER, authentication varchar(20), username varchar(20), password varchar(20), common_ispprogram varchar(20), time_stamp DATETIME default CURRENT_TIMESTAMP)");
            }

            // The setup connection is closed and replaced by a new, unopened SQLiteConnection on
            // the same connection string for the helper's later queries.
            if (ODatabaseFunctions.DatabaseConnection.State == ConnectionState.Open)
            {
                ODatabaseFunctions.DatabaseConnection.Close();
            }

            ODatabaseFunctions.oConnection = new SQLiteConnection(ODatabaseFunctions.DatabaseConnectionString);

            // Defaults stay in force until ShowGeneralSettings loads a stored row;
            // ScanCompressedFile and AutoSendLogs keep the bool default of false.
            AutoScan = false;
            AutoUpdate = true;
            AutoLaunch = false;
            AutoTrayNags = true;
            LanguagePref = 33;
            LogSend = false;
        }

        /// <summary>
        /// This method sets language in the registry
        /// </summary>
        public void SetLanguageInRegistry()
        {
            // Writes LanguageCode and LanguageID as the Language string and the LangID DWORD under
            // the product key, first in HKCU and then in HKLM, creating the key where it is
            // missing. Exceptions in this first block are dropped without logging, so a failure at
            // HKLM still leaves the HKCU values written.
            try
            {
                try
                {
                    // The English code is stored back into the property, not only used for the
                    // write.
                    if (string.IsNullOrEmpty(LanguageCode))
                    {
                        LanguageCode = cGlobal.ENGLISH_LANGUAGE_CODE;
                    }

                    RegistryKey oReg = Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath, true);

                    if (oReg == null)
                    {
                        oReg = Registry.CurrentUser.CreateSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath);
                    }

                    if (oReg != null)
                    {
                        oReg.SetValue("Language", LanguageCode, RegistryValueKind.String);
                        oReg.SetValue("LangID", LanguageID, RegistryValueKind.DWord);
                    }


                    // The HKLM write comes after HKCU; opening HKLM for writing can throw without
                    // admin rights, and that exception ends up in the empty catch below.
                    RegistryKey oReg2 = Registry.LocalMachine.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath, true);

                    if (oReg2 == null)
                    {
                        oReg2 = Registry.LocalMachine.CreateSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath);
                    }

                    if (oReg2 != null)
                    {
                        oReg2.SetValue("Language", LanguageCode, RegistryValueKind.String);
                        oReg2.SetValue("LangID", LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    // Second pass over the HKCU key: the values are written again only when a
                    // value name, lower-cased, equals cGlobal.PR_UNIQUE_ID.
                    RegistryKey oUserRegKeyIfPresent = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath, true);

                    if (oUserRegKeyIfPresent != null)
                    {
                        // First throws InvalidOperationException when no name matches, so a key
                        // without that value reaches the log entry below instead of the write.
                        if (!string.IsNullOrEmpty(oUserRegKeyIfPresent.GetValueNames().First(p => p.ToLower() == cGlobal.PR_UNIQUE_ID)))
                        {
                            oUserRegKeyIfPresent.SetValue("Language", LanguageCode, RegistryValueKind.String);
                            oUserRegKeyIfPresent.SetValue("LangID", LanguageID, RegistryValueKind.DWord);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the instance's ToString with the message; the outer catch handles any
                    // other exception the same way.
                    cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));

                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// This method gets language from registry
        /// </summary>
        public void GetLanguageFromRegistry()
        {
            // The result comes from HKCU when that key carries the PR_UNIQUE_ID value, otherwise
            // from HKLM, otherwise from these defaults of the English code and ID 0.
            string sLang = cGlobal.ENGLISH_LANGUAGE_CODE;
            int nLangID = 0;

            try
            {
                try
                {
                    // Read-only HKLM read. The properties are assigned inside this block as well,
                    // so they keep the HKLM values even if the HKCU read below throws.
                    RegistryKey oReg = Registry.LocalMachine.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath, false);

                    if (oReg != null)
                    {
                        // When the key exists but has no Language value, the default string.Empty
                        // is used, so LanguageCode ends up empty rather than English; a missing
                        // LangID likewise becomes 0.
                        sLang = Convert.ToString(oReg.GetValue("Language", string.Empty));
                        nLangID = Convert.ToInt32(oReg.GetValue("LangID", 0));
                        LanguageID = nLangID;
                        LanguageCode = sLang;
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format(@"GetLanguageFromRegistry {0} {1}", this, ex.Message));
                }

                // FirstOrDefault is used here, unlike in SetLanguageInRegistry, so a missing
                // marker value gives null, the test fails quietly, and the HKLM values stand.
                RegistryKey oUserRegKeyIfPresent = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + cGlobal.ProductRegistryKeyPath, false);

                if (oUserRegKeyIfPresent != null)
                {
                    if (!string.IsNullOrEmpty(oUserRegKeyIfPresent.GetValueNames().FirstOrDefault(p => p.ToLower() == cGlobal.PR_UNIQUE_ID)))
                    {
                        // Example: HKLM holds "de" with LangID 7 and HKCU holds the marker with
                        // "fr" and 12, so the properties end as "fr" and 12; without the marker
                        // they end as "de" and 7.
                        sLang = Convert.ToString(oUserRegKeyIfPresent.GetValue("Language", string.Empty));
                        nLangID = Convert.ToInt32(oUserRegKeyIfPresent.GetValue("LangID", 0));
                    }
                }

                // Assigned again so that the HKCU override, or the defaults when HKLM had no key,
                // reach the properties.
                LanguageID = nLangID;
                LanguageCode = sLang;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"GetLanguageFromRegistry {0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// The proxy fields are static, so every instance shares them, and GetInternetSettings
        /// resets them for all instances.
        /// </summary>
        private static bool _UseProxy;

        public static bool UseProxy
        {
            get { return _UseProxy; }
            set { _UseProxy = value; }
        }

        /// <summary>
        /// LoadProxySettings reads this only for a manually set proxy, to decide whether UserName
        /// and Passoword are attached as credentials.
        /// </summary>
        private static bool _UseAuthenication;

        public static bool UseAuthenication
        {
            get { return _UseAuthenication; }
            set { _UseAuthenication = value; }
        }

        private static bool _AutoDetectIESettings;

        public static bool AutoDetectIESettings
        {
            get { return cScanSettings._AutoDetectIESettings; }
            set { cScanSettings._AutoDetectIESettings = value; }
        }

        private static string _IPAddress;

        public static string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        private static int _Port;

        public static int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        private static string _UserName;

        public static string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private static string _Passoword;

        public static string Passoword
        {
            get { return _Passoword; }
            set { _Passoword = value; }
        }


        /// <summary>
        /// This method adds recovery in time period startup schedule list
        /// </summary>
        public void AddInStartupList()
        {
            // Registers the program to start at user logon, through a Task Scheduler task named
            // after the product code where possible, otherwise through a value in the HKLM Run
            // key. Nothing is returned; failures end in the log.
            try
            {
                bool bScheduleCheck = false;

                // Reset because AddTrayNagInStartList leaves the shared field holding a tray-nag
                // name, and CreateTaskInSchedulerLib names its task from it.
                sProductCode = cGlobal.ProductCode;

                string sCmdParam = string.Empty;

                // With AutoScan on, the autoscan switch becomes the program's argument; otherwise
                // the argument is empty.
                if (AutoScan)
                {
                    sCmdParam = cGlobalSettings.AUTOSCAN_COMMAND;
                }

                // A task is tried only when the scheduler service is present and the OS major
                // version is above 5; otherwise, or when task creation reports false, the Run-key
                // write below is used.
                if (oTaskScheduler.IsSchedulerService() && Environment.OSVersion.Version.Major > 5)
                {
                    bScheduleCheck = CreateTaskInSchedulerLib(sCmdParam);
                }

                if (!bScheduleCheck)
                {
                    RegistryKey oReg = null;

                    try
                    {
                        oReg = Registry.LocalMachine.CreateSubKey(sCommonStartUpKey);

                        if (oReg != null)
                        {
                            // The value data is the quoted executable path, a space, and the
                            // argument; for example, C:\Apps\pr.exe with argument -x gives
                            // "\"C:\Apps\pr.exe\" -x", and an empty argument leaves a trailing
                            // space.
                            oReg.SetValue(sProductCode, "\"" + Application.ExecutablePath + "\" " + sCmdParam);
                            oReg.Close();
                            oReg = null;
                            bScheduleCheck = true;
                        }
                    }
                    catch (Exception)
                    {
                        // Creating the HKLM key can throw without admin rights; the exception is
                        // dropped and the method returns without a startup entry.
                        bScheduleCheck = false;
                    }
                    finally
                    {
                        // Closes the key only when an exception came after it was opened; on
                        // success it was already closed and set to null.
                        if (oReg != null)
                        {
                            oReg.Close();
                            oReg = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// This method gets the name of the built-in users group
        /// </summary>
        public string GetUserGroups()
        {
            // Resolves the built-in Users group SID to its account name, which is localized (for
            // example "BUILTIN\Users" on English systems); Translate throws when the SID cannot be
            // mapped, and the task helpers that call this catch it.
            SecurityIdentifier oUser = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            IdentityReference group = oUser.Translate(typeof(NTAccount));
            return group.Value;
        }

        /// <summary>
        /// This method creates schedule for WinVista/Win7 recovery startup
        /// </summary>
        private bool CreateTaskInSchedulerLib(string taskParameter)
        {
            // Builds and registers a logon-triggered task under sProductCode that runs this
            // executable with taskParameter for members of the Users group. The returned flag is
            // the result of cTaskScheduler.CreateSchedule, not of the registration, so the task is
            // still registered when that call returns false, and the caller then also writes the
            // Run-key value.
            bool bSchedule = false;

            try
            {

                // Get the service on the local machine
                TaskService oTS = new TaskService();

                // Remove an existing task with the same name
                if (oTS.RootFolder.Tasks.Count(delegate(Task task) { return task.Name.ToLower() == sProductCode.ToLower(); }) > 0)
                {
                    // Task names are compared in lower case, so an existing task that differs only
                    // in case is found and deleted before the new one is registered.
                    oTS.RootFolder.DeleteTask(sProductCode);
                }

                TaskDefinition td = oTS.NewTask();
                // Normal priority and no battery restrictions, so the task starts and keeps
                // running on battery power.
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                // A group logon type with the Users group makes the task run for any member who
                // logs on, not only for the account that created it.
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;

                // The caller's version check already guarantees this; the task then runs with the
                // highest privileges the logged-on user has.
                if ((Environment.OSVersion.Version.Major) > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest; // Vista/Win7; Do not assign to XP
                }

                // Default trigger settings and the definition are passed by ref, so td is
                // registered below in whatever state CreateSchedule leaves it.
                cTaskScheduler.TriggerSettings _tsTempTriggerSettings = new cTaskScheduler.TriggerSettings();

                td.Triggers.Add(Microsoft.Win32.TaskScheduler.Trigger.CreateTrigger(TaskTriggerType.Logon));
                td.Actions.Add(new ExecAction(Application.ExecutablePath, taskParameter, null));

                bSchedule = oTaskScheduler.CreateSchedule(ref _tsTempTriggerSettings, ref td);
               
                // Any task with the same name was deleted above; oTS is disposed only on this
                // path, not when an exception jumps to the catch.
                oTS.RootFolder.RegisterTaskDefinition(this.sProductCode, td);
                oTS.Dispose();


            }
            catch (Exception ex)
            {
                bSchedule = false;
                // Logs the full exception text, stack trace included, rather than only the
                // message.
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.ToString()));
            }

            return bSchedule;
        }

        /// <summary>
        /// Removes the tray-nag startup entries: the scheduled task and the Run-key values in HKLM
        /// and HKCU named by sHelperScheduleName, plus the ones named cGlobal.PhotoRecovery_TrayNag
        /// for admins. Any exception stops the remaining steps and is logged.
        /// </summary>
        public void RemoveTrayNagFromStartupList()
        {
            try
            {
                // The task part is skipped when the scheduler service is unavailable, but the
                // Run-key part below still runs.
                if (oTaskScheduler.IsSchedulerService())
                {
                    // Get the service on the local machine
                    TaskService oTS = new TaskService();

                    if (oTS.RootFolder.Tasks.Count(delegate(Task task) { return task.Name.ToLower() == sHelperScheduleName.ToLower(); }) > 0)
                    {
                        oTS.RootFolder.DeleteTask(sHelperScheduleName);
                    }

                    // sHelperScheduleName is set from this same constant in the constructor, so
                    // this branch looks up the same task name again.
                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oTS.RootFolder.Tasks.Count(delegate(Task task) { return task.Name.ToLower() == cGlobal.PhotoRecovery_TrayNag.ToLower(); }) > 0)
                        {
                            oTS.RootFolder.DeleteTask(cGlobal.PhotoRecovery_TrayNag);
                        }

                    }
                }

                // Opening HKLM for writing can throw without admin rights; because HKLM and HKCU
                // share one try, that also skips the HKCU cleanup.
                RegistryKey oRegLM = Registry.LocalMachine.OpenSubKey(sCommonStartUpKey, true);

                if (oRegLM != null)
                {
                    string[] aReg = oRegLM.GetValueNames();
                    // The value names are copied into a list once; List.Contains compares exactly,
                    // so a value whose name differs only in case is not matched.
                    List<string> oRegKeynames = new List<string>(aReg.Length);
                    oRegKeynames.AddRange(aReg);

                    if (oRegKeynames.Contains(sHelperScheduleName))
                    {
                        oRegLM.DeleteValue(sHelperScheduleName);
                    }

                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oRegKeynames.Contains(cGlobal.PhotoRecovery_TrayNag))
                        {
                            oRegLM.DeleteValue(cGlobal.PhotoRecovery_TrayNag);
                        }
                    }

                    oRegLM.Close();
                }

                // Same cleanup for the current user's Run key.
                RegistryKey oRegCU = Registry.CurrentUser.OpenSubKey(sCommonStartUpKey, true);

                if (oRegCU != null)
                {
                    string[] aReg = oRegCU.GetValueNames();
                    List<string> oRegKeynames = new List<string>(aReg.Length);
                    oRegKeynames.AddRange(aReg);

                    if (oRegKeynames.Contains(sHelperScheduleName))
                    {
                        oRegCU.DeleteValue(sHelperScheduleName);
                    }

                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oRegKeynames.Contains(cGlobal.PhotoRecovery_TrayNag))
                        {
                            oRegCU.DeleteValue(cGlobal.PhotoRecovery_TrayNag);
                        }
                    }
                    oRegCU.Close();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Registers a startup entry for the tray nag. When sCmdParam contains cGlobal.ACHIEVER, it
        /// instead replaces the product's startup entry with one under the tray-nag schedule name.
        /// Then, like AddInStartupList, it uses a task where possible and otherwise the HKLM Run
        /// key.
        /// </summary>
        public void AddTrayNagInStartList(string sCmdParam)
        {
            try
            {
                bool bScheduleCheck = false;

                // Existing product and tray-nag entries are removed first through the global
                // cGlobal.oScanSettings instance, which may be a different object from this one,
                // while the new name is set only on this instance's sProductCode.
                if (!String.IsNullOrEmpty(sCmdParam) && sCmdParam.Contains(cGlobal.ACHIEVER))
                {
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.ProductCode);
                    cGlobal.oScanSettings.RemoveTrayNagFromStartupList();
                    sProductCode = cGlobal.TrayNagScheduleName;
                    // AutoScan is also read from the global instance; when it is set, each
                    // occurrence of the ACHIEVER text in the argument is replaced by the autoscan
                    // switch.
                    if (cGlobal.oScanSettings.AutoScan)
                    {
                        sCmdParam = sCmdParam.Replace(cGlobal.ACHIEVER, cGlobalSettings.AUTOSCAN_COMMAND);
                    }
                }
                else
                {
                    // A null or empty argument lands here; the Run-key value then holds the quoted
                    // path followed by a space.
                    sProductCode = cGlobal.PhotoRecovery_TrayNag;
                }

                // sProductCode keeps this tray name after the method returns, until
                // AddInStartupList resets it.
                if (oTaskScheduler.IsSchedulerService() && Environment.OSVersion.Version.Major > 5)
                {
                    bScheduleCheck = CreateTaskInScheduler(sCmdParam);
                }

                if (!bScheduleCheck)
                {
                    RegistryKey oReg = null;

                    try
                    {
                        oReg = Registry.LocalMachine.CreateSubKey(sCommonStartUpKey);

                        if (oReg != null)
                        {
                            // Same Run-key write as in AddInStartupList, under the name chosen
                            // above.
                            oReg.SetValue(sProductCode, "\"" + Application.ExecutablePath + "\" " + sCmdParam);
                            oReg.Close();
                            oReg = null;
                            bScheduleCheck = true;
                        }
                    }
                    catch (Exception)
                    {
                        bScheduleCheck = false;
                    }
                    finally
                    {
                        if (oReg != null)
                        {
                            oReg.Close();
                            oReg = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// This method creates schedule for WinVista/Win7 recovery startup
        /// </summary>
        private bool CreateTaskInScheduler(string taskParameter)
        {
            // Same steps and result rule as CreateTaskInSchedulerLib: any task named sProductCode
            // is replaced, and the returned flag reflects CreateSchedule, not the registration.
            bool bSchedule = false;

            try
            {
                // Get the service on the local machine
                TaskService oTS = new TaskService();

                // Remove an existing task with the same name
                if (oTS.RootFolder.Tasks.Count(delegate(Task task) { return task.Name.ToLower() == sProductCode.ToLower(); }) > 0)
                {
                    oTS.RootFolder.DeleteTask(sProductCode);
                }

                TaskDefinition td = oTS.NewTask();
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;

                if ((Environment.OSVersion.Version.Major) > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest; // Vista/Win7; Do not assign to XP
                }

                cTaskScheduler.TriggerSettings _tsTempTriggerSettings = new cTaskScheduler.TriggerSettings();

                td.Triggers.Add(Microsoft.Win32.TaskScheduler.Trigger.CreateTrigger(TaskTriggerType.Logon));
                td.Actions.Add(new ExecAction(Application.ExecutablePath, taskParameter, null));

                bSchedule = oTaskScheduler.CreateSchedule(ref _tsTempTriggerSettings, ref td);

                // Register the task in the root folder of the service
                oTS.RootFolder.RegisterTaskDefinition(this.sProductCode, td);
                oTS.Dispose();

            }
            catch (Exception ex)
            {
                bSchedule = false;
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.ToString()));
            }

            return bSchedule;
        }

        /// <summary>
        /// The task and the Run key values are removed by the name passed in and, for admins, the
        /// Run key values named ProductCode as well.
        /// </summary>
        public void RemoveFromStartupList(string ScheduleName)
        {
            // Each exception is swallowed without logging, so a failure at any step silently skips
            // the rest.
            try
            {
                if (oTaskScheduler.IsSchedulerService())
                {

                    // Get the service on the local machine
                    TaskService oTS = new TaskService();

                    // Task names are matched case-insensitively, as in the other task lookups.
                    if (oTS.RootFolder.Tasks.Count(task => task.Name.ToLower() == ScheduleName.ToLower()) > 0)
                    {
                        oTS.RootFolder.DeleteTask(ScheduleName);
                    }

                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oTS.RootFolder.Tasks.Count(task => task.Name.ToLower() == ScheduleName.ToLower()) > 0)
                        {
                            oTS.RootFolder.DeleteTask(ScheduleName);
                        }
                    }

                }

                // For admins, the value named cGlobal.ProductCode is removed along with
                // ScheduleName; the names are captured in a list before any deletion.
                RegistryKey localRegKey = Registry.LocalMachine.OpenSubKey(sCommonStartUpKey, true);
                if (localRegKey != null)
                {
                    string[] aReg = localRegKey.GetValueNames();
                    List<string> oRegKeynames = new List<string>(aReg.Length);
                    oRegKeynames.AddRange(aReg);
                    if (oRegKeynames.Contains(ScheduleName))
                    {
                        localRegKey.DeleteValue(ScheduleName);
                    }

                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oRegKeynames.Contains(cGlobal.ProductCode))
                        {
                            localRegKey.DeleteValue(cGlobal.ProductCode);
                        }
                    }
                    localRegKey.Close();
                }

                // The current user's Run key gets the same treatment.
                RegistryKey currentUserReg = Registry.CurrentUser.OpenSubKey(sCommonStartUpKey, true);

                if (currentUserReg != null)
                {
                    string[] aReg = currentUserReg.GetValueNames();
                    List<string> oRegKeynames = new List<string>(aReg.Length);
                    oRegKeynames.AddRange(aReg);
                    if (oRegKeynames.Contains(ScheduleName))
                    {
                        currentUserReg.DeleteValue(ScheduleName);
                    }

                    if (cGlobalSettings.IsUserAdmin())
                    {
                        if (oRegKeynames.Contains(cGlobal.ProductCode))
                        {
                            currentUserReg.DeleteValue(cGlobal.ProductCode);
                        }
                    }

                    currentUserReg.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method creates schedule for WinVista/Win7 recovery startup
        /// </summary>
        private bool SchedulerlibForCommonStartUp(string taskParameter, int day)
        {
            // Builds the same logon task as CreateTaskInSchedulerLib, named from whatever
            // sProductCode holds at the time, but delays it by day days; the flag again comes from
            // CreateSchedule.
            bool bSchedule = false;
            try
            {
                // Get the service on the local machine
                TaskService oTS = new TaskService();

                // Remove an existing task with the same name
                if (oTS.RootFolder.Tasks.Count(delegate(Task task) { return task.Name.ToLower() == sProductCode.ToLower(); }) > 0)
                {
                    oTS.RootFolder.DeleteTask(sProductCode);
                }

                TaskDefinition td = oTS.NewTask();
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;

                if ((Environment.OSVersion.Version.Major) > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest; // Vista/Win7; Do not assign to XP
                }

                cTaskScheduler.TriggerSettings _tsTempTriggerSettings = new cTaskScheduler.TriggerSettings();

                td.Triggers.Add(Microsoft.Win32.TaskScheduler.Trigger.CreateTrigger(TaskTriggerType.Logon));
                // A trigger is active only from its start boundary, so day = 7 means the task
                // fires at logons from one week after this call onward, and 0 makes it active at
                // once.
                td.Triggers[0].StartBoundary = System.DateTime.Now.AddDays(day);
                td.Actions.Add(new ExecAction(Application.ExecutablePath, taskParameter, null));

                bSchedule = oTaskScheduler.CreateSchedule(ref _tsTempTriggerSettings, ref td);

                oTS.RootFolder.RegisterTaskDefinition(this.sProductCode, td);
                oTS.Dispose();

            }
            catch (Exception ex)
            {
                bSchedule = false;
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.ToString()));
            }
            return bSchedule;
        }

        /// <summary>
        /// This method gets internet settings
        /// </summary>
        public static void GetInternetSettings()
        {
            // Resets the shared proxy fields to auto-detect on, proxy off, empty address and
            // credentials, and port 0; _UseAuthenication is left as it was.
            try
            {
                _AutoDetectIESettings = true;
                _UseProxy = false;
                string sEmptyString = string.Empty;
                _Passoword = sEmptyString;
                _UserName = sEmptyString;
                _IPAddress = sEmptyString;
                _Port = 0;

                DataSet ds = null;

                if (ds != null)
                {
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToInt32(ds.Tables[0].Rows[0]["Use_Proxy"]) == 1)
                        {
                            _UseProxy = Convert.ToBoolean(ds.Tables[0].Rows[0]["Use_Proxy"]);
                            _IPAddress = Convert.ToString(ds.Tables[0].Rows[0]["server_address"]);
                            _Port = Convert.ToInt32(Convert.ToString(ds.Tables[0].Rows[0]["port"]) == string.Empty ? 0 : ds.Tables[0].Rows[0]["port"]);
                            _AutoDetectIESettings = Convert.ToBoolean(ds.Tables[0].Rows[0]["detect_settings"]);
                            _UseAuthenication = Convert.ToBoolean(ds.Tables[0].Rows[0]["Authentication"]);
                            _UserName = Convert.ToString(ds.Tables[0].Rows[0]["Username"]);
                            _Passoword = Convert.ToString(ds.Tables[0].Rows[0]["password"]);
                        }
                        else
                        {
                            _AutoDetectIESettings = true;
                            _UseProxy = false;
                            string sEmpty = string.Empty;
                            _Passoword = sEmpty;
                            _UserName = sEmpty;
                            _IPAddress = sEmpty;
                            _Port = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", "Proxy Settings", ex.Message));
            }
        }

        /// <summary>
        /// This method loads proxy settings
        /// </summary>
        public WebProxy LoadProxySettings()
        {
            // Refreshes the shared fields through GetInternetSettings and builds a proxy from
            // them. Only with a proxy enabled and auto-detect off is a WebProxy built from
            // IPAddress and Port, carrying a NetworkCredential when authentication is on; every
            // other combination returns WebProxy.GetDefaultProxy(). An exception leaves the result
            // null.
            WebProxy oWebProxy = null;

            try
            {
                GetInternetSettings();

                if (_UseProxy == true)
                {
                    if (_AutoDetectIESettings != true)
                    {
                        // For example, Port 8080 with authentication on gives a proxy at IPAddress
                        // on port 8080 carrying UserName and Passoword.
                        oWebProxy = new WebProxy(_IPAddress, _Port);

                        if (_UseAuthenication == true)
                        {
                            NetworkCredential oCredential = new NetworkCredential(_UserName, _Passoword);
                            oWebProxy.Credentials = oCredential;
                        }
                    }
                    else
                    {
                        oWebProxy = WebProxy.GetDefaultProxy(); //This one retrieves the IE settings itself
                    }
                }
                else
                {
                    oWebProxy = WebProxy.GetDefaultProxy(); //This one retrieves the IE settings itself
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }

            return oWebProxy;
        }
        /// <summary>
        /// Decides whether the startup entries pass the autoscan switch; stored in the AutoScan
        /// column.
        /// </summary>
        private bool _AutoScan;

        public bool AutoScan
        {
            get { return _AutoScan; }
            set { _AutoScan = value; }
        }

        private bool _AutoLaunch;

        public bool AutoLaunch
        {
            get { return _AutoLaunch; }
            set { _AutoLaunch = value; }
        }

        /// <summary>
        /// Read from the column named by cGlobal.AutoShowTrayNag and written to the
        /// AutoshowTrayNags column.
        /// </summary>
        private bool _AutoTrayNags;

        public bool AutoTrayNags
        {
            get { return _AutoTrayNags; }
            set { _AutoTrayNags = value; }
        }

        private bool _AutoUpdate;

        public bool AutoUpdate
        {
            get { return _AutoUpdate; }
            set { _AutoUpdate = value; }
        }

        private bool _ScanCompressedFile;

        public bool ScanCompressedFile
        {
            get { return _ScanCompressedFile; }
            set { _ScanCompressedFile = value; }
        }


        /// <summary>
        /// Loaded and saved with the other settings; SaveGeneralSettings always takes it from this
        /// property because the overload has no parameter for it.
        /// </summary>
        private bool _AutoSendLogs;

        public bool AutoSendLogs
        {
            get { return _AutoSendLogs; }
            set { _AutoSendLogs = value; }
        }

        /// <summary>
        /// The constructor sets this to false; neither ShowGeneralSettings nor SaveGeneralSettings
        /// reads or writes it or LogSendDate.
        /// </summary>
        private bool _LogSend;

        public bool LogSend
        {
            get { return _LogSend; }
            set { _LogSend = value; }
        }

        private DateTime _LogSendDate;

        public DateTime LogSendDate
        {
            get { return _LogSendDate; }
            set { _LogSendDate = value; }
        }


        /// <summary>
        /// Copies the first row of Settings_General into the properties; with no table or no row
        /// the current values stay. A DBNull or invalid value makes Convert throw, and the
        /// exception is logged, so the properties before the failing column are updated and the
        /// rest stay unchanged.
        /// </summary>
        public void ShowGeneralSettings()
        {
            try
            {
                if (ODatabaseFunctions.doesTableExist("Settings_General"))
                {
                    DataSet ds = ODatabaseFunctions.SelectData(cGlobal.SQLQuerySelect_Settings_General);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.AutoScan = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoScan"]);
                        this.AutoUpdate = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoUpdate"]);
                        this.AutoLaunch = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoLaunch"]);
                        this.ScanCompressedFile = Convert.ToBoolean(ds.Tables[0].Rows[0]["ScanCompressedfile"]);
                        this.ExitOnClose = Convert.ToBoolean(ds.Tables[0].Rows[0]["ExitOnClose"]);
                        this.LanguagePref = Convert.ToInt32(ds.Tables[0].Rows[0]["language_pref"]);
                        this.AutoSendLogs = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoSendLogs"]);
                        // The column name comes from cGlobal.AutoShowTrayNag.
                        this.AutoTrayNags = Convert.ToBoolean(ds.Tables[0].Rows[0][cGlobal.AutoShowTrayNag]);
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Saves the current property values through the overload below.
        /// </summary>
        public bool SaveGeneralSettings()
        {
            return this.SaveGeneralSettings(AutoScan, AutoUpdate, AutoLaunch, ScanCompressedFile, ExitOnClose, LanguagePref, AutoTrayNags);
        }

        /// <summary>
        /// Keeps a single row: the row with the highest id is updated when there is one, otherwise
        /// a row is inserted. Returns true only when the table exists and no exception occurred.
        /// </summary>
        public bool SaveGeneralSettings(bool oAutoScan, bool oAutoUpdate, bool oAutoLaunch, bool oScanCompressed
                                                , bool oExitOnClose, int olanguagePref, bool oAutoTrayNags)
        {
            bool bSaveSettingStatus = false;

            try
            {
                if (ODatabaseFunctions.doesTableExist("Settings_General"))
                {
                    // A result of 0 is treated as an empty table and leads to the insert branch.
                    uint nID = ODatabaseFunctions.getMax("Settings_General", "id");

                    if (nID > 0)
                    {
                        // Booleans are written as 0 or 1; for example, AutoScan true, preference
                        // 33 and highest id 4 give "... AutoScan = 1, ... language_pref = 33, ...
                        // where ID = 4", and deleteData runs the statement.
                        ODatabaseFunctions.deleteData(string.Format(@"UPDATE Settings_General SET AutoScan = {0}, AutoUpdate = {1}, AutoLaunch = {2}, ScanCompressedfile = {3}, ExitOnClose = {4}, language_pref = {5}, AutoSendLogs = {6}, AutoshowTrayNags = {7} where ID = {8}", Convert.ToInt32(oAutoScan), Convert.ToInt32(oAutoUpdate), Convert.ToInt32(oAutoLaunch), Convert.ToInt32(oScanCompressed), Convert.ToInt32(oExitOnClose), olanguagePref, Convert.ToInt32(AutoSendLogs), Convert.ToInt32(oAutoTrayNags), nID));
                    }
                    else
                    {
                        // The same eight columns as in the update, with values given as strings of
                        // 0 or 1 and the preference number, paired with the column names by
                        // position.
                        ODatabaseFunctions.insertData("Settings_General", new string[] { "AutoScan", "AutoUpdate", "AutoLaunch", "ScanCompressedfile", "ExitOnClose", "language_pref", "AutoSendLogs", "AutoshowTrayNags" }, new byte[] { 2, 2, 2, 2, 2, 2, 2, 2 }, new string[] { Convert.ToInt32(oAutoScan).ToString(), Convert.ToInt32(oAutoUpdate).ToString(), Convert.ToInt32(oAutoLaunch).ToString(), Convert.ToInt32(oScanCompressed).ToString(), Convert.ToInt32(oExitOnClose).ToString(), olanguagePref.ToString(), Convert.ToInt32(AutoSendLogs).ToString(), Convert.ToInt32(oAutoTrayNags).ToString() });

                    }
                    bSaveSettingStatus = true;
                }

                // Runs even when the table is missing, so the registry language is written in any
                // case; SetLanguageInRegistry catches its own errors, so they never change the
                // returned flag.
                SetLanguageInRegistry();

            }
            catch (Exception ex)
            {
                bSaveSettingStatus = false;
                cUtils.WriteToFile(string.Format(@"{0} {1}", this, ex.Message));
            }

            return bSaveSettingStatus;
        }
    }
}
