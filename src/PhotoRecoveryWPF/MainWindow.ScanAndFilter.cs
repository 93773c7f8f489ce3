/*
 * Starts a photo scan of the selected drive, then narrows and lists the photos it found.
 * StartScanPR records the drive letter, locks the navigation buttons and runs WorkerScan_DoWork on
 * a new BackgroundWorker. f_ScanComplete filters the DataTable of found photos by photo type and
 * date flags from the shared Filter.doFilter, and writes the kept rows back into the table it was
 * given. Selecting the Results tab runs LoadProductResults on the thread pool; it builds the view
 * model through StartProductList when products is empty, and UI work from those threads goes
 * through UiInvoke or the Dispatcher. State is shared through static members of cGlobal,
 * cProgramVariableMethods and MainViewModel.products, and most failures are logged with
 * cUtils.WriteToFile rather than rethrown.
 */
using Microsoft.Win32;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Management;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Shell;
using System.Windows.Threading;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Begins a scan only when cGlobal.CountDown is exactly 59; any other value shows
        /// RecoverSuccessfullyNagWithEffect with the last recovered image name and scans nothing. A
        /// CD-ROM device is refused with a message box. Every path, including a logged exception,
        /// ends with CleanMemory in the finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartScanPR()
        {
            try
            {
                f_RemoveMessageBoxRunningApplication();
                ClearEffect(this);
                int countDown = cGlobal.CountDown;
                // Reset before any branch, so a stop from an earlier run can't mark this one as
                // aborted.
                cGlobal.ScanAbortedByUser = false;
                if (countDown != 59)
                {
                    RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                }
                else
                {
                    if (cProgramVariableMethods.SelectedDeviceType != cEnums.DeviceType.CDROM)
                    {
                        // The drive chosen by the user (SeldriveName) wins over the default
                        // driveName; only its first character is kept, so "E:\" becomes "E".
                        string text = string.Empty;
                        if (!string.IsNullOrEmpty(cProgramVariableMethods.SeldriveName))
                        {
                            text = cProgramVariableMethods.SeldriveName;
                        }
                        else
                        {
                            text = cProgramVariableMethods.driveName;
                        }
                        // Substring throws on an empty name; the catch below then logs it, and no
                        // scan starts.
                        string text2 = text.Substring(0, 1);
                        cGlobal.drive = text2;
                        // The same letter goes to three places: cGlobal.drive, a per-user registry
                        // value and GetSelectedDriveName, so code reading any of them sees the
                        // drive being scanned.
                        cProgramVariableMethods.SetUserAppDataRegistryValue(CharacterSetCs.GetString(20562), text2, RegistryValueKind.String);
                        cProgramVariableMethods.GetSelectedDriveName = text2;
                        // isScanning and cGlobal.isPRScanning are set before the navigation
                        // buttons are disabled, so other handlers see a scan in progress from this
                        // point.
                        isScanning = true;
                        cGlobal.isPRScanning = true;
                        CleanMemory();
                        LoadScanControl();
                        this.SettingTabBtn.IsEnabled = false;
                        this.settingTabButton.IsEnabled = false;
                        this.HomeBtn.IsEnabled = false;
                        cGlobal.AlreayGetsProducts = false;
                        this.ResultBtn.IsEnabled = false;
                        this.HelpTabBtn.IsEnabled = false;
                        this.CurrentSelectMenu = cGlobal.eSelectMenu.Scan;
                        f_RemoveCloseNagUSBRunningApplication();
                        // The drive index is looked up from the upper-cased full name, not from
                        // the single letter kept above.
                        this.Indx = Convert.ToUInt32(f_GetDriveIndex(text.ToUpper()));
                        // scanMode is 0 for a quick scan and 1 for a deep one: the engine's
                        // IsDeepScan (WorkerScan_DoWork).
                        if (cProgramVariableMethods.scanType == cEnums.ScanType.Quick)
                        {
                            this.scanMode = 0;
                        }
                        else
                        {
                            this.scanMode = 1;
                        }
                        // Cleared before the worker starts, so WorkerScan_DoWork does not stop at
                        // once on a leftover abort request.
                        cGlobal.AbortPRScan = false;
                        GC.SuppressFinalize(this);
                        CleanMemory();
                        this.EnabledDisabledTab(false);
                        // Old results are emptied before the counters are reset by
                        // SetScanCountText, so the display starts from an empty list.
                        this.ClearPhotoList();
                        MainWindow.selectAllState = false;
                        this.SetScanCountText();
                        cGlobal.isNotFound = false;
                        // A new worker is built for every scan, with progress reports and
                        // cancellation turned on; its three handlers carry the work, progress and
                        // completion.
                        this.m_oWorkerScan = new BackgroundWorker();
                        this.m_oWorkerScan.DoWork += new DoWorkEventHandler(this.WorkerScan_DoWork);
                        this.m_oWorkerScan.ProgressChanged += new ProgressChangedEventHandler(this.WorkerScan_ProgressChanged);
                        this.m_oWorkerScan.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.oWorkerScan_RunWorkerCompleted);
                        this.m_oWorkerScan.Disposed += new EventHandler(this.Worker_Disposed);
                        this.m_oWorkerScan.WorkerReportsProgress = true;
                        this.m_oWorkerScan.WorkerSupportsCancellation = true;
                        // A freshly created BackgroundWorker is never busy, so this check always
                        // passes and the scan always starts here.
                        if (!this.m_oWorkerScan.IsBusy)
                        {
                            // The stopwatch starts just before the worker, so its time covers only
                            // the background scan.
                            this.scanStopwatch = new Stopwatch();
                            this.scanStopwatch.Start();
                            UiInvoke(new Action(this.DisableTabButtons));
                            // eBackWorkerType.Scan reaches WorkerScan_DoWork as the
                            // DoWorkEventArgs.Argument.
                            this.m_oWorkerScan.RunWorkerAsync(cGlobal.eBackWorkerType.Scan);
                        }
                    }
                    else
                    {
                        f_RemoveMessageBoxRunningApplication();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(CharacterSetCs.GetString(20586)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        ClearEffect(this);
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(20634), this, ex.Message));
            }
            finally
            {
                CleanMemory();
            }
        }

        /// <summary>
        /// Empties the full image list, the shown image list and the view model's products, each
        /// only if it exists. A failure is logged and stops the clearing at that point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearPhotoList()
        {
            try
            {
                if (cGlobal.PRImageFullyList != null)
                {
                    cGlobal.PRImageFullyList.Clear();
                }
                if (cGlobal.PRImageList != null)
                {
                    cGlobal.PRImageList.Clear();
                }
                if (PhotoRecovery.DataClasses.MainViewModel.products != null)
                {
                    PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(20688), this, ex.Message));
            }
        }

        /// <summary>
        /// Handler for the Disposed event of both the scan worker and the list worker; it does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Worker_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Filters the scan results in place. The type filter starts as the all-photos expression,
        /// and at most one of the common, raw, digital-camera and photo expressions is added, in
        /// that order of priority. The table is narrowed by type, then by the modified and created
        /// date conditions when those flags are set. The kept rows are then merged back into
        /// m_photosFromDB.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void f_ScanComplete(DataTable m_photosFromDB)
        {
            try
            {
                // FilterResults also assigns photoTypeFilter, so this sets the field to
                // cGlobal.AllPhotos.
                this.photoTypeFilter = this.FilterResults(cGlobal.eFilterType.AllFiles);
                // FilterByDateModified is read before LoadSelectedItem, but LoadSelectedItem only
                // refreshes the four type flags, so the order does not change this value.
                bool filterByDateModified = Filter.doFilter.FilterByDateModified;
                Filter.doFilter.LoadSelectedItem();
                bool filterByDateCreated = Filter.doFilter.FilterByDateCreated;
                bool commonFilter = Filter.doFilter.Commonfilter();
                bool rawFilter = Filter.doFilter.Rawfilter();
                bool digiCamFilter = Filter.doFilter.DigiCamfilter();
                bool photoFilter = Filter.doFilter.Photofilter();
                if (commonFilter)
                {
                    // In x += FilterResults(...), x is read before the call, so the result is
                    // AllPhotos followed by CommonPhotos, although FilterResults set the field to
                    // CommonPhotos alone in between.
                    this.photoTypeFilter += this.FilterResults(cGlobal.eFilterType.CommonFiles);
                }
                else
                {
                    if (rawFilter)
                    {
                        this.photoTypeFilter += this.FilterResults(cGlobal.eFilterType.RawFiles);
                    }
                    else
                    {
                        if (digiCamFilter)
                        {
                            this.photoTypeFilter += this.FilterResults(cGlobal.eFilterType.DigitalCam);
                        }
                        else
                        {
                            if (photoFilter)
                            {
                                this.photoTypeFilter += this.FilterResults(cGlobal.eFilterType.PhotoFiles);
                            }
                        }
                    }
                }
                DataTable dataTable = new DataTable();
                // From here dataTable refers to the caller's table until the first ToTable call
                // replaces it with a filtered copy.
                dataTable = m_photosFromDB;
                // A null or empty table gets no filtering, so dataTable keeps pointing at the
                // caller's table.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // DataView.RowFilter takes the type expression wrapped in the prefix and
                    // suffix strings. ToTable copies only the rows the view passes into a new
                    // table, and each later step filters that copy again.
                    dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20806) + this.photoTypeFilter + CharacterSetCs.GetString(606);
                    dataTable = dataTable.DefaultView.ToTable();
                    if (filterByDateModified)
                    {
                        this.modifiedDateFilter = Filter.doFilter.FilterModifiedDate();
                        // The date condition is appended to its own prefix;
                        // Filter.FilterModifiedDate returns an empty string, so the prefix alone
                        // is the expression.
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20846) + this.modifiedDateFilter;
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                    if (filterByDateCreated)
                    {
                        this.createdDateFilter = Filter.doFilter.FilterByDateCreatedEvent();
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20872) + this.createdDateFilter;
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                    // Each of these four blocks reapplies the same photoTypeFilter expression
                    // built above, now after the date filters.
                    if (commonFilter)
                    {
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20806) + this.photoTypeFilter + CharacterSetCs.GetString(606);
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                    if (rawFilter)
                    {
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20806) + this.photoTypeFilter + CharacterSetCs.GetString(606);
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                    if (photoFilter)
                    {
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20806) + this.photoTypeFilter + CharacterSetCs.GetString(606);
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                    if (digiCamFilter)
                    {
                        dataTable.DefaultView.RowFilter = CharacterSetCs.GetString(20806) + this.photoTypeFilter + CharacterSetCs.GetString(606);
                        dataTable = dataTable.DefaultView.ToTable();
                    }
                }
                // Only a filtered copy is merged: the caller's table is emptied and filled with
                // the kept rows, so callers holding m_photosFromDB see the result.
                if (dataTable != null && !ReferenceEquals(dataTable, m_photosFromDB))
                {
                    m_photosFromDB.Clear();
                    m_photosFromDB.Merge(dataTable);
                }
                if (dataTable != null)
                {
                    dataTable.Dispose();
                    dataTable = null;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(20898), this, ex.Message));
            }
            finally
            {
                CleanMemory();
            }
        }

        /// <summary>
        /// Maps a filter type to its expression in cGlobal, stores it in photoTypeFilter and
        /// returns it. An unknown type falls back to AllPhotos. If the switch throws, the error is
        /// logged and the field's previous value is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FilterResults(cGlobal.eFilterType type)
        {
            try
            {
                switch (type)
                {
                    case cGlobal.eFilterType.AllFiles:
                        this.photoTypeFilter = cGlobal.AllPhotos;
                        break;
                    case cGlobal.eFilterType.CommonFiles:
                        this.photoTypeFilter = cGlobal.CommonPhotos;
                        break;
                    case cGlobal.eFilterType.RawFiles:
                        this.photoTypeFilter = cGlobal.DigitalRawPhotos;
                        break;
                    case cGlobal.eFilterType.DigitalCam:
                        this.photoTypeFilter = cGlobal.DigitalCamAndFilePhotos;
                        break;
                    case cGlobal.eFilterType.PhotoFiles:
                        this.photoTypeFilter = cGlobal.PhotoFile;
                        break;
                    default:
                        this.photoTypeFilter = cGlobal.AllPhotos;
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(20962), this, ex.Message));
            }
            return this.photoTypeFilter;
        }

        /// <summary>
        /// Resets the scan filter flags to their defaults; of these, only ExcludeSystemItems is on.
        /// The two tray and exit settings depend on the licence: unregistered or expired gives both
        /// true, registered and current gives both false. cGlobal.IsSetingsAdded is then set in
        /// either case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDefaultSettings()
        {
            try
            {
                Filter.doFilter.IncludeSubFolders = false;
                Filter.doFilter.IncludeCorruptPhotos = false;
                Filter.doFilter.ExcludeHiddenItems = false;
                Filter.doFilter.ExcludeSystemItems = true;
                Filter.doFilter.FilterByDateCreated = false;
                Filter.doFilter.FilterByDateModified = false;
                Filter.doFilter.ShowOriginalPath = false;
                bool flag = !cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired;
                if (flag)
                {
                    cGlobal.oScanSettings.AutoTrayNags = true;
                    cGlobal.oScanSettings.ExitOnClose = true;
                }
                else
                {
                    cGlobal.oScanSettings.AutoTrayNags = false;
                    cGlobal.oScanSettings.ExitOnClose = false;
                }
                cGlobal.IsSetingsAdded = true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21024), this, ex.Message));
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the caller waits until ShowScanOutcome has run on
        /// the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreviewScanningResult()
        {
            try
            {
                base.Dispatcher.Invoke(new Action(this.ShowScanOutcome));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21096), this, ex.Message));
            }
        }

        /// <summary>
        /// Shows the results list when products has items, otherwise runs cancelRecovery, both at
        /// Background priority on the UI thread. The running-application message is then removed
        /// either way. The separate try blocks let that removal run even if the first step throws,
        /// for example when products is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadListView()
        {
            try
            {
                try
                {
                    if (PhotoRecovery.DataClasses.MainViewModel.products.Count > 0)
                    {
                        base.Dispatcher.Invoke(DispatcherPriority.Background, new Action(this.ShowResultsList));
                    }
                    else
                    {
                        base.Dispatcher.Invoke(DispatcherPriority.Background, new Action(this.cancelRecovery));
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(3112), this, ex.Message));
                }
                try
                {
                    base.Dispatcher.Invoke(DispatcherPriority.Background, new Action(this.RemoveRunningApplicationMessage));
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(3246), this, ex.Message));
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(3490), this, ex.Message));
            }
        }

        /// <summary>
        /// Builds a new MainViewModel and subscribes to its delete progress before Initialization,
        /// so no progress event from it is missed. The list view is shown synchronously through
        /// UiInvoke, while NextItemList is queued with BeginInvoke at Render priority and runs
        /// later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartProductList()
        {
            try
            {
                MainWindow.ListViewClosure context = new MainWindow.ListViewClosure();
                context.objmain = new PhotoRecovery.DataClasses.MainViewModel();
                context.objmain.oShowDeleteProgressEvent += new PhotoRecovery.DataClasses.MainViewModel.delShowDeleteProgress(this.objmain_ShowDeleteProgressEvent);
                // PRImageList is emptied before Initialization, so the new view model starts from
                // an empty image list.
                cGlobal.PRImageList.Clear();
                context.objmain.Initialization();
                UiInvoke(new Action(context.ShowListView));
                base.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(this.NextItemList));
                // Clearing the flag here tells LoadProductResults that a fresh list was built. If
                // anything above throws, the flag keeps its earlier value.
                cGlobal.AlreayGetsProducts = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(3022), this, ex.Message));
            }
        }

        /// <summary>
        /// Runs on the thread pool (ResultTab_Selected), so every UI step goes through UiInvoke.
        /// AlreayGetsProducts is set to true first; only StartProductList clears it. The finishing
        /// steps therefore run only when products was empty and a new list was built. Example: with
        /// 12 products already loaded, the flag stays true and nothing after the check runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadProductResults()
        {
            try
            {
                MainWindow.ProductCountClosure context = new MainWindow.ProductCountClosure();
                context.CountValue = 0;
                cGlobal.AlreayGetsProducts = true;
                cGlobal.IsSettingApplied = false;
                UiInvoke(new Action(this.UpdateScanProgressText));
                if (PhotoRecovery.DataClasses.MainViewModel.products == null || PhotoRecovery.DataClasses.MainViewModel.products.Count == 0)
                {
                    this.StartProductList();
                }
                if (!cGlobal.AlreayGetsProducts)
                {
                    // The registry value is written only after a new list was built, before its
                    // count is checked.
                    cProgramVariableMethods.SetUserAppDataRegistryValue(CharacterSetCs.GetString(7224), CharacterSetCs.GetString(7258), RegistryValueKind.String);
                    // An empty list after a rebuild means no photo passed the filter; the other
                    // branch then stops the scan state and refreshes the menus, tabs and window.
                    if (PhotoRecovery.DataClasses.MainViewModel.products.Count > 0)
                    {
                        UiInvoke(new Action(context.CountProducts));
                        UiInvoke(new Action(this.EventRaiser_ScanningCompleted));
                        // The results are listed: recovery, view switching and select-all, which the
                        // loading state disabled, are given back.
                        UiInvoke(new Action(this.ResultTab_LostFocus));
                        // Cleared again so the next selection of the Results tab starts with the
                        // flag false.
                        cGlobal.AlreayGetsProducts = false;
                    }
                    else
                    {
                        UiInvoke(new Action(this.UICleanProgress));
                        // isScanning is static and set from this worker thread, before
                        // UIUpdateStopScan runs on the UI thread.
                        MainWindow.isScanning = false;
                        UiInvoke(new Action(this.UIUpdateStopScan));
                        UiInvoke(new Action(this.UISettingTab));
                        UiInvoke(new Action(this.UIRightMenu));
                        UiInvoke(new Action(this.UIChangeLanguage));
                        UiInvoke(new Action(this.UIProDetectEtc));
                        UiInvoke(new Action(this.DriveTypeList));
                        UiInvoke(new Action(this.UIRefreshTabs));
                        UiInvoke(new Action(this.UIRefreshWindow));
                        cGlobal.AlreayGetsProducts = false;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21174), this, ex.Message));
            }
        }

        /// <summary>
        /// Empties the results before they are read again: the lists are cleared and a new list
        /// view, loading, takes the Results tab (LoaderVisible also sets the flags BgWork_DoWork
        /// reads, so it reads the results again).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearResult()
        {
            ClearPhotoList();
            LoaderVisible();
        }

        /// <summary>
        /// The Results button: opens the Results tab.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResultBtn_Click(object sender, RoutedEventArgs e)
        {
            this.ResultTab.IsSelected = true;
        }

        /// <summary>
        /// The Results tab after the settings have cleared the list: the found photos are read
        /// again, through the new filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResultTab_Selected(object sender, RoutedEventArgs e)
        {
            LoaderVisible();
            System.Threading.Tasks.Task.Run(new Action(this.LoadProductResults));
        }

        /// <summary>
        /// Raised by the view model during deletes; the arguments are captured in a closure so
        /// ShowProgress can run on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objmain_ShowDeleteProgressEvent(PhotoRecovery.DataClasses.Helper.cProgressArgs e)
        {
            MainWindow.ProgressClosure context = new MainWindow.ProgressClosure();
            context.owner = this;
            context.oProgressArgs = e;
            try
            {
                UiInvoke(new Action(context.ShowProgress));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21268), this, ex.Message));
            }
        }

        /// <summary>
        /// ShowRegistrationState always runs. ShowTrialState runs when the product is neither
        /// registered nor expired. ShowExpiredState runs whenever the licence is expired. A
        /// registered, current licence shows only the registration state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateRegistrationState()
        {
            try
            {
                UiInvoke(new Action(MainWindow.ShowRegistrationState));
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    UiInvoke(new Action(MainWindow.ShowTrialState));
                }
                if (cGlobal.cRegDetails.IsExpired)
                {
                    UiInvoke(new Action(MainWindow.ShowExpiredState));
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21376), this, ex.Message));
            }
        }

        /// <summary>
        /// Starts scanWorker_DoWork on a new BackgroundWorker with no progress or cancellation
        /// support. StartProductList queues this method on the UI thread. Any exception while
        /// starting the worker is dropped without being logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NextItemList()
        {
            try
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(this.scanWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.scanWorker_RunWorkerCompleted);
                backgroundWorker.Disposed += new EventHandler(this.Worker_Disposed);
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs FinishCommand for the command on the UI thread. For commands other than PREVIOUS it
        /// also runs the getter of cGlobal.UpdateProgressDeletePhotoList; its value is not kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartStopWait(PhotoRecovery.DataClasses.MainViewModel.ExecuteCommandPR objCommand)
        {
            MainWindow.CommandClosure context = new MainWindow.CommandClosure();
            context.owner = this;
            context.objCommand = objCommand;
            try
            {
                UiInvoke(new Action(context.FinishCommand));
                if (context.objCommand != PhotoRecovery.DataClasses.MainViewModel.ExecuteCommandPR.PREVIOUS)
                {
                    _ = cGlobal.UpdateProgressDeletePhotoList;
                }
                GC.SuppressFinalize(this);
                CleanMemory();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(CharacterSetCs.GetString(21464), this, ex.Message));
            }
        }
    }

    /// <summary>
    /// The filter a finished scan's results are narrowed by: the photo types chosen in the Settings
    /// window (RegistrySettings), read again by LoadSelectedItem.
    /// </summary>
    public class Filter
    {
        /// <summary>
        /// The one shared instance that MainWindow reads and setDefaultSettings resets; the flags
        /// live on it, not on each window.
        /// </summary>
        public static Filter doFilter = new Filter();

        /// <summary>
        /// Public flags written by setDefaultSettings. Of these, f_ScanComplete reads only
        /// FilterByDateCreated and FilterByDateModified.
        /// </summary>
        public bool IncludeSubFolders;
        public bool IncludeCorruptPhotos;
        public bool ExcludeHiddenItems;
        public bool ExcludeSystemItems;
        public bool FilterByDateCreated;
        public bool FilterByDateModified;
        public bool ShowOriginalPath;

        /// <summary>
        /// Cached type choices; they stay false until LoadSelectedItem first runs, and between
        /// calls they keep the last values read.
        /// </summary>
        private bool bCommon;
        private bool bRaw;
        private bool bDigiCam;
        private bool bPhoto;

        /// <summary>
        /// Copies four settings flags into the type choices, in order: Flag7 for common, Flag8 for
        /// raw, Flag9 for digital camera and Flag10 for photo. It has to run before the getters
        /// below to reflect the current settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSelectedItem()
        {
            bCommon = Settings.RegistrySettings.Flag7Enabled;
            bRaw = Settings.RegistrySettings.Flag8Enabled;
            bDigiCam = Settings.RegistrySettings.Flag9Enabled;
            bPhoto = Settings.RegistrySettings.Flag10Enabled;
        }

        /// <summary>
        /// This getter and the next three only return the cached value; they read no settings
        /// themselves.
        /// </summary>
        public bool Commonfilter() { return bCommon; }

        public bool Rawfilter() { return bRaw; }

        public bool DigiCamfilter() { return bDigiCam; }

        public bool Photofilter() { return bPhoto; }

        // No setting turns the date filters on, and their conditions are not in the source.
        public string FilterModifiedDate() { return string.Empty; }

        /// <summary>
        /// Returns an empty condition, so f_ScanComplete's created-date filter is its prefix string
        /// alone.
        /// </summary>
        public string FilterByDateCreatedEvent() { return string.Empty; }
    }
}
