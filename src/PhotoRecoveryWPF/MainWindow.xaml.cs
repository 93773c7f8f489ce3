/*
 * Finishes background scan and recovery work, moves control updates onto the WPF dispatcher, and
 * runs the nag, startup-entry, purchase-link and tracking helpers of the main window. Recovery
 * runs through bgWorkRecovery_DoWork, which calls bgWorkRecovery_StartWork, which picks one of two
 * recovery routines from the static bAllPhotosRecovered flag. bgWorkRecovery_Completed then
 * cancels and disposes the worker on the UI thread. UiInvoke, used throughout, first pumps the
 * dispatcher through DoEvents and then runs its action synchronously. Schedule_StartupNag must set
 * dtNagDateTime before calling CreateScheduleTask, which reads it for the trigger time, and
 * ShowTrayStartupNag deletes that task again by the same name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using PhotoRecovery;
using PhotoRecovery.Forms;
using PhotoRecovery.Nags;
using PhotoRecovery.UserControls;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.Forms;
using PhotoRecoveryWPF.UserControls;
using PhotoRecovery.DataClasses.Helper;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using NotifyIcon = System.Windows.Forms.NotifyIcon;
using ProgressBar = System.Windows.Controls.ProgressBar;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Private Methods

        /// <summary>
        /// Runs when the scan or recovery BackgroundWorker ends, and only the Scan kind does any
        /// work. Every exception, including those from the message box and registry write, is
        /// logged with its message only and is not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                switch (CurrentBackWorkerType)
                {
               
                    case cGlobal.eBackWorkerType.Scan:
                        {
                            // Pending Windows Forms messages are pumped before the scan state is
                            // reset. Any exception here is swallowed so the reset below still
                            // runs.
                            try
                            {
                                System.Windows.Forms.Application.DoEvents();
                                GC.SuppressFinalize(this);
                            }
                            catch (Exception ex)
                            { }

                            // The scanning flag and the stopwatch are reset before the branch, so
                            // both a cancelled and a completed scan stop timing here.
                            cGlobal.isPRScanning = false;
                            scanStopwatch.Stop();
                            EnabledDisabledTab(false);
                            // A cancelled scan logs, tells the user, resets the variables and
                            // re-arms the progress control, while a completed scan only resets
                            // state. ClearEffect runs both before and after the message box.
                            if (e.Cancelled)
                            {

                                cGlobal.isPRScanOver = true;
                                CleanMemory();
                                cUtils.WriteToFile(string.Format("Application :{0} :Scaning cancelled by user :: Variable : {1}", this, "scaning"));
                                f_RemoveMessageBoxRunningApplication();
                                ClearEffect(this);
                                WpfMessageBox.Show(this, cResourceManager.LoadString("File_Scan_Cancelled"), cGlobal.GetProductNameFromDesc(),
                                    MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                                ClearEffect(this);
                                InitVar();
                                CleanMemory();
                                // The stop button and the hyperlink of the progress control are
                                // enabled again so the next scan can use them. The null check
                                // covers a window where that control was never created.
                                if (ucScanProgress != null)
                                {
                                    ucScanProgress.btnStop.IsEnabled = true;
                                    ucScanProgress.hyperlink1.IsEnabled = true;

                                }

                                // The ScanCompleted value is written as DWORD 1 only on this
                                // cancelled path. A scan that finishes normally does not write it
                                // here.
                                cProgramVariableMethods.SetUserAppDataRegistryValue("ScanCompleted", 1, RegistryValueKind.DWord);

                            }

                            else
                            {

                                cGlobal.isPRScanOver = true;

                                InitVar();
                                CleanMemory();

                            }
                            break;
                        }
                    // Recover-kind workers need nothing from this handler.
                    case cGlobal.eBackWorkerType.Recover:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} :: Variable :{1}",this, ex.Message));
            }
        }

        /// <summary>
        /// Resets the loading caption to the localized wait text formatted with an empty argument,
        /// and ignores e.ProgressPercentage. It touches the control directly, not through UiInvoke,
        /// so it relies on BackgroundWorker raising ProgressChanged on the context the worker was
        /// started from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void bgWorkRecovery_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                recoveryView.downloadAnimation.tbLoading.Text = string.Format(cResourceManager.LoadString("RecoveryLoadingWait_Label"), "");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} :: Variable :{1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgWorkRecovery_StartWork()
        {
            // Exceptions from either routine are logged here with their message only, so
            // bgWorkRecovery_DoWork normally sees nothing thrown.
            try
            {
                // Once every photo was recovered (bAllPhotosRecovered), all found photos are recovered again
                // from the results database; otherwise the photos checked in the list. Both run
                // on the calling worker thread.
                if (bAllPhotosRecovered)
                {
                    RecoverFiles();
                }
                else
                {
                    SaveCheckedFilesUsingSharpZip();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} :: Variable :{1}", this, ex.Message));
            }
        }

        // Recovery state: the chosen output folder, the recovery routine selector (also the
        // "all photos recovered" flag of the list) and the preview counter of ProcessRecoveredPhotos.
        internal static string nDir;
        internal static bool bAllPhotosRecovered;
        internal static int processedPreviewCount;

        /// <summary>
        /// The run has ended: the progress shows 100% until the result page replaces it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRecoveryFinished()
        {
            recoveryView.downloadAnimation.tbCount.Text = "100%";
        }

        /// <summary>
        /// TotalRecovered is stored before UpdateRecoveryView runs, so the refresh happens after
        /// the new total is in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRecoveryResult(int iTotalRecovered)
        {
            TotalRecovered = iTotalRecovered;
            UpdateRecoveryView();
        }

        /// <summary>
        /// No photo is checked, so there is no result to show: only the navigation that the
        /// progress view disabled is given back. (UpdateRecoveryView also runs after the previews
        /// of a results page are built, where this is the usual case.)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Unable_To_Recover_Image()
        {
            UiInvoke(delegate
            {
                HomeBtn.IsEnabled = true;
                ResultBtn.IsEnabled = true;
                HelpTabBtn.IsEnabled = true;
            });
        }

        /// <summary>
        /// Has no body. bgWorkRecovery_Completed detaches it after disposing the worker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgWorkRecovery_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The nested try blocks both log the full exception text, stack included, not just the
        /// message. Since nothing escapes, the worker completes with
        /// RunWorkerCompletedEventArgs.Error left null even when recovery failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void bgWorkRecovery_DoWork(object s, DoWorkEventArgs e)
        {
            try
            {
                try
                {
                    bgWorkRecovery_StartWork();
                }
                catch (Exception E)
                {
                    cUtils.WriteToFile(string.Format("Application :{0} :: Variable :{1}", this, E));
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} :: Variable :{1}", this, ex));
            }
        }

        /// <summary>
        /// Runs on the dispatcher through UiInvoke, and UiInvoke returns only after the whole block
        /// has run. CancelAsync is followed by a three-second Thread.Sleep, and that sleep holds
        /// the dispatcher for the full three seconds. The worker is disposed, and the shared
        /// cGlobal.oWorkerRecovery cleared, only when that global is non-null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void bgWorkRecovery_Completed(object s, RunWorkerCompletedEventArgs e)
        {
            UiInvoke(delegate
                         {
                             m_oWorkerRecovery.CancelAsync();
                             Thread.Sleep(3000);
                             
                             if (cGlobal.oWorkerRecovery != null)
                             {
                                 try
                                 {
                                     m_oWorkerRecovery.Dispose();
                                 }
                                 catch (Exception ex)
                                 {
                                 }
                                 cGlobal.oWorkerRecovery = null;
                             }
                         });
            // The handler is removed only after Dispose has run, so the Disposed event raised by
            // Component.Dispose still reaches bgWorkRecovery_Disposed.
            m_oWorkerRecovery.Disposed -= bgWorkRecovery_Disposed;
        }

        /// <summary>
        /// Adds nothing to the base behaviour and only forwards the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
        }

        /// <summary>
        /// A WPF counterpart of the Windows Forms DoEvents. The synchronous Invoke of an empty
        /// delegate at Background priority returns only after queued work of higher priority has
        /// run. A nested frame is then pumped until ExitFrame, queued at the same priority, ends
        /// it. Dispatcher.CurrentDispatcher is the calling thread's own dispatcher, so on a worker
        /// thread the pushed frame pumps that thread's queue, not the UI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
                DispatcherFrame frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
                Dispatcher.PushFrame(frame);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0}", ex));
            }

        }

        /// <summary>
        /// Setting Continue to false makes Dispatcher.PushFrame return once this callback
        /// completes. The returned null is the callback result, and DoEvents does not use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ExitFrame(object f)
        {
            try
            {
                ((DispatcherFrame)f).Continue = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0}", ex));
            }
            return null;
        }


        /// <summary>
        /// Runs an action on the UI dispatcher and blocks until it finishes. On the UI thread,
        /// Invoke at Background priority lets higher-priority queued work run before the action.
        /// From any other thread, Invoke uses the default Send priority. An exception thrown by the
        /// action comes back through Invoke, is logged with its message only and does not reach the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UiInvoke(System.Action a)
        {
            try
            {
                DoEvents();
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, a);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(a);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Class :{0} : Variable : {1}", "UIUpdated", ex.Message));
            }

        }

        /// <summary>
        /// Sets the same wait caption as bgWorkRecovery_ProgressChanged but without formatting, and
        /// routes it through UiInvoke, so it can be raised from any thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void myWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                UiInvoke(() => { recoveryView.downloadAnimation.tbLoading.Text = cResourceManager.LoadString("RecoveryLoadingWait_Label"); });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Registers a one-time Windows Task Scheduler task named schedule prefix +
        /// strTaskScheduleName that relaunches this executable with strFileName as its argument.
        /// The trigger time comes from the dtNagDateTime field, which the caller must set first.
        /// Any failure, including a refused registration, is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateScheduleTask(string strFileName, string strTaskScheduleName)
        {

            TaskService oTS = new TaskService();
            String oTaskName = "";
            try
            {
                oTaskName = cGlobal.GetScheduleTaskPrefix() + strTaskScheduleName;
                // Copying the fields drops the sub-second part: a dtNagDateTime of 10:15:30.750
                // becomes a trigger at 10:15:30.000.
                DateTime timePick = new DateTime(dtNagDateTime.Year,
                                     dtNagDateTime.Month,
                                     dtNagDateTime.Day,
                                     dtNagDateTime.Hour,
                                     dtNagDateTime.Minute, dtNagDateTime.Second
                                    );
                TaskDefinition td = oTS.NewTask();
                td.RegistrationInfo.Author = Environment.UserName;
                td.RegistrationInfo.Description = oTaskName;
                // The task runs in the interactive user's session. A major OS version above 5 is
                // Windows Vista or later, where the highest run level can be requested.
                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                if (Environment.OSVersion.Version.Major > 5)
                    td.Principal.RunLevel = TaskRunLevel.Highest;

                cTaskScheduler _ScheduleService = new cTaskScheduler();
                cTaskScheduler.timePicker = timePick;
                cTaskScheduler.TriggerSettings _TriggerSettings = new cTaskScheduler.TriggerSettings();
                _TriggerSettings.OneTimeOnly.Active = true;
                _TriggerSettings.OneTimeOnly.Date = timePick;
                _TriggerSettings.b_Once = true;

                // CreateSchedule receives both the trigger settings and the task definition by
                // reference. The action is added and the task registered only when it returns
                // true, so a false result leaves nothing registered.
                bool _Create = _ScheduleService.CreateSchedule(ref _TriggerSettings, ref td);
                if (_Create)
                {
                    string strExePath = System.Windows.Forms.Application.ExecutablePath;
                    string strExeCommand = strFileName;
                    // The scheduled task relaunches this same executable with strFileName as its
                    // command-line argument, for example "/win100first".
                    td.Actions.Add(new ExecAction(strExePath, strExeCommand, null));

                    // Register the task in the root folder
                    oTS.RootFolder.RegisterTaskDefinition(oTaskName, td);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }

        }


        /// <summary>
        /// Builds the task name with the same prefix as CreateScheduleTask, so passing the same
        /// schedule name removes the task created there. Failures are logged, not thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteScheduleTask(string NLScheduleName)
        {
            try
            {

                cTaskScheduler _ScheduleService = new cTaskScheduler();
                string oTaskName = cGlobal.GetScheduleTaskPrefix() + NLScheduleName;
                _ScheduleService.DeleteSchedule(oTaskName);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Clears the pending schedule queue and brings the window forward. A minimized window is
        /// restored, activated and focused, and setting Topmost to true then false raises it above
        /// other windows without leaving it pinned on top. A hidden window that is not minimized is
        /// only shown and set to Normal, and a visible, non-minimized window keeps its state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void f_ScheduleStarted()
        {
            try
            {
                ShowInTaskbar = true;
                Opacity = 1;
                cProgramVariableMethods.oScheduleQueue.Clear();
                if (WindowState == System.Windows.WindowState.Minimized)
                {
                    if (!IsVisible) Show();
                    WindowState = System.Windows.WindowState.Normal;
                    Activate();
                    Topmost = true;
                    Topmost = false;
                    Focus();
                }
                else if (!IsVisible)
                {
                    Show();
                    WindowState = System.Windows.WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Reloads the general settings and, when auto-launch is on, adds and saves the startup
        /// entry. It does so only if the root Task Scheduler folder has no task whose trimmed name
        /// exactly matches either product name; the comparison is case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateFirstInstallNAG()
        {
            try
            {
                cGlobal.oScanSettings.ShowGeneralSettings();
                if (cGlobal.oScanSettings.AutoLaunch)
                {
                    TaskService ts = new TaskService();
                    if (ts.RootFolder.Tasks.Count(t => t.Name.Trim().Equals(cGlobal.StartupProductName)) == 0)
                    {
                        if (ts.RootFolder.Tasks.Count(t => t.Name.Trim().Equals(cGlobal.SmartDriveRecoveryProductName)) == 0)
                        {
                            cGlobal.oScanSettings.AddInStartupList();
                            cGlobal.oScanSettings.SaveGeneralSettings();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Does nothing unless tray nags are enabled. Either branch schedules the nag task
        /// NagDelayMinutes from now. It then removes the startup entry keyed by the unique process
        /// name and adds it back only when AutoLaunch is on, so with auto-launch off that entry
        /// ends up removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Schedule_StartupNag(string NLScheduleName)
        {
            try
            {
                if (cGlobal.oScanSettings.AutoTrayNags)
                {
                    // Installs younger than 3 days get the start-up nag ("/win100first"); older ones
                    // the 25 % nag ("/win25secondrun"), both parsed by App_Startup. Both fire
                    // NagDelayMinutes from now. An unknown install date (DateNoOfDays empty) counts as older.
                    if (int.TryParse(cGlobal.DateNoOfDays, out int nDaysInstalled) && nDaysInstalled < 3)
                    {
                        // With DateNoOfDays "2" this branch schedules "/win100first", while "3" or
                        // a non-number goes to the else branch and "/win25secondrun".
                        dtNagDateTime = System.DateTime.Now;
                        dtNagDateTime = System.DateTime.Now.AddMinutes(cGlobal.NagDelayMinutes);
                        CreateScheduleTask("/win100first", NLScheduleName);
                        cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.SingleFileRecoveryProductUniqueProcessName);
                        if (cGlobal.oScanSettings.AutoLaunch)
                        {
                            cGlobal.oScanSettings.AddInStartupList();
                        }
                    }
                    else
                    {
                        dtNagDateTime = System.DateTime.Now;
                        dtNagDateTime = System.DateTime.Now.AddMinutes(cGlobal.NagDelayMinutes);
                        CreateScheduleTask("/win25secondrun", NLScheduleName);
                        cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.SingleFileRecoveryProductUniqueProcessName);
                        if (cGlobal.oScanSettings.AutoLaunch)
                        {
                            cGlobal.oScanSettings.AddInStartupList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }
        /// <summary>
        /// Returns the user's answer to the startup nag, or No when no dialog is shown. With tray
        /// nags on, the dialog appears only when the tray nag counter is above 5: a counter of 6
        /// shows it, 5 does not. Both counter branches delete the scheduled nag task and rewrite
        /// the tray startup entry. With tray nags off, only the task is deleted. If anything
        /// throws, the value reached so far is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxResult ShowTrayStartupNag()
        {
            MessageBoxResult DialogResult = MessageBoxResult.No;
            try
            {
                if (cGlobal.oScanSettings.AutoTrayNags)
                {
                    if (cGlobal.GetTrayNagCounter() > 5)
                    {
                        firstShowListNag = new win_NagFirstShowList();
                        firstShowListNag.LoadData();
                        firstShowListNag.Activate();
                        firstShowListNag.Topmost = true;
                        // The two-second sleep blocks the calling thread before the modal dialog
                        // opens. The answer is read from the dialog's oDialogResult after
                        // ShowDialog returns.
                        Thread.Sleep(2000);
                        firstShowListNag.ShowDialog();
                        DialogResult = firstShowListNag.oDialogResult;
                        firstShowListNag = null;
                        // The first-install nag count is set to 1 and read back, so the tracked
                        // event carries "1" as its day-nag label.
                        RegistrySetting.Set_FirstInstallNAGCount(1);
                        sDayNagNum = RegistrySetting.Get_FirstInstallNAGCount().ToString();
                        TrackEvent(Nags.NagStartup.ToString(),
                                 AppActions.Show.ToString(), true, true, "", "", sDayNagNum, "", "");
                        
                        // Every path removes the one-time nag task so it does not fire
                        // again after being handled here.
                        DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);
                        if (cGlobal.oScanSettings.AutoLaunch)
                        {
                            // With auto-launch on the startup entry starts the program ("/auto");
                            // otherwise it only schedules the next nag ("/startup_pm").
                            cGlobal.oScanSettings.AddTrayNagInStartList(cGlobal.ACHIEVER);
                        }
                        else
                        {
                            cGlobal.oScanSettings.AddTrayNagInStartList("/startup_pm");
                        }

                    }
                    else
                    {
                        DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);
                        if (cGlobal.oScanSettings.AutoLaunch)
                        {
                            cGlobal.oScanSettings.AddTrayNagInStartList(cGlobal.ACHIEVER);
                        }
                        else
                        {
                            cGlobal.oScanSettings.AddTrayNagInStartList("/startup_pm");
                        }
                    }


                }
                else
                {
                    DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);
                    DialogResult = MessageBoxResult.No;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Tray Startup Nag is not working:" + ex.Message);
            }
            return DialogResult;
        }

        /// <summary>
        /// Despite its name, this method shows nothing; it resets the scan preferences to defaults
        /// and copies them into Settings.RegistrySettings. The defaults are no minimum or maximum
        /// size filter, zero size values, byte units and only the common scan kind. Flag7Enabled is
        /// forced true. The cMinWH values and the height and width are not reset here and keep
        /// whatever a new cSettings holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowGeneralPreferences()
        {
            try
            {
                cSettings _cSettings = new cSettings();
                _cSettings.cMinSize.bCheckedVal = 0;
                _cSettings.cMinSize.bChecked = false;
                _cSettings.cMaxSize.bCheckedVal = 0;
                _cSettings.cMaxSize.bChecked = false;
                _cSettings.cMinMeasurment.strMeasurment = "Bytes";
                _cSettings.cMaxMeasurment.strMeasurment = "Bytes";
                _cSettings.bScanCommon = true;
                _cSettings.bScanRaw = false;
                _cSettings.bScanModern = false;
                _cSettings.bScanRare = false;
                Settings.RegistrySettings.Flag1Enabled = _cSettings.cMinSize.bChecked;
                Settings.RegistrySettings.Flag3Enabled = _cSettings.cMinWH.bChecked;
                Settings.RegistrySettings.Flag5Enabled = _cSettings.cMaxSize.bChecked;
                Settings.RegistrySettings.Flag7Enabled = true;
                Settings.RegistrySettings.Flag8Enabled = _cSettings.bScanRaw;
                Settings.RegistrySettings.Flag9Enabled = _cSettings.bScanModern;
                Settings.RegistrySettings.Flag10Enabled = _cSettings.bScanRare;
                Settings.RegistrySettings.SizeSetting2 = _cSettings.cMinSize.bCheckedVal;
                Settings.RegistrySettings.SizeSetting4 = _cSettings.cMinWH.bCheckedVal;
                Settings.RegistrySettings.SizeSetting6 = _cSettings.cMaxSize.bCheckedVal;
                Settings.RegistrySettings.Measurement11 = cGlobal.ByteMeasurment.Bytes;
                Settings.RegistrySettings.Measurement12 = cGlobal.ByteMeasurment.Bytes;
                Settings.RegistrySettings.Counter13 = _cSettings.Height;
                Settings.RegistrySettings.Counter14 = _cSettings.Width;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("General Preferences :" + ex.Message);
            }
        }

        /// <summary>
        /// The registry value is cast straight to the enum, so an unknown integer gives an
        /// undefined member, and AddAllParamsinURL then treats it as the default case. If the read
        /// throws, NORMAL is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private cEnums.eBuildType CheckBuildType()
        {
            try
            {
                return (cEnums.eBuildType)cGlobal.m_oRegistrySetting.GetBuildTypeRegistry();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
            return cEnums.eBuildType.NORMAL;
        }

        /// <summary>
        /// Builds a link with the tracking parameters for the current build type. IP and CMP builds
        /// call their own combiner whether or not the key is expired. Every other build type,
        /// including undefined values, uses combineUrl with the application version. On any
        /// exception the result is an empty string, and FireBuyNowOrRenewLink then opens the raw
        /// link.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AddAllParamsinURL(string inpurURL, string utm_content = null, bool bEncode = false, bool bTrackURL = false)
        {
            string strURL1 = string.Empty; ;
            try
            {
                string strAppversion = cGlobal.GetApplicationVersion();
                switch (CheckBuildType())
                {
                    case cEnums.eBuildType.IPBUILD:
                        if (cGlobal.cRegDetails.IsExpired)
                        {
                            strURL1 = cProgramVariableMethods.combineUrlForIPBuild(inpurURL, utm_content, null, bEncode, bTrackURL);

                        }
                        else
                        {
                            strURL1 =cProgramVariableMethods.combineUrlForIPBuild(inpurURL, utm_content, null, bEncode, bTrackURL);
                        }
                        break;
                    case cEnums.eBuildType.CMPBUILD:
                        if (cGlobal.cRegDetails.IsExpired)
                        {
                            strURL1 = cProgramVariableMethods.combineUrlForCMPBuild(inpurURL, utm_content, null, bEncode, bTrackURL);

                        }
                        else
                        {
                            strURL1 = cProgramVariableMethods.combineUrlForCMPBuild(inpurURL, utm_content, null, bEncode, bTrackURL);

                        }
                        break;
                    default:
                        strURL1 = cProgramVariableMethods.combineUrl(inpurURL, utm_content, strAppversion, null, bEncode, bTrackURL);
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
            return strURL1;
        }

        /// <summary>
        /// Opens the shop in the default browser. A full address is opened as given; any other
        /// value names the button that asked (sent as the content parameter) and opens the renew
        /// link for an expired key, else the buy link. Both come from the values the installer
        /// writes, else from cAppLinks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FireBuyNowOrRenewLink(string sSource, string sNagParent)
        {
            try
            {
                string sLink = sSource;
                string sContent = null;
                // A value such as "BuyNowButton" is not an absolute URI, so it becomes the content
                // parameter. The link then comes from the registry, chosen by expiry.
                if (!Uri.IsWellFormedUriString(sSource, UriKind.Absolute))
                {
                    sContent = sSource;
                    sLink = cGlobal.GetCommanRegistry(cGlobal.cRegDetails.IsExpired ? cRegistrySettings.REGSTR_APP_RENEWNOW_URL : cRegistrySettings.REGSTR_APP_BUYNOW_URL);
                    if (string.IsNullOrEmpty(sLink))
                    {
                        sLink = cGlobal.cRegDetails.IsExpired ? cAppLinks.strLinkRenewNow : cAppLinks.strLinkBuyNow;
                    }
                }
                // Returns without opening anything only when neither the registry nor cAppLinks
                // supplied a link.
                if (string.IsNullOrEmpty(sLink))
                {
                    return;
                }
                string sUrl = AddAllParamsinURL(sLink, sContent);
                // UseShellExecute hands the URL to the shell, which opens it in the default
                // browser.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(string.IsNullOrEmpty(sUrl) ? sLink : sUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Application :{0} : Variable :{1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Sends a tracking request off the UI thread; its answer is not used and a failure is only
        /// logged (WebClientEx).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void URLTracking(string sURL, bool bSilent = false)
        {
            // A null or empty URL sends nothing. The task is not awaited, so the caller does not
            // wait for the request.
            if (!string.IsNullOrEmpty(sURL))
            {
                System.Threading.Tasks.Task.Run(() => new PhotoRecoveryWPF.DataClasses.FreeTrail.WebClientEx().DownloadString(sURL));
            }
        }

        // The footers pick the registered, trial or expired texts themselves (UC_FooterReg.s_Init
        // reads cGlobal.cRegDetails), so each state is shown by reloading them.
        internal static void ShowRegistrationState() { MainWindowReference.ReloadLocalizedStrings(); }
        internal static void ShowTrialState() { MainWindowReference.ReloadLocalizedStrings(); }
        internal static void ShowExpiredState() { MainWindowReference.ReloadLocalizedStrings(); }

        // A tracking browser has done its one request once the page is loaded.
        private void WebBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            ((System.Windows.Forms.WebBrowser)sender).Dispose();
        }

        #region display message

        /// <summary>
        /// Updates the download progress display from a cProgressArgs. A message equal to the
        /// localized low-disk-space text sets bLowDisk. This method never clears that flag, so each
        /// later call also sleeps 100 ms after the update. The update runs synchronously on the
        /// window's dispatcher, and any exception inside it is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisplayStatus(cProgressArgs oProgress)
        {
            try
            {
                string sMessage = oProgress.CustomMessage;
                if (sMessage == cResourceManager.LoadString("Low_DiskSpace"))
                {
                    bLowDisk = true;
                }
                Dispatcher.Invoke(new System.Action(() =>
                                {
                                    try
                                    {
                                        new DownloadMessageState { sMessage = sMessage, progressState = new DownloadProgressState { oProgress = oProgress, owner = this } }.UpdateDownloadProgress();
                                    }
                                    catch
                                    { }
                                }));
                if (bLowDisk == true)
                {
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Display Status wdh" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Shows the window if it is hidden and restores it if minimized. Unlike f_ScheduleStarted,
        /// it neither activates the window, nor changes its taskbar or topmost state, nor clears
        /// the schedule queue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMe()
        {
            try
            {
                if (!IsVisible)
                {
                    Show();
                }
                if (WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Show window from minimized state in tray:" + ex.Message);
            }
        }

        #endregion Private Methods
    }
}
