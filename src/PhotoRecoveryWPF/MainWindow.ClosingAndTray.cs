/*
 * Handles how the main window closes, hides to the tray and reports update checks. Window_Closing
 * reads the ExitOnClose setting and either runs CloseWindow or calls MinimizeAppToTray.
 * CloseWindow refuses to close while a registry flag is "1" or a scan is running. Otherwise it may
 * ask unregistered or expired copies for consent, then closes, calls f_UndeleteDone and ends the
 * process. The notify icon IcoMain is shared by the tray, flash-drive and context-menu methods.
 * updater_DoWork runs on a background worker and sends each update result to the UI thread through
 * Dispatcher.Invoke.
 */
#pragma warning disable 1591

namespace PhotoRecoveryWPF
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Pipes;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using PhotoRecoveryWPF.DataClasses.Helper;
    using System.Collections;
    using PhotoRecoveryWPF.DataClasses.lang;
    using PhotoRecoveryWPF.DataClasses.Updator;
    using System.Windows.Threading;
    using PhotoRecoveryWPF.UserControls;
    using System.Windows.Forms;
    using PhotoRecoveryWPF.DataClasses.Helper;
    using System.Security.Principal;
    using System.Runtime.InteropServices;
    using System.Windows.Interop;
    using System.ComponentModel;
    using PhotoRecoveryWPF.CustomizedControl;
    using System.Windows;
    using PhotoRecoveryWPF.UserControls;

    
/// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Register Left Tab

        /// <summary>
        /// Builds a new registration control, puts it in RegistrTab and selects that tab, with a
        /// z-index of 4 so it draws above lower sibling panels. The Help tab button and arrow are
        /// then set by registration state, and the current menu is recorded as Register.
        /// </summary>
        private void ShowRegisterTab()
        {
            try
            {

                UC_RegisterNew ucreg = new UC_RegisterNew();


                this.RegistrTab.Content = ucreg;
                System.Windows.Controls.Panel.SetZIndex(this.RegistrTab, 4);
                this.RegistrTab.IsSelected = true;


                // Only a copy that is registered and not expired gets the highlighted button with
                // the arrow hidden. IsRegistered true with IsExpired true still counts as
                // unregistered here, so the arrow shows.
                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    this.setTabBtnBgColor(this.HelpTabBtn, true);
                    this.imgArrow.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.setTabBtnBgColor(this.HelpTabBtn, false);
                    this.imgArrow.Visibility = Visibility.Visible;
                }

                f_hideLeftPanel();
                // Both menu trackers are set, CurrentSelectMenu from cGlobal.eSelectMenu and
                // SelectedMenu from cEnums.SelectMenu, so code that reads either one sees the
                // register page.
                CurrentSelectMenu = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.eSelectMenu.Register;
                SelectedMenu = DataClasses.Helper.cEnums.SelectMenu.RegMethod;

                ucreg = null;
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30392) + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// The canvas height is set to 59 before the busy checks, so it changes even when a running
        /// job makes the click return early.
        /// </summary>
        public void HelpTabBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.MyCanvas.Height = 59;

                // The page does not switch while m_oWorkerScan or m_oWorkerRecovery is busy, so a
                // running scan or recovery keeps its view.
                if (m_oWorkerScan.IsBusy)
                {
                    return;
                }
                if (m_oWorkerRecovery.IsBusy)
                {
                    return;
                }

                this.HomeBtn.IsEnabled = true;

                // Open USB notification windows and message boxes are closed before the page
                // switch, so none stays over the new content.
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                f_hideLeftPanel();

                // Registered copies that have not expired get the About page. All others are
                // sent to the registration tab.
                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    UC_AboutPR();
                }
                else
                {
                    ShowRegisterTab();
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30392) + ex.Message);
            }
        }

        /// <summary>
        /// Brings the window back for the user. A hidden window is shown first, because Activate
        /// does not raise a hidden window. Next it leaves the minimized state and is activated.
        /// Setting Topmost to true and then false lifts it above other windows without pinning it
        /// there.
        /// </summary>
        private void f_Window_Activated(object sender, EventArgs e)
        {
            try
            {
                if (this.IsVisible == false) this.Show();
                this.WindowState = WindowState.Normal;
                // bring window to front
                this.Activate();
                this.Topmost = true;
                this.Topmost = false;
                // set focus on window
                this.Focus();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30452) + exp.Message);
            }
        }

        /// <summary>
        /// Passes mUndelete to f_CloseUndelete. Every exception type is logged with the same resource
        /// code and not rethrown, so shutdown carries on after a failure here.
        /// </summary>
        private void f_UndeleteDone()
        {
            try
            {
                f_CloseUndelete(mUndelete);
            }
            catch (AccessViolationException exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30524) + exp.Message);
            }
            catch (StackOverflowException exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30524) + exp.Message);
            }
            catch (SEHException exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30524) + exp.Message);
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30524) + exp.Message);
            }
        }

        /// <summary>
        /// Shows Win_BeforeClosingPR, filled with the recovered image count and size from cGlobal,
        /// and returns its oDialogResult. Unlike most handlers here it rethrows after logging. A
        /// failure therefore reaches CloseWindow's catch, and the app does not exit.
        /// </summary>
        private System.Windows.MessageBoxResult ShowBeforeClosingUserConsent()
        {
            System.Windows.MessageBoxResult DgRes = System.Windows.MessageBoxResult.No;
            try
            {
                PhotoRecoveryWPF.Forms.Win_BeforeClosingPR winBeforeClosing = new PhotoRecoveryWPF.Forms.Win_BeforeClosingPR();
                winBeforeClosing.tbtotalPhotos.Text = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverImage.ToString();
                winBeforeClosing.tbtotalSize.Text = cProgramVariableMethods.StrFormatByteSize(PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverSize);
                winBeforeClosing.Owner = this;

                // The owner's effect is applied before the modal ShowDialog and cleared after it
                // returns. The result is read before the dialog is disposed.
                ApplyEffect(this);
                winBeforeClosing.Activate();
                winBeforeClosing.ShowDialog();
                DgRes = winBeforeClosing.oDialogResult;
                ClearEffect(this);
                winBeforeClosing.Dispose();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30586) + exp.Message);
                throw;
            }
            return DgRes;
        }

        /// <summary>
        /// Decides whether the app may exit, with checks in this order: the registry flag, a
        /// running scan, then registration. The first two show a stop-search warning and return.
        /// Unregistered or expired copies with recovered images get the consent dialog, and every
        /// other case exits.
        /// </summary>
        void CloseWindow(object sender, EventArgs args)
        {
            try
            {
                // bCloseRequested is set first, before any check, so it stays true even when the close
                // is refused below.
                bCloseRequested = true;

                // Only the exact text "1" blocks the close. Any other stored value, or none, lets
                // the checks go on.
                string isMsgBoxFirstTimeDontShow = Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue("IsMsgBoxFirstTimeDontShow", ""));

                if (!string.IsNullOrEmpty(isMsgBoxFirstTimeDontShow) && isMsgBoxFirstTimeDontShow == "1")
                {
                    #region Close side bar if running

                    // The window is raised before the warning, so the message appears over a
                    // visible window even when the app was hidden in the tray.
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Activate();
                    this.Topmost = true;
                    this.Topmost = false;
                    this.Focus();

                    // Any WpfMessageBox already open is closed first, so only this warning is on
                    // screen.
                    f_RemoveMessageBoxRunningApplication();
                    WpfMessageBox.Show(this, DataClasses.lang.cResourceManager.LoadString("MessageStyle_Warning_Title_StopSearch"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                    return;
                    #endregion
                }

                // While a scan is running, closing is refused in the same way as
                // the registry flag case. The user gets the same warning and the app stays open.
                if (fIsScanRunning())
                {
                    #region Close side bar if running

                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Activate();
                    this.Topmost = true;
                    this.Topmost = false;
                    this.Focus();

                    f_RemoveMessageBoxRunningApplication();
                    WpfMessageBox.Show(this, DataClasses.lang.cResourceManager.LoadString("MessageStyle_Warning_Title_StopSearch"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                    return;
                    #endregion
                }

                // Registration decides whether consent is needed. Registered, unexpired copies
                // skip straight to the exit in the else branch without any prompt.
                if (!PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered || PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired)
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Activate();
                    this.Topmost = true;
                    this.Topmost = false;
                    this.Focus();

                    System.Windows.MessageBoxResult DgRes = System.Windows.MessageBoxResult.No;

                    // The totals are recomputed just before the check, so the count test and the
                    // dialog both use current values, not ones stored earlier in the session.
                    PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverImage = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GET_TOTAL_COUNT();
                    PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverSize = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.NoofFileSizeCount();

                    // With a count of 0 no dialog is shown and DgRes stays No, so the app exits.
                    // For example, a trial user whose scan recovered nothing quits at once.
                    if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverImage > 0)
                    {
                        DgRes = ShowBeforeClosingUserConsent();
                    }

                    // No means quit. The order is Close, then f_UndeleteDone, then Forms
                    // Application.Exit, then Environment.Exit(0). Environment.Exit ends the
                    // process, so nothing after it runs.
                    if (DgRes == System.Windows.MessageBoxResult.No)
                    {
                        this.Close();
                        f_UndeleteDone();
                        System.Windows.Forms.Application.Exit();
                        System.Environment.Exit(0);
                    }
                    else
                    {
                        // Any answer other than No cancels the exit. Reg_Click opens registration,
                        // and the window is brought forward with the same Topmost toggle.
                        Reg_Click(null, null);
                        this.WindowState = WindowState.Normal;
                        this.Topmost = true;
                        this.Show();
                        this.Activate();
                        this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        this.Topmost = false;
                    }
                }
                else
                {
                    // Same exit sequence as the No answer: close the window, pass mUndelete on,
                    // stop the Forms message loop and end the process.
                    this.Close();
                    f_UndeleteDone();
                    System.Windows.Forms.Application.Exit();
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30724) + ex.Message);
            }
        }

        /// <summary>
        /// Closes every WpfMessageBox in the application's window collection and leaves other
        /// windows open. Callers use it before showing a new message, so boxes do not pile up.
        /// </summary>
        public void f_RemoveMessageBoxRunningApplication()
        {
            try
            {
                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (item is WpfMessageBox)
                    {
                        (item as Window).Close();
                    }
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30796) + ex.Message);
            }
        }

        /// <summary>
        /// Same scan as f_RemoveMessageBoxRunningApplication, but for win_Settings windows. It
        /// shares that method's log prefix code.
        /// </summary>
        public void f_RemoveSettingsBoxRunningApplication()
        {
            try
            {
                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (item is Forms.win_Settings)
                    {
                        (item as Window).Close();
                    }
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30796) + ex.Message);
            }
        }


        /// <summary>
        /// Closes every open FlashDriveNotificationTray window. The null check skips empty entries
        /// before the type test.
        /// </summary>
        public void f_RemoveCloseNagUSBRunningApplication()
        {
            try
            {
                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (item != null)
                    {                        
                        if (item is PhotoRecovery.Forms.FlashDriveNotificationTray)
                        {
                            (item as Window).Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30796) + ex.Message);
            }
        }

        /// <summary>
        /// On a right-click, IcoMain gets a new menu from CreateNotifiedContextMenu, which replaces
        /// the previous one. Any other button leaves the menu as it is.
        /// </summary>
        private void ctxMenuStrip1_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    IcoMain.ContextMenuStrip = CreateNotifiedContextMenu(); // Associate the NotifyIcon with the ContextMenu
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30902) + ex.Message);
            }
        }

        /// <summary>
        /// Wired to the balloon click by ShowNotifyIconFlashDrive. It shows the window and restores
        /// it from minimized, but does not activate it.
        /// </summary>
        private void OnClick(object sender, EventArgs args)
        {
            try
            {
                this.Show();
                this.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(30978) + ex.Message);
            }
        }

        //balloon -> dblclick -> open app
        private void m_oWindow_BalloonClicked(object sender, EventArgs e)
        {
            try
            {
                this.Show();
                this.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31070) + ex.Message);
            }
        }

        /// <summary>
        /// Hides the app to the tray in this order: minimize, make IcoMain visible, then hide. The
        /// icon is shown before the window disappears, so the user always has a way back. When
        /// bShowNotifyIcon is true, a timeout of 3 and the clicked-balloon text go to
        /// ShowNotifyIcon.
        /// </summary>
        public void MinimizeAppToTray(bool bShowNotifyIcon = true)
        {
            try
            {
                this.WindowState = WindowState.Minimized;
                IcoMain.Visible = true;
                this.Hide();

                if (bShowNotifyIcon)
                {
                    ShowNotifyIcon(3, PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("BalloonToolTipClicked"), null);
                }
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format("{0} | MinimizeAppToTray | {1}", this.Name, exp.Message));
            }
        }

        /// <summary>
        /// Unlike MinimizeAppToTray, this leaves the window state and visibility alone. It only
        /// makes the icon visible and, when asked, shows the reinserted-drive balloon.
        /// </summary>
        public void MinimizeAppToFlashDrive(bool bShowNotifyIcon = true)
        {
            try
            {
                IcoMain.Visible = true;

                if (bShowNotifyIcon)
                {
                    ShowNotifyIconFlashDrive(3, PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("BalloonToolTipreinserted"), null);
                }
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format("{0} | MinimizeAppToTray | {1}", this.Name, exp.Message));
            }
        }

        /// <summary>
        /// Passes an empty tooltip text to the full overload, with all other arguments unchanged.
        /// </summary>
        public void ShowNotifyIconFlashDrive(int timeout, string sTitle, string sText, object Tag = null)
        {
            ShowNotifyIconFlashDrive(timeout, sTitle, sText, String.Empty, Tag);
        }

        /// <summary>
        /// Swaps IcoMain to the USB icon and puts a drive name above sText in the balloon. It then
        /// shows the balloon for timeout, stores Tag on the icon and wires the click and
        /// double-click handlers to restore the window.
        /// </summary>
        public void ShowNotifyIconFlashDrive(int timeout, string sTitle, string sText, string sNotifyToolTopText, object Tag = null)
        {
            try
            {

                IcoMain.Icon = PhotoRecovery.Properties.Resources.USBNotify;

                string volumeName = System.String.Empty;

                DriveInfo[] allDrives = DriveInfo.GetDrives();
                int driveCount = 1;
                foreach (DriveInfo d in allDrives)
                {
                    // A drive counts only when DriveType reads Removable and IsReady is true. The
                    // text is the label, "] - (", the root name and ") ". For example, label CARD
                    // at E:\ gives "CARD] - (E:\) ". With no such drive the text stays empty, and
                    // the balloon starts with a bare newline.
                    if (d.DriveType.ToString() == "Removable" && d.IsReady == true && driveCount == 1)
                    {
                        volumeName = d.VolumeLabel + "] - (" + d.Name + ") ";
                    }
                }

                IcoMain.BalloonTipText = volumeName + System.Environment.NewLine + sText;
                IcoMain.BalloonTipTitle = sTitle;
                IcoMain.ShowBalloonTip(timeout);
                IcoMain.Tag = Tag;
                // Each handler is removed before it is added. Delegates to the same method on the
                // same instance compare equal, so repeated balloons leave exactly one
                // subscription.
                IcoMain.BalloonTipClicked -= new EventHandler(OnClick);
                IcoMain.BalloonTipClicked += new EventHandler(OnClick);

                // Same remove-then-add pattern for double-clicks on the icon, so it restores the
                // window only once per click.
                IcoMain.DoubleClick -= new EventHandler(m_oWindow_BalloonClicked);
                IcoMain.DoubleClick += new EventHandler(m_oWindow_BalloonClicked);
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format("{0} | ShowNotifyIcon | {1}", this, exp.Message));
            }
        }

        /// <summary>
        /// Sends a close request one of two ways by ExitOnClose. True runs CloseWindow's checks and
        /// exit path; false hides the app to the tray and shows the clicked-balloon hint.
        /// </summary>
        private void Window_Closing(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cGlobal.oScanSettings.ExitOnClose == true)
                {
                    CloseWindow(null, null);
                }
                else
                {
                    MinimizeAppToTray(true);
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31346) + ex.Message);
            }
        }

        /// <summary>
        /// The cool-down after a trial user's free recovery: each one-second tick is one step of
        /// bg.mt, which counts CountDown from 59 to 0 and stops this timer at zero.
        /// </summary>
        public void StartTimeRecoverOneMinute()
        {
            try
            {
                // A new timer is created on each call, so two calls give two timers ticking every
                // second, each with its own Tick subscription.
                var timer = new System.Windows.Threading.DispatcherTimer();
                timer.Tick += tmRecoverResult_OneMinute;
                timer.Interval = new TimeSpan(0, 0, 1);
                timer.Start();
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31466) + ex.Message);
            }
        }
        private void tmRecoverResult_OneMinute(object sender, EventArgs e)
        {
            try
            {
                // DispatcherTimer ticks already arrive on the window's thread, so Invoke runs the
                // delegate at once. The firing timer is passed in as sender.
                base.Dispatcher.Invoke(new Action(delegate ()
                {
                    new bg { ms = this, sender = sender }.mt();
                }));
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31392) + exp.Message);
            }
        }

        /// <summary>
        /// Return all child object of type T in visual tree
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="depObj"></param>
        /// <returns></returns>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // Walks the tree depth-first and yields each matching child before its own
            // descendants. For a Grid holding a Border that holds a Button, asking for
            // FrameworkElement yields Border, then Button, but never the Grid root. A null root
            // yields nothing. Because it is an iterator, the tree is walked only as the caller
            // enumerates.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // The recursion runs for every child, matching or not, so matches nested under
                    // non-matching parents are still found.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void ucTabImgDevice_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                // The text is picked each time the tooltip opens, so registering while the app
                // runs changes it without a restart. Registered, unexpired copies see
                // ReCheckDevices; all others see Devices.
                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ReCheckDevices");
                }
                else
                {
                    (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Devices");
                }

            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31646) + ex.Message);

            }
        }

        /// <summary>
        /// This handler and the ones after it set a fixed localized tooltip when the tip opens, so
        /// a language change shows on the next hover. A sender that is not a Button makes the cast
        /// null, and the failure goes to the log.
        /// </summary>
        private void ucTabImgCarvedFiles_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NewTabs_Learn_More_About_These");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31750) + ex.Message);
            }
        }

        private void ucTabImgModeFilter_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ModeFind_All_Deleted_Items");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31850) + ex.Message);
            }
        }

        private void ucTabImgfiletype_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FileType_Choose_Only_Photos");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(31956) + ex.Message);
            }
        }

        /// <summary>
        /// Differs from ucTabImgfiletype_ToolTipOpening by the letter case of its name and by its
        /// TabFileTypes key.
        /// </summary>
        private void ucTabImgFileType_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("TabFileTypes");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(32066) + ex.Message);
            }
        }

        private void ucTabImgFOLDER_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NewFileFolderTab_FilesSearchInAllFolders");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(32174) + ex.Message);
            }
        }

        private void ucTabImgTimeFilter_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NewTFTab_TimeFilterSearchinMonth");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(32284) + ex.Message);
            }
        }

        private void ucTabImgPreview_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                (sender as System.Windows.Controls.Button).ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ImagePreview");
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(DataClasses.Helper.cGlobal.resFile.QcESjueEjB(32374) + ex.Message);
            }
        }

        /// <summary>
        /// Runs on a background worker. It reuses or creates oUpdator, clears Stop and bLowDisk,
        /// runs CheckForUpdate_New and reports the result on the UI thread through
        /// Dispatcher.Invoke, because WPF windows must be shown from their dispatcher thread.
        /// </summary>
        void updater_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (oUpdator == null)
                {
                    oUpdator = new cUpdator();
                }
                // Stop and bLowDisk are cleared before each check, so values from an earlier run
                // do not carry over.
                oUpdator.Stop = false;

                bLowDisk = false;

                PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus oRet = oUpdator.CheckForUpdate_New(false, true);

                bool bShowMessageBox = false;

                // e.Argument sets how much is reported. With true, every listed outcome shows a
                // message. With null or false, only the new-app statuses reach the user, so an
                // UptoDate result stays silent.
                if (e.Argument != null)
                {
                    bShowMessageBox = Convert.ToBoolean(e.Argument);
                }

                switch (oRet)
                {
                    // Both new-app statuses are reported whatever bShowMessageBox says. Statuses
                    // not listed in the switch produce no message.
                    case PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus.NewAppUpdateAvailable:
                    case PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus.NewAppUpdateAvailableMandatory:
                        {
                            base.Dispatcher.Invoke((Action)delegate { f_Notify_NewAppUpdateAvailable(); });
                            break;
                        }
                    case PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus.ConnectionError:
                        {
                            //Connection troubles                        
                            if (bShowMessageBox)
                            {
                                base.Dispatcher.Invoke((Action)delegate { f_Notify_ConnectionErrors(); });
                            }
                            break;
                        }
                    case PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus.NewUpdateAvailable:
                        {
                            if (bShowMessageBox)
                            {
                                base.Dispatcher.Invoke((Action)delegate { f_Notify_UpdatesAvailable(); });
                            }
                            break;
                        }
                    case PhotoRecoveryWPF.DataClasses.Helper.cEnums.eUpdateStatus.UptoDate:
                        {
                            if (bShowMessageBox)
                            {
                                base.Dispatcher.Invoke((Action)delegate { f_Notify_AreTheApplicationIsUptoDate(); });
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format("{0} | updater_DoWork | {1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Set while the update download reports low disk space (DisplayStatus).
        /// </summary>
        bool bLowDisk;

        // Texts of the update progress (DownloadMessageState): one language key serves every language.
        private static string DownloadCountSuffix() { return " %"; }
        private static string LanguageAbbreviation() { return "en"; }
        private static string NewVersionResourceKey() { return "STR_UPDATE_NEW_VERSION"; }
        /// <summary>
        /// The alternate key is the same string as the main key, so either lookup gives the same
        /// text.
        /// </summary>
        private static string NewVersionResourceKeyAlternate() { return "STR_UPDATE_NEW_VERSION"; }

        /// <summary>
        /// A newer version is out: on Yes the update page shows the download, and
        /// BackgroundWorkerScan_DoWork downloads it and runs the installer.
        /// </summary>
        void f_Notify_NewAppUpdateAvailable()
        {
            try
            {
                // The download starts only on Yes and only when appUpdateWorker is idle. The
                // question is always asked first, so a Yes during a running download shows the
                // question but starts nothing new.
                if (WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString("STR_UPDATE_NEW_APP_AVAILABLE"), cGlobal.UpdateVersion), cGlobal.GetProductNameFromDesc(), MessageBoxButton.YesNo, WpfMessageBox.MessageBoxImage.Question, false, "") != MessageBoxResult.Yes || appUpdateWorker.IsBusy)
                {
                    return;
                }
                // The progress control is built once and kept. Its btnStop click and the
                // oShowUpdateProgress handler are wired only at creation, so later offers do not
                // add second subscriptions.
                if (updateProgressWindow == null)
                {
                    updateProgressWindow = new UC_CheckForUpdate();
                    updateProgressWindow.tbPleaseWait.Text = cResourceManager.LoadString("PleaseWait");
                    updateProgressWindow.btnStop.Content = cResourceManager.LoadString("taskbarmenu_title_stop");
                    updateProgressWindow.btnStop.Click += updateTick_Click;
                    // On the path shown, oUpdator was already created by updater_DoWork, which
                    // raises this notice.
                    oUpdator.oShowUpdateProgress += DisplayStatus;
                }
                checkForUpdateTab.Content = updateProgressWindow;
                checkForUpdateTab.IsSelected = true;
                // Removing before adding keeps exactly one DoWork handler and one
                // RunWorkerCompleted handler, however many times the offer is accepted.
                appUpdateWorker.DoWork -= BackgroundWorkerScan_DoWork;
                appUpdateWorker.DoWork += BackgroundWorkerScan_DoWork;
                appUpdateWorker.RunWorkerCompleted -= BackgroundWorkerScan_RunWorkerCompleted;
                appUpdateWorker.RunWorkerCompleted += BackgroundWorkerScan_RunWorkerCompleted;
                appUpdateWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0} | f_Notify_NewAppUpdateAvailable | {1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// Messages for the other update outcomes, reached only when updater_DoWork got a true
        /// argument. Each box is modal, and the Dispatcher.Invoke that called it waits until the
        /// user dismisses it.
        /// </summary>
        void f_Notify_ConnectionErrors()
        {
            WpfMessageBox.Show(this, cResourceManager.LoadString("STR_UPDATE_ERROR_ON_CHECK"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Error, false, "");
        }

        void f_Notify_UpdatesAvailable()
        {
            WpfMessageBox.Show(this, cResourceManager.LoadString("STR_UPDATE_AVAILABLE"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Information, false, "");
        }

        void f_Notify_AreTheApplicationIsUptoDate()
        {
            WpfMessageBox.Show(this, cResourceManager.LoadString("STR_APP_UPDATE_NOT_FOUND"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Information, false, "");
        }

    }
}

#pragma warning restore 1591
