/*
 * Holds the main window's input, closing, window-state, background-update and USB device-change
 * handlers, which work against shared state in cGlobal (isPRScanning, IsSettingApplied,
 * oScanSettings), the updater oUpdator and the static MainWindowReference. OnSourceInitialized
 * attaches the WndProc and UsbDeviceWndProc message hooks and registers the window handle with
 * USBDetector. The static UsbDeviceWndProc reaches the window only through MainWindowReference, so
 * that reference must be set before device messages arrive. OnClosing cancels every close first
 * and clears the cancel in just one branch. Nearly every handler wraps its body in try/catch and
 * logs through cUtils.WriteToFile, so exceptions do not escape into WPF's event dispatch.
 */
#pragma warning disable CS0168, CS0219, CS0414, CS0169
#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading;
using PhotoRecovery.DataClasses;
using PhotoRecovery.Forms;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.Updator;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.MessageBox;
using WindowsStates = System.Windows.WindowState;

#endregion

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
       /// <summary>
       /// A left click anywhere on the window sets oUpdator.Stop and then calls ClearEffect on the
       /// whole window. A failure is logged with the window's Name.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The flag is set before ClearEffect, so it is already raised even if ClearEffect
                // throws.
                oUpdator.Stop = true;
                ClearEffect(this);
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format("{0}: Err_OnMouseLeftButtonDown() = {1}", Name, Ex.Message));
            }
        }


       /// <summary>
       /// Dismisses any open nag or message-box windows, calls fOpenPhotoRecoveryProWebSite with an
       /// empty argument, and switches the menu to Setting. When IsSettingApplied is set, it then
       /// also throws away the current selection and result data.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void SettingTab_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                fOpenPhotoRecoveryProWebSite("");

                SelectedMenu = cEnums.SelectMenu.Setting;
                MenuSelectionChange(SelectedMenu);

               
                // Previous results are discarded here: products is cleared and then set to null,
                // while both image lists are only cleared and keep their instances.
                if (cGlobal.IsSettingApplied)
                {

                    m_bSelctAll = false;
                    m_bIsPhotoEnhanced = false;
                    if (MainViewModel.products != null)
                    {
                        MainViewModel.products.Clear();
                        MainViewModel.products = null;
                    }

                    if (cGlobal.PRImageList != null)
                    {
                        cGlobal.PRImageList.Clear();
                    }

                    if (cGlobal.PRImageFullyList != null)
                    {
                        cGlobal.PRImageFullyList.Clear();
                    }

                    // ResultTab_Selected is called directly with a null sender and null arguments.
                    // IsSettingApplied is reset only on this branch, so while another tab is
                    // selected the flag stays true and this reset runs again on the next Settings
                    // click.
                    if (ResultTab.IsSelected)
                    {
                        ResultTab_Selected(null, null);
                        cGlobal.IsSettingApplied = false;
                    }

                }
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_SettingTab_Click()]," + Ex.Message);
            }

        }


       [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuItem_MouseLeave(object sender, System.Windows.Input.MouseEventArgs mouseButtonEventArgs)
        {
        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        private void Menu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// After DoWork returns, BackgroundWorker raises this on the thread that started the
        /// worker. It clears the effect applied to the window, and failures are logged with the
        /// window's ToString text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BackgroundWorkerScan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        {

            try
            {
                ClearEffect(this);
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format("{0}: Err_BackgroundWorkerScan_RunWorkerCompleted() = {1}", this, Ex.Message));
            }
        }


       /// <summary>
       /// Runs on the worker thread. It asks oUpdator.CheckForUpdate(true) for a status and, when
       /// an update is available, downloads it and launches the installer.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void BackgroundWorkerScan_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                UiInvoke(() =>
                    {
                    });


                cEnums.eUpdateStatus Result = cEnums.eUpdateStatus.None;

                Result = oUpdator.CheckForUpdate(true);

                // Optional and mandatory updates follow the same path. Any other status, None
                // included, skips straight to the end.
                if (Result == cEnums.eUpdateStatus.NewAppUpdateAvailable ||
                    Result == cEnums.eUpdateStatus.NewAppUpdateAvailableMandatory)
                {
                    // This pause blocks only the worker thread, not the UI.
                    System.Threading.Thread.Sleep(1000);

                    // Only a true result goes on. The code then reads LsUpdates[0] outside the
                    // inner try, so an empty list throws there and the outer catch logs it.
                    var CheckResult = oUpdator.StartDownloadUpdates();

                    if (CheckResult)
                    {
                        var downloadFilePath = new ProcessStartInfo();
                        downloadFilePath.CreateNoWindow = false;
                        // With UseShellExecute false, FileName is started directly as an
                        // executable, and CreateNoWindow false lets the installer show its own
                        // window.
                        downloadFilePath.UseShellExecute = false;
                        // The installer is the file the download saved (its name comes from the update's address).
                        downloadFilePath.FileName = oUpdator.LsUpdates[0].LocalDownloadPath;
                        downloadFilePath.Arguments = @"/SILENT";

                        try
                        {
                            // Once the installer has started, Application.Exit and then
                            // Environment.Exit(1) end this process with exit code 1. Nothing after
                            // them in this method runs on that path.
                            using (var exeProcess = Process.Start(downloadFilePath))
                            {

                                Application.Exit();
                                System.Environment.Exit(1);
                                exeProcess.WaitForExit();

                            }
                        }
                        catch (Exception ex)
                        {
                            cUtils.WriteToFile(@"Download new release. Execute installer  Error occurred: " + ex.Message);
                        }
                        try
                        {
                            // This delete is reached only when starting the installer threw. Any
                            // failure of the delete itself is swallowed.
                            File.Delete(oUpdator.LsUpdates[0].LocalDownloadPath);
                        }
                        catch
                        {
                        }
                    }
                }
                UiInvoke(() =>
                {
                });
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(
                    string.Format("{0}: Err_BackgroundWorkerScan_DoWork() = {1}", this, Ex.Message));
            }
        }

       /// <summary>
       /// Returns No unless the dialog is actually shown and closed. Example: with AutoTrayNags on
       /// and GetNagDayCount() returning 5, the event is tracked but no dialog appears, the
       /// scheduled task is kept, and No is returned. With a count of 6 the dialog's oDialogResult
       /// is returned instead.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxResult Show25PerTrayNag()
        {
            MessageBoxResult results = MessageBoxResult.No;

            try
            {
                if (cGlobal.oScanSettings.AutoTrayNags)
                {
                    TrackEvent(MainWindow.Nags.Nag25PerTray.ToString(), MainWindow.AppActions.BTN_Close.ToString(), true, true,
                               "", "", MainWindow.sDayNagNum, "", "");

                    if (cGlobal.GetNagDayCount() > 5)
                    {
                        nag25Percent = new win_25_Percentage_Nags();
                        nag25Percent.Activate();
                        nag25Percent.Topmost = true;
                        nag25Percent.LoadData();
                        // This blocks the calling thread for two seconds between LoadData and the
                        // modal ShowDialog.
                        System.Threading.Thread.Sleep(2000);
                        nag25Percent.ShowDialog();
                        results = nag25Percent.oDialogResult;
                        // The nag25Percent field refers to the dialog only while it is modal. It
                        // is cleared as soon as ShowDialog returns.
                        nag25Percent = null;

                        // The task is removed on both outer branches. With AutoTrayNags off this
                        // happens without any dialog or tracking.
                        DeleteScheduleTask(cConstantValuesDeclaration.cFileAssociation);

                        // AutoLaunch chooses which entry is added to the start list:
                        // cGlobal.ACHIEVER when it is on, the literal argument otherwise.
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
                }
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: File: MainWindow: Fun: Err_Show25PerTrayNag()]," + Ex);
            }

            return results;
        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReduseApplicationStartupTime(object sender, RoutedEventArgs e)
        {
            try
            {
                // f_InitComponent runs from this handler only when the startup arguments do not
                // contain "#25".
                if (!cGlobal.StartupArguments.Contains("#25"))
                {
                    f_InitComponent();
                }
            }
            catch (Exception ex)
            {

                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_ReduseApplicationStartupTime ()]," + ex.Message);
            }
        }


       /// <summary>
       /// Marks Alt+F4 and Tab as handled so later handlers on the route skip them. With Alt held
       /// down, WPF reports Key.System and places the real key in SystemKey, which is why F4 is
       /// checked there.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            try
            {
                if (e.Key == Key.System && e.SystemKey == Key.F4)
                {
                    e.Handled = true;
                }
                else if (e.Key == Key.Tab)
                {
                    e.Handled = true;
                }
        
                
            }
            catch (Exception ex)
            {

                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_Window_KeyDown ()]," + ex.Message);
            }
        
        }

       /// <summary>
       /// Mirrors cGlobal.isPRScanning, and returns false if reading it fails.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private bool fIsScanRunning()
        {
            bool lScanning = false;
            try
            {
                if (cGlobal.isPRScanning)
                {
                    lScanning = true;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_fIsScanRunning ()]," + ex.Message);
            }

            return lScanning;
        }

       /// <summary>
       /// Outcomes: a running scan shows the lang2014 message. Without a scan, and with ExitOnClose
       /// set, the window closes unless AutoTrayMinimize is "true" or a scan has started. Without
       /// ExitOnClose, the window either minimizes to the tray or, when bCloseRequested is set,
       /// just clears that flag.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling first means every branch, and any exception, leaves the window open
                // unless e.Cancel is later cleared.
                e.Cancel = true;

                if (fIsScanRunning())
                {
                    f_RemoveMessageBoxRunningApplication();
                    // A minimized window is shown and restored first, so the modal message has a
                    // visible owner.
                    if (this.WindowState == WindowState.Minimized)
                    {
                        if (!IsVisible) Show();
                        WindowState = WindowState.Normal;
                        Activate();
                        // Switching Topmost on and then off raises the window above others without
                        // leaving it pinned.
                        Topmost = true;
                        Topmost = false;
                        Focus();


                    }

                    WpfMessageBox.Show(this,
                                      cResourceManager.LoadString("lang2014"),
                                       cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK,
                                      WpfMessageBox.MessageBoxImage.Asterisk, false, "");

                }
                else
                {
                    if (cGlobal.oScanSettings.ExitOnClose)
                    {
                        WindowState = WindowState.Normal;
                        Activate();
                        Topmost = true;
                        Topmost = false;
                        Focus();

                        // A missing registry value reads as the empty string, which falls through
                        // to the later checks.
                        var varShowSystemFiles =
                   Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue("AutoTrayMinimize", ""));

                        // The comparison is exact and case-sensitive, so a stored "True" does not
                        // count as set.
                        if (!string.IsNullOrEmpty(varShowSystemFiles) && varShowSystemFiles == "true")
                        {

                            f_RemoveMessageBoxRunningApplication();

                            WpfMessageBox.Show(this,
                                     cResourceManager.LoadString("lang2014"),
                                      cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK,
                                     WpfMessageBox.MessageBoxImage.Asterisk, false, "");

                        }
                        else if (fIsScanRunning())
                        {
                            f_RemoveMessageBoxRunningApplication();

                            WpfMessageBox.Show(this,
                                      cResourceManager.LoadString("lang2014"),
                                       cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK,
                                      WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            // This is the only path that lets the close go ahead.
                            e.Cancel = false;
                        }
                    }
                    else
                    {
                        // When bCloseRequested is set, the flag is consumed and the window stays
                        // open with its state unchanged. Only when it is clear does the window go
                        // to the tray.
                        if (bCloseRequested)
                        {
                            bCloseRequested = false;
                        }
                        else
                        {
                            MinimizeAppToTray(true);
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_Window_KeyDown ()]," + ex.Message);
            }

        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosed(EventArgs e)
        {

            try
            {
                // f_CloseUndelete has its own try block, so a failure there cannot skip
                // base.OnClosed or the removal of the content from the logical tree.
                try
                {
                    f_CloseUndelete(mUndelete);
                }
                catch (Exception)
                {

                }

                base.OnClosed(e);
                // Detaches the window's Content from its logical tree after the Closed event has
                // been raised.
                base.RemoveLogicalChild(Content);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_OnClosed, ()]," + ex.Message);
            }
        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        private void DPIAwareWindow_SourceInitialized1(object sender, EventArgs e)
        {
            try
            {
                // The native handle exists by the time SourceInitialized fires, which lets
                // HwndSource.FromHwnd find the source and add the WndProc hook.
                IntPtr windowHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                System.Windows.Interop.HwndSource.FromHwnd(windowHandle).AddHook(WndProc);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_DPIAwareWindow_SourceInitialized1 ()]," + ex.Message);
            }
        }

        #region ForUSB

       /// <summary>
       /// Does the USB part of OnSourceInitialized for a given source: it hooks UsbDeviceWndProc
       /// and registers the source's handle with USBDetector. A null source is ignored.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HookUsbNotification(System.Windows.Interop.HwndSource source)
        {
            try
            {
                if (source != null)
                {
                    IntPtr windowHandle = source.Handle;
                    source.AddHook(UsbDeviceWndProc);
                    global::PhotoRecovery.DataClasses.Helper.Utility.USBDetector.RegisterUsbDeviceNotification(windowHandle);
                }
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs]: Err_f_Hook_USB(), " + Ex.Message);
            }

        }


       /// <summary>
       /// Works on MainWindowReference rather than this. It closes nag windows, shows
       /// FlashDriveNotificationTray modally, and only after that dialog closes restores a
       /// minimized main window to Normal.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowFlashDriveNotification()
        {
            try
            {
                MainWindowReference.f_RemoveCloseNagUSBRunningApplication();
                FlashDriveNotificationTray newList = new FlashDriveNotificationTray();
                newList.Activate();
                newList.Topmost = true;
                newList.ShowDialog();

                if (MainWindowReference.WindowState == WindowsStates.Minimized)
                {
                    MainWindowReference.WindowState = WindowsStates.Normal;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs]: Err_FlashDriveApp(), " + ex.Message);
            }
        }


       /// <summary>
       /// A static hook that reaches the window only through MainWindowReference. On removal it
       /// recounts removable drives and enables or disables the removable tab. On arrival it either
       /// minimizes to the flash-drive view during a busy scan or shows a notification for each
       /// ready removable drive.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private static IntPtr UsbDeviceWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
	try
        {
            switch (msg)
            {
                case 537: //WM_DEVICECHANGE
                    switch ((int)wParam)
                    {
                        case 0x8004: //DBT_DEVICEREMOVECOMPLETE
                            {
                                try
                                {

                                    // Pending messages are processed before the drive counts are
                                    // read.
                                    Application.DoEvents();
                                    cProgramVariableMethods.TotalREMOVABLECount = PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.RemovableCount();

                                    // If at least one removable drive is still present, the tab
                                    // stays enabled. If none remain, the tab is disabled and the
                                    // first tab is selected.
                                    if (PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.RemovableCount() > 0)
                                    {
                                        PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tabRemovable.IsEnabled = true;

                                        // Moving SelectedIndex from 1 to 0 and back to 1 raises a
                                        // selection change even though tab 1 was already selected.
                                        // The removable tab is then selected again with the new
                                        // drive list.
                                        if (PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex == 1)
                                        {
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex = 0;
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex = 1;
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tabRemovable.IsSelected = true;
                                        }

                                    }
                                    else
                                    {
                                        // Message boxes are dismissed only when the last removable
                                        // drive goes away while the scan tab is selected.
                                        if (PhotoRecoveryWPF.MainWindow.MainWindowReference.ScanTab.IsSelected)
                                        {

                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.f_RemoveMessageBoxRunningApplication();
                                        }

                                        PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tabRemovable.IsEnabled = false;
                                        PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex = 0;

                                    }

                                    // Memory is cleaned after every removal that gets this far
                                    // without an exception.
                                    CleanMemory();
                                }
                                catch (Exception)
                                {
                                }

                            }
                            break;

                        case 0x8000: //DBT_DEVICEARRIVAL
                            {
                                try
                                {
                                    Application.DoEvents();

                                    // On arrival the tab is enabled before any count is taken,
                                    // whatever the count turns out to be.
                                    PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tabRemovable.IsEnabled = true;

                                    if (PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.RemovableCount() > 0)
                                    {
                                        if (PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex == 1)
                                        {
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex = 0;
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tbMain.SelectedIndex = 1;
                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.homeView.tabRemovable.IsSelected = true;
                                        }
                                    }

                                    PhotoRecoveryWPF.MainWindow.MainWindowReference.f_RemoveCloseNagUSBRunningApplication();
                                    if (PhotoRecoveryWPF.MainWindow.MainWindowReference.ScanTab.IsSelected)
                                    {
                                        // A drive arriving during a busy scan worker minimizes the
                                        // app to the flash-drive view instead of notifying. With
                                        // the scan tab selected but the worker idle, nothing more
                                        // happens.
                                        if (PhotoRecoveryWPF.MainWindow.MainWindowReference.m_oWorkerScan.IsBusy)
                                        {

                                            PhotoRecoveryWPF.MainWindow.MainWindowReference.MinimizeAppToFlashDrive(true);
                                            CleanMemory();
                                        }
                                    }
                                    else
                                    {
                                        // Each ready removable drive triggers its own modal
                                        // notification. Example: two inserted cards that are both
                                        // ready produce two dialogs, one after the other, while a
                                        // reader with no media is not ready and is skipped.
                                        var drives = DriveInfo.GetDrives();
                                        for (var i = 0; i < drives.Length; i++)
                                        {
                                            var d = drives[i];

                                            DriveType dt = d.DriveType;
                                            // The text test matches DriveType.Removable by its
                                            // enum name.
                                            if (dt.ToString() == "Removable")
                                            {
                                                if (d.IsReady == true)
                                                {

                                                    PhotoRecoveryWPF.MainWindow.MainWindowReference.ShowFlashDriveNotification();
                                                }
                                            }
                                        }
                                    }

                                }
                                catch (Exception) { }
                            }
                            break;
                    }
                    break;
            }
	}
	catch(Exception ex)
		{
			// Exceptions inside each case are swallowed silently. Only errors outside them reach
			// this log, which carries the OnSourceInitialized tag.
			cUtils.WriteToFile("[MainWindow.xaml.cs: Err_OnSourceInitialized, ()]," + ex.Message);

		}
            // On every path the message is left unhandled and zero is returned, so it still
            // reaches the other hooks and the default handling.
            handled = false;
            return IntPtr.Zero;
        }

        #endregion

       /// <summary>
       /// The base call runs first, so the native handle exists before the window looks up its
       /// HwndSource. A null source skips all hooking.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnSourceInitialized(EventArgs e)
        {
            try
            {
                base.OnSourceInitialized(e);

                System.Windows.Interop.HwndSource source = System.Windows.Interop.HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(this).Handle);

                if (source != null)
                {
                    IntPtr windowHandle = source.Handle;
                    // WndProc is added before UsbDeviceWndProc, so it sees each message first. The
                    // handle is then registered with USBDetector.
                    source.AddHook(WndProc);
                    source.AddHook(UsbDeviceWndProc);
                    global::PhotoRecovery.DataClasses.Helper.Utility.USBDetector.RegisterUsbDeviceNotification(windowHandle);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_OnSourceInitialized, ()]," + ex.Message);
            }
        }

       /// <summary>
       /// A maximized state is set straight back to Normal, so the window never stays maximized.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStateChanged(EventArgs e)
        {
            try
            {
                if(WindowState == WindowsStates.Maximized)
                {
                    WindowState = WindowsStates.Normal;
                }
                else if (WindowState == WindowsStates.Maximized)
                {
                    base.OnStateChanged(e);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs: Err_OnStateChanged, ()]," + ex.Message);
            }
        }

       /// <summary>
       /// Restores the window to Normal. OnStateChanged leaves the Normal state alone.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_LogoMinimized(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowState = WindowsStates.Normal;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("[MainWindow.xaml.cs]: Err_Button_LogoMinimized, " + ex.Message);
            }
        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove only works while the left button is down, hence the button check. It
                // returns once the button is released, so f_hideLeftPanel runs after the drag
                // ends.
                if (e != null && e.ChangedButton == MouseButton.Left)
                {
                    DragMove();
                    f_hideLeftPanel();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0}: Err_ToolBar_MouseLeftButtonDown() = {1}", this, ex.Message));
            }
        }



       /// <summary>
       /// The tooltip text is loaded from the resource key every time the tooltip opens, not once.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_ToolTipOpening(object sender, System.Windows.Controls.ToolTipEventArgs e)
        {
            (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("lang2338");
        }

       [MethodImpl(MethodImplOptions.NoInlining)]
        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag. This handler has no try/catch, unlike the
            // others.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}
