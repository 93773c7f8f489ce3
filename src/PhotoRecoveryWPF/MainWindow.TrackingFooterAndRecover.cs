/*
 * Builds and sends usage-tracking requests, runs small UI helpers for the settings panel and for
 * opening folders, and carries out the photo recovery save. Tracking goes from TrackEvent or
 * FireEventTrackingPixelInThread onto background threads, then through string formatting into
 * ReturnFormattedPixelURL and URLTracking, which run through UiInvoke. Recovery starts in
 * f_DoRecover, which creates the BackgroundWorker held in both m_oWorkerRecovery and
 * cGlobal.oWorkerRecovery. SaveCheckedFilesUsingSharpZip reads that worker's cancellation flag
 * while writing the checked entries of cGlobal.PRImageList into nDir. The two
 * GetPhotosFromDatabase overloads read the PhotoRecovery table into a four-column DataTable, and
 * most methods catch exceptions, logging them through cUtils.WriteToFile or returning a fallback
 * value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Threading;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using File = System.IO.File;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
        #region -= Pixel Tracking URL =-
        /// <summary>
        /// Method formats the URL for tracking custom events w/ Pixel URL
        /// </summary>
        /// <param name="a_URL"></param>
        /// <param name="a_sEventName"></param>
        /// <param name="a_sEventType"></param>
        /// <param name="nagParent"></param>
        /// <param name="i_sSource"></param>
        /// <param name="s_sDayNagNum"></param>
        /// <param name="a_sEventDescription"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String combineURLForTracking_PixelURL(String a_URL, String a_sEventName, String a_sEventType, String nagParent, String i_sSource, String s_sDayNagNum, String a_sEventDescription)
        {
            // Returns a tracking URL made of a base URL chosen by build type, followed by a query
            // string whose fields depend on which nag values are given, with nag_view derived from
            // the event type. Any exception returns a_URL unchanged, so a failure still yields the
            // caller's own URL.
            try
            {
                string sCombinedURLForTracking = "";
                string sReminderViewType = string.Empty;
                // The build type picks which cProgramVariableMethods helper turns a_URL into the
                // base, and every type other than IPBUILD and CMPBUILD falls through to
                // combineUrl.
                cEnums.eBuildType buildType = CheckBuildType();
                switch (buildType)
                {
                    case cEnums.eBuildType.IPBUILD:
                        sCombinedURLForTracking = cProgramVariableMethods.combineUrlForIPBuild(a_URL, null, null, false, false);
                        break;
                    case cEnums.eBuildType.CMPBUILD:
                        sCombinedURLForTracking = cProgramVariableMethods.combineUrlForCMPBuild(a_URL, null, null, false, false);
                        break;
                    default:
                        sCombinedURLForTracking = cProgramVariableMethods.combineUrl(a_URL, null, null, null, false, false);
                        break;
                }

                // Enum names are compared as strings, so a_sEventType must match a name exactly.
                // "Show" or "BTN_Click" give Open, "BTN_Close" or "BTN_Back" give Not_Now, and
                // anything else, including null or empty, gives Offer.
                if (a_sEventType == AppActions.Show.ToString() || a_sEventType == AppActions.BTN_Click.ToString())
                    sReminderViewType = "Open";
                else if (a_sEventType == AppActions.BTN_Close.ToString() || a_sEventType == AppActions.BTN_Back.ToString())
                    sReminderViewType = "Not_Now";
                else
                    sReminderViewType = "Offer";

                String sCombinedURL = "";
                // There are four query shapes. nag_parent appears only when nagParent is
                // non-empty, and nag_source and nag_day_num appear together when either of them is
                // non-empty, so the empty one of that pair is sent as an empty field. Example:
                // nagParent "home", i_sSource "" and s_sDayNagNum "3" give
                // ...&nag_parent=home&nag_source=&nag_day_num=3&nag_view=...
                if (!string.IsNullOrEmpty(nagParent))
                {
                    if (!string.IsNullOrEmpty(i_sSource) || !string.IsNullOrEmpty(s_sDayNagNum))
                    {
                        // affcode is always filled with the constant 1 and install_date with
                        // cGlobal.sFisrtInstall, and the caller's values are inserted as given.
                        sCombinedURL = String.Format(
                        "{0}?appver=1" + // Event Version
                        "&affcode={1}" + // affilate id
                                        "&event_name={2}" +
                                        "&event_type={3}" +
                                        "&install_date={4}" +
                                        "&nag_parent={5}" +
                                        "&nag_source={6}" +
                                        "&nag_day_num={7}" + // dayNagCount
                                        "&nag_view={8}",
                        sCombinedURLForTracking, 1, a_sEventName, a_sEventType, cGlobal.sFisrtInstall, nagParent, i_sSource, s_sDayNagNum, sReminderViewType);
                    }
                    else
                    {
                        sCombinedURL = String.Format(
                        "{0}?appver=1" + // Event Version
                        "&affcode={1}" + // affilate id
                                        "&event_name={2}" +
                                        "&event_type={3}" +
                                        "&install_date={4}" +
                                        "&nag_parent={5}" +
                                        "&nag_view={6}",
                        sCombinedURLForTracking, 1, a_sEventName, a_sEventType, cGlobal.sFisrtInstall, nagParent, sReminderViewType);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(i_sSource) || !string.IsNullOrEmpty(s_sDayNagNum))
                    {
                        sCombinedURL = String.Format(
                        "{0}?appver=1" + // Event Version
                        "&affcode={1}" + // affilate id
                                        "&event_name={2}" +
                                        "&event_type={3}" +
                                        "&install_date={4}" +
                                        "&nag_source={5}" +
                                        "&nag_day_num={6}" + // dayNagCount
                                        "&nag_view={7}",
                        sCombinedURLForTracking, 1, a_sEventName, a_sEventType, cGlobal.sFisrtInstall, i_sSource, s_sDayNagNum, sReminderViewType);
                    }
                    else
                    {
                        sCombinedURL = String.Format(
                        "{0}?appver=1" + // Event Version
                        "&affcode={1}" + // affilate id
                                        "&event_name={2}" +
                                        "&event_type={3}" +
                                        "&install_date={4}" +
                                        "&nag_view={5}",
                        sCombinedURLForTracking, 1, a_sEventName, a_sEventType, cGlobal.sFisrtInstall, sReminderViewType);
                    }
                }


                // The description is appended last, after nag_view, and only when it is non-empty.
                if (!String.IsNullOrEmpty(a_sEventDescription))
                    sCombinedURL = string.Format("{0}&event_description={1}", sCombinedURL, a_sEventDescription);

                return sCombinedURL;
            }
            catch (Exception exc)
            {
                return a_URL;
            }
        }



        /// <summary>
        /// Queues the formatted tracking call on the thread pool so the caller returns at once.
        /// Only a failure to queue is logged here, because exceptions inside the work item are
        /// caught by FireEvent_TrackingPixel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FireEventTrackingPixelInThread(string format, params object[] args)
        {
            try
            {
                ThreadPool.QueueUserWorkItem((objUIState) =>
                {
                    // With an object[] argument this call binds to the params overload below,
                    // which formats the label first.
                    FireEvent_TrackingPixel(format, args);
                });
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format("{0}:FireEventTrackingPixelInThread, Error: {1}", this.Name, exc.Message));
            }
        }



        /// <summary>
        /// Method formats the event label & fires pixel tracking.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FireEvent_TrackingPixel(string format, params object[] args)
        {
            try
            {
                // format is a composite format string: "scan_{1}" with args "", "start", ""
                // becomes "scan_start". A format item beyond the supplied args throws a
                // FormatException, which is logged, and the event is dropped.
                var s1 = string.Format(format, args);
                FireEvent_TrackingPixel(eventLabel: s1, eventValue: 1);
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format("{0}:FireEvent_TrackingPixel, Error: {1}", this.Name, exc.Message));
            }
        }



        /// <summary>
        /// Method to fire event for spc_app tracking on Pixel with event name, event category and other default values
        /// </summary>
        /// <param name="eventLabel"></param>
        /// <param name="eventCategory"></param>
        /// <param name="eventAction"></param>
        /// <param name="eventValue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FireEvent_TrackingPixel(string eventLabel, string eventCategory = "spc_winapp", string eventAction = "btnclick", int eventValue = 1)
        {
            // Builds the pixel URL and sends it inside UiInvoke. The formatting overload always
            // passes eventValue 1, so on that path only the label differs between events.
            try
            {
                UiInvoke(delegate
                {
                    var i1 = ReturnFormattedPixelURL(eventLabel, eventCategory, eventAction, eventValue);
                    URLTracking(i1);
                });
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(string.Format("{0}:FireEvent_TrackingPixel, Error: {1}", this.Name, exc.Message));
            }
        }

        /// <summary>
        /// Fills the fixed tracking template by plain string replacement. It puts in the MAC
        /// address, eventCategory as sub_type, eventAction, eventLabel and eventValue, plus the
        /// BTG, OS and .NET version values from cGlobal. Values are inserted as given, and any
        /// exception returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReturnFormattedPixelURL(string eventLabel, string eventCategory = "spc_winapp",
            string eventAction = "btnclick", int eventValue = 1)
        {
            try
            {
                string urlForTracking = "http://tracking.example/events?mac_address={mac}&sub_type={subtype}&event_category={ec}&event_action={ea}&event_label={l}&value={v}&revenue=&btg={btg}&os_version={osVer}&dotnetversion={dotNetVer}&sub=<@site>";
                return
                    urlForTracking.Replace("{mac}", cUtils.MacAddress)
                        .Replace("{subtype}", eventCategory)
                        .Replace("{ea}", eventAction)
                        .Replace("{l}", eventLabel)
                        .Replace("{v}", eventValue.ToString())
                        .Replace("{btg}", cGlobal.GeneralBTG())
                        .Replace("{osVer}", cGlobal.GetOSVersionName())
                        .Replace("{dotNetVer}", cGlobal.GetDotNetVersion());
            }
            catch (Exception exc)
            {
                return string.Empty;
            }

        }


        /// <summary>
        /// Starts a new dedicated thread for each call so the caller never waits. With
        /// bFireNagTracking true, param1 is used as a format string whose {1} is param2, while {0}
        /// and {2} are empty. With false, urlForTrackingSilently is sent directly through
        /// URLTracking with true as its second argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TrackEvent(string param1, string param2, bool bFireGA, bool bFireNagTracking = true,
            string urlForTrackingSilently = "", string nagSource = "", string dayNagNum = "", string nagParent = "", string sReminderOfferType = "")
        {
            new System.Threading.Thread(() =>
            {
                if (bFireNagTracking)
                {
                    // Example: param1 "btn_{1}" and param2 "recover" fire the label "btn_recover".
                    // The work passes from this new thread to a pool thread before it reaches
                    // UiInvoke.
                    FireEventTrackingPixelInThread(param1, "", param2, "");
                }
                else
                {
                    URLTracking(urlForTrackingSilently, true);
                }
            }).Start();
        }

        #endregion

        #region -= Set Sync =-

        /// <summary>
        /// Runs UC_AboutPR through UiInvoke. Any exception that reaches this method is logged and
        /// not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAfterRegister()
        {
            try
            {
                UiInvoke(new Action(UC_AboutPR));
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile("MainWindow, setAfterRegister:" + exc.Message);
            }
        }

        /// <summary>
        /// Runs ReloadLocalizedStrings through UiInvoke, and exceptions are only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFooter()
        {
            try
            {
                UiInvoke(new Action(ReloadLocalizedStrings));
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile("MainWindow, updateFooter:" + exc.Message);
            }
        }
        #endregion

        #region .......... Animation ..........
        /// <summary>
        /// Looks up the storyboard by key in the window's resources and starts it with
        /// SettingsPanel as the target of its animations. If the key is missing, the as-cast yields
        /// null and Begin throws, which is caught and logged, so nothing animates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowHideThought(string animationName, Button uncheckBtn, Button checkBtn, StackPanel SettingsPanel)
        {

            try
            {
                var animation = this.Resources[animationName] as Storyboard;
                animation.Begin(SettingsPanel);
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile("MainWindow, ShowHideThought:" + exc.Message);
            }
        }

        /// <summary>
        /// Shows the settings menu with the named storyboard; an empty name hides it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuShowHide(string animationName, Button uncheckBtn, Button checkBtn, StackPanel SettingsPanel)
        {
            // A null or empty name falls back to the "showleftpanel" storyboard, and any other
            // name is passed through unchanged.
            ShowHideThought(string.IsNullOrEmpty(animationName) ? "showleftpanel" : animationName, uncheckBtn, checkBtn, SettingsPanel);
        }

        /// <summary>
        /// Acts only while bSettingsPanelOpen is true, so a call made while the panel is already
        /// closed does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void f_hideLeftPanel()
        {
            try
            {
                if (bSettingsPanelOpen == true)
                {
                    // Starts on pnlRightMenu the same storyboard key that MenuShowHide falls back
                    // to.
                    ShowHideThought("showleftpanel", SettingTabBtn, SettingTabBtn, pnlRightMenu);
                    // Clears any Effect set on MainTabControl.
                    MainTabControl.Effect = null;
                    // Negating a flag known to be true sets it to false, which marks the panel
                    // closed for the next call.
                    bSettingsPanelOpen = !bSettingsPanelOpen;
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile("MainWindow, f_hideLeftPanel:" + exc.Message);
            }
        }
        #endregion

        /// <summary>
        /// Opens an existing folder in the shell. A null or empty path is ignored silently. Any
        /// other path that is not an existing directory, including a file path, shows a message box
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenFolderLocation(string FileLocation)
        {
            try
            {
                if (!String.IsNullOrEmpty(FileLocation))
                {
                    if (Directory.Exists(FileLocation))
                    {
                        DirectoryInfo Folder = new DirectoryInfo(FileLocation);
                        string FileName = Folder.Name;
                        ProcessStartInfo info = null;
                        info = new ProcessStartInfo();
                        info.FileName = FileLocation;
                        // A folder opens through the shell (Explorer), not as a program.
                        info.UseShellExecute = true;
                        Process UISta = null;
                        // Process.Start can return null when no new process is started, hence the
                        // check. Disposing only releases this handle and does not close the opened
                        // window.
                        UISta = Process.Start(info);
                        if (UISta != null)
                        {
                            UISta.Dispose();
                        }
                        UISta = null;

                    }
                    else
                    {
                        WpfMessageBox.Show(String.Format("Selected Path: {0}, is Invalid OR Not Found!", FileLocation), false, "");
                    }
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile("MainWindow, OpenFolderLocation:" + exc.Message);
            }
        }

        #region "Recover"

        /// <summary>
        /// Method to start recover and close drive selction window
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void f_DoRecover()
        {
            try
            {
                // While a recovery is running this call does nothing, so repeated calls cannot
                // start a second worker over the same list.
                if (m_oWorkerRecovery != null && m_oWorkerRecovery.IsBusy)
                    return;
                // Dispatcher.Invoke is synchronous, so the extras are cleared on the UI thread
                // before the new worker is created.
                this.Dispatcher.Invoke(new Action(delegate
                {
                    cGlobal.ClearExtrasArray();
                }));
                m_oWorkerRecovery = new BackgroundWorker();
                // Storing the worker in cGlobal lets other code reach it as well.
                // SaveCheckedFilesUsingSharpZip reads CancellationPending on the same instance
                // through m_oWorkerRecovery.
                cGlobal.oWorkerRecovery = m_oWorkerRecovery;
                // The handlers and the progress and cancellation flags are set before
                // RunWorkerAsync, because ReportProgress and CancelAsync throw on a worker that
                // does not allow them.
                m_oWorkerRecovery.DoWork += new DoWorkEventHandler(bgWorkRecovery_DoWork);
                m_oWorkerRecovery.ProgressChanged += new ProgressChangedEventHandler(bgWorkRecovery_ProgressChanged);
                m_oWorkerRecovery.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkRecovery_Completed);
                m_oWorkerRecovery.Disposed += new EventHandler(bgWorkRecovery_Disposed);
                m_oWorkerRecovery.WorkerReportsProgress = true;
                m_oWorkerRecovery.WorkerSupportsCancellation = true;
                if (!m_oWorkerRecovery.IsBusy)
                    m_oWorkerRecovery.RunWorkerAsync();
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(String.Format("{0}:f_DoRecover, Error: {1}", this, exc.Message));
            }
        }




        /// <summary>
        /// Method to collect photos from database
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetPhotosFromDatabase()
        {
            // The result starts as an empty table with the four expected columns. A missing
            // database or a failed query therefore still returns that shape with no rows.
            DataTable dtRecoveredPhotos = new DataTable();

            dtRecoveredPhotos = new DataTable();
            dtRecoveredPhotos.Columns.Add("id", typeof(int));
            dtRecoveredPhotos.Columns.Add("photoid", typeof(int));
            dtRecoveredPhotos.Columns.Add("recoverimage");
            dtRecoveredPhotos.Columns.Add("selectPhoto", typeof(Boolean));

            cData cData = new cData();
            try
            {
                string sSql = string.Empty;
                dtRecoveredPhotos.Rows.Clear();
                // Nothing is read unless the database path exists and the connection opens.
                // Otherwise the empty prepared table is returned.
                if (cData.IsExitsDBPath() && cData.OpenDatabase())
                {
                    // Rows come back in ascending order of the sort column, which is not itself
                    // selected.
                    sSql = "select id,photoid,recoverimage,selectPhoto from PhotoRecovery order by sort";
                    DataTable dt = new DataTable();
                    cData.SelectData(sSql, ref dt);

                    // The table filled by SelectData replaces the prepared one, so its columns
                    // follow the query rather than the types declared above.
                    dtRecoveredPhotos = dt;
                    if (dt != null) { dt.Dispose(); dt = null; }
                }
            }
            catch (Exception exc)
            {
                // On failure the open connection is closed, and the helper is disposed and set to
                // null, which makes the finally block skip its own cleanup.
                if (cData.oSQLiteConnection != null && cData.oSQLiteConnection.State == ConnectionState.Open)
                {
                    cData.oSQLiteConnection.Close();
                    cData.oSQLiteConnection.Dispose();
                    cData.Dispose();
                    cData = null;
                }
                cUtils.WriteToFile(string.Format("{0}: {1}", "GetPhotosFromDatabase", exc.Message));
            }
            finally
            {
                // The null check on cData is needed because the catch block may already have
                // cleaned it up and cleared it.
                if (cData != null && cData.oSQLiteConnection != null && cData.oSQLiteConnection.State == ConnectionState.Open)
                {
                    cData.oSQLiteConnection.Close();
                    cData.oSQLiteConnection.Dispose();
                    cData.Dispose();
                    cData = null;
                }
            }
            return dtRecoveredPhotos;
        }




        /// <summary>
        /// Method to collect total photos from database
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetPhotosFromDatabase(int StartIndex, int Count)
        {
            // Works like the parameterless overload but returns a single page of rows.
            DataTable dtRecoveredPhotos = new DataTable();

            dtRecoveredPhotos = new DataTable();
            dtRecoveredPhotos.Columns.Add("id", typeof(int));
            dtRecoveredPhotos.Columns.Add("photoid", typeof(int));
            dtRecoveredPhotos.Columns.Add("recoverimage");
            dtRecoveredPhotos.Columns.Add("selectPhoto", typeof(Boolean));

            cData cData = new cData();
            try
            {
                string sSql = string.Empty;
                dtRecoveredPhotos.Rows.Clear();
                if (cData.IsExitsDBPath() && cData.OpenDatabase())
                {
                    // Uses SQLite's "LIMIT offset, count" form, so StartIndex 20 with Count 10
                    // returns rows 21 to 30 in sort order. The integers are joined into the SQL
                    // text directly.
                    sSql = "select id,photoid,recoverimage,selectPhoto from PhotoRecovery order by sort Limit " + StartIndex + "," + Count;
                    DataTable dt = new DataTable();
                    cData.SelectData(sSql, ref dt);
                    dtRecoveredPhotos = dt;
                    if (dt != null) { dt.Dispose(); dt = null; }
                }
            }
            catch (Exception exc)
            {
                if (cData.oSQLiteConnection != null && cData.oSQLiteConnection.State == ConnectionState.Open)
                {
                    cData.oSQLiteConnection.Close();
                    cData.oSQLiteConnection.Dispose();
                    cData.Dispose();
                    cData = null;
                }
                cUtils.WriteToFile(string.Format("{0}: {1}", "GetPhotosFromDatabase", exc.Message));
            }
            finally
            {
                if (cData != null && cData.oSQLiteConnection != null && cData.oSQLiteConnection.State == ConnectionState.Open)
                {
                    cData.oSQLiteConnection.Close();
                    cData.oSQLiteConnection.Dispose();
                    cData.Dispose();
                    cData = null;
                }
            }
            return dtRecoveredPhotos;
        }




        /// <summary>
        /// Writes each checked entry of cGlobal.PRImageList into nDir and then reports the result.
        /// When nDir is null the method does nothing, not even the finishing steps. UI updates go
        /// through Dispatcher.Invoke, and m_oWorkerRecovery must be non-null because its
        /// cancellation flag is read for each file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SaveCheckedFilesUsingSharpZip()
        {
            try
            {
                if (nDir != null)
                {
                    int lstPhotoReocvered = cGlobal.PRImageList.Where(a => a.IsChecked == true).Count();

                    // With more than one checked photo, the target directory is replaced by what
                    // cGlobal.getSaveLocationDirectory returns for it. A single photo is saved
                    // directly into nDir.
                    if (lstPhotoReocvered > 1)
                    {
                        nDir = cGlobal.getSaveLocationDirectory(nDir);
                    }
                    // CreateDirectory also creates any missing parent folders.
                    if (!Directory.Exists(nDir))
                    {
                        Directory.CreateDirectory(nDir);
                    }

                    int TotalRecovered = 0;

                    int previousCount = 0;
                    // ToList takes a snapshot of the checked items, so changing IsChecked during
                    // the save does not change which items this loop visits.
                    foreach (var oItem in cGlobal.PRImageList.Where(a => a.IsChecked == true).ToList())
                    {
                        try
                        {
                            // Cancelling returns at once and skips the OnRecoveryFinished and
                            // ShowRecoveryResult calls below.
                            if (m_oWorkerRecovery.CancellationPending)
                                return;

                            string fileName = ((object)oItem.FileName).ToString();

                            var sNewPath = Path.Combine(nDir, (string)fileName);
                            var sExtension = (string)oItem.FileExtension;
                            string img_name = string.Empty;
                            // The percentage counts the items finished before this one. With 3
                            // checked photos the items report 0, then 33.3 as 33, then 66.7 as 67,
                            // so the value never reaches 100 inside the loop. Convert.ToInt32
                            // rounds halves to even.
                            int Recover_Photo = cGlobal.PRImageList.Where(a => a.IsChecked == true).Count();
                            double percentage = 0;
                            percentage = Math.Round(previousCount * (100d / Recover_Photo), 1);
                            int pro = 0;
                            pro = Convert.ToInt32(percentage);
                            this.Dispatcher.Invoke(new Action(delegate
                            {
                            }));
                            // The progress view shows the photo's target and the percent.
                            AsynUpdateFromLoggedInfoAsync(Recover_Photo, sNewPath, pro);
                            try
                            {
                                // A full collection, including waiting for finalizers, runs before
                                // each file is written.
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                GC.Collect();
                                try
                                {
                                    // The clash check uses the entry's original name. On a clash,
                                    // a time-stamped name is built from the current local time and
                                    // the stored FileExtension.
                                    if (File.Exists(Path.Combine(nDir, fileName)))
                                    {
                                        try
                                        {
                                            fileName = Path.GetFileNameWithoutExtension(oItem.FileName) + "_" + DateTime.Now.ToString("MM_dd_yyyy_h_hh_mm_ss") + sExtension;
                                            // On a clash, the native Undelete_RecoverFile is tried
                                            // first with mUndelete and the photo's id, and it
                                            // counts as saved only when it returns 1. Otherwise
                                            // the in-memory imageBytes are written under the new
                                            // name.
                                            if (Undelete_RecoverFile(mUndelete, (uint)oItem.PhotoID, Path.Combine(nDir, fileName).ToCharArray()) == 1)
                                            {
                                                TotalRecovered++;
                                            }
                                            else if (helper_IO.WriteBytesToFile(Path.Combine(nDir, fileName), oItem.imageBytes))
                                            {
                                                TotalRecovered++;
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
                                            // An exception at any level is logged and the loop
                                            // moves to the next item, which skips previousCount++.
                                            // A write that merely returns false still advances the
                                            // count.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Without a clash only the in-memory bytes are
                                            // written, and Undelete_RecoverFile is not tried on
                                            // this path.
                                            if (helper_IO.WriteBytesToFile(Path.Combine(nDir, fileName), oItem.imageBytes))
                                            {
                                                TotalRecovered++;
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
                                            continue;
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
                                    continue;
                                }
                            }
                            catch (Exception exc)
                            {
                                cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
                                continue;
                            }
                            // previousCount counts the items handled without an exception, saved
                            // or not, and it drives the next percentage.
                            previousCount++;
                        }
                        catch (Exception exc)
                        {
                            cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
                        }

                    }
                    // OnRecoveryFinished runs on the UI thread and completes before the pause and
                    // memory cleanup that follow.
                    this.Dispatcher.Invoke(new Action(OnRecoveryFinished));


                    Thread.Sleep(100);
                    GC.Collect();
                    CleanMemory();
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                    }));
                    // TotalRecovered is the number of successful native recoveries plus successful
                    // byte writes, so it can be lower than the number of checked photos.
                    this.Dispatcher.Invoke(new Action(() => ShowRecoveryResult(TotalRecovered)));
                }
            }
            catch (Exception exc)
            {
                cUtils.WriteToFile(String.Format("{0}:SaveCheckedFilesUsingSharpZip, Error: {1}", this, exc.Message));
            }
        }

        /// <summary>
        /// Method save photos on disk using bitmapSource
        /// </summary>
        /// <param name="source"></param>
        /// <param name="i_iRecoveredPhoto"></param>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        /// <param name="extension"></param>
        /// <param name="bSaved"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SaveUsingBitmapSource(BitmapImage source, ref int i_iRecoveredPhoto, string savePath, string fileName, string extension, ref bool bSaved)
        {
            // Re-encodes the image as PNG in memory, loads it into a GDI+ Bitmap and writes it
            // under savePath. On success bSaved becomes true and i_iRecoveredPhoto grows by one.
            // On any exception bSaved becomes false and the counter is left as it was.
            try
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                MemoryStream stream = new MemoryStream();
                encoder.Save(stream);
                stream.Flush();
                stream.Position = 0;
                System.Drawing.Bitmap image = new System.Drawing.Bitmap(stream);
                if (image != null)
                {
                    string sCheck = string.Empty;
                    // If fileName already exists, the new name appends the current tick count cast
                    // to int. That cast keeps only the low 32 bits, so the suffix may be negative,
                    // as in photo_-123456.jpg.
                    if (File.Exists(Path.Combine(savePath, fileName)))
                    {
                        string newFile = Path.GetFileNameWithoutExtension(fileName) + "_" + (int)DateTime.Now.Ticks + extension;
                        sCheck = newFile;
                    }
                    else
                        sCheck = ((object)fileName).ToString();
                    // Image.Save with only a path writes in the bitmap's raw format, which is PNG
                    // here whatever extension the name has.
                    image.Save(Path.Combine(savePath, sCheck));
                    bSaved = true;
                    ++i_iRecoveredPhoto;
                }
                // The stream is released only after the save, because a GDI+ Bitmap built from a
                // stream needs that stream for as long as the bitmap is in use.
                if (stream != null)
                {
                    stream.Flush();
                    stream.Position = 0;
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }
                if (encoder != null)
                    encoder = null;
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
            }
            catch (Exception exc)
            {
                bSaved = false;
                cUtils.WriteToFile(String.Format("{0}:SaveUsingBitmapSource, Error: {1}", this, exc.Message));
            }
        }

        #endregion

    }
}
