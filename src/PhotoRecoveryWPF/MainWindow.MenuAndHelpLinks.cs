/*
 * Handles the main window's menu buttons, help links and modal photo dialogs. Menu handlers hide
 * the left panel, remove the two running overlays, store a value in SelectedMenu and pass it to
 * MenuSelectionChange; the help and link handlers also launch a cAppLinks address through the
 * shell. Dialogs are shown modally with ApplyEffect on this window before and ClearEffect after,
 * and the selected-image count in resultView is refreshed once they close. When the settings
 * dialog sets cGlobal.IsSettingApplied, the cached results in MainViewModel.products, PRImageList
 * and PRImageFullyList are cleared and the result tab is rebuilt if it is selected. Every method
 * except fOpenPhotoRecoveryProWebSite catches its exceptions and only logs the message through
 * cUtils.WriteToFile.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Updator;
using PhotoRecoveryWPF.Forms;
using PhotoRecoveryWPF.UserControls;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Interop;
using Size = System.Drawing.Size;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Resources;
using Image = System.Windows.Controls.Image;
using PhotoRecovery.DataClasses;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the full photo view only for items whose IsSucess is true, but refreshes the
        /// selected-image count for every item.
        /// </summary>
        internal void recoverPhoto_Click(PhotoRecoveryImageList item1)
        {
            try
            {
                if (item1.IsSucess)
                {
                    // Owner ties the dialog to this window, and ShowDialog blocks here until the
                    // user closes it.
                    var vp = new PhotoView { PhotoID = item1.PhotoID, Owner = this };
                    // The effect stays on the main window exactly while the dialog is open: it is
                    // applied before ShowDialog and cleared only after ShowDialog returns.
                    ApplyEffect(this);
                    vp.Activate();
                    vp.ShowDialog();
                    ClearEffect(this);
                    // Close and Dispose run only after ShowDialog has returned, so the window is
                    // released once the user is done with it.
                    vp.Close();
                    vp.Dispose();
            }
            // With all photos recovered the stored global total is shown; otherwise
            // TotalImageCount recomputes the figure.
            if (cGlobal.AllPhotosRecovered)
                {
                    resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at selection grid:" + ex.Message);
            }
        }

        /// <summary>
        /// A left press anywhere routed here sets show_upgrade visible if the pointer is over it
        /// and hidden otherwise, so clicking away dismisses the upgrade popup.
        /// </summary>
        private void Mouse_Modeify_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    UiInvoke(() =>
                                                                {
                                                                    if (show_upgrade.IsMouseOver == false)
                                                                        show_upgrade.Visibility = Visibility.Hidden;
                                                                    else 
                                                                        show_upgrade.Visibility=Visibility.Visible;
                                                                });
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at selection grid:" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the details dialog for one image, passing its image data, the list item itself and
        /// its ID.
        /// </summary>
        public void PhotoDetails(PhotoRecoveryImageList item1)
        {
            try
            {
                var vp = new ImageDetails
                {
                    SelectedPhoto = item1.ImageData,
                    ImgList = item1,
                    PhotoID = item1.PhotoID,
                    Owner = this
                };
                // Follows the same modal sequence as recoverPhoto_Click, but with no IsSucess
                // check and no Dispose after Close.
                ApplyEffect(this);
                vp.Activate();
                vp.ShowDialog();
                ClearEffect(this);
                vp.Close();
                // The count is read after the dialog closes, so it reflects the state as it stands
                // once the user leaves the details view.
                if (cGlobal.AllPhotosRecovered)
                {
                    resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at selection grid:" + ex.Message);
            }
        }

        /// <summary>
        /// Only hides imgBorder when the press lands outside it; unlike Mouse_Modeify_Click it
        /// never makes the element visible again.
        /// </summary>
        private void imgBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    UiInvoke(() =>
                    {
                        if (imgBorder.IsMouseOver == false)
                            imgBorder.Visibility = Visibility.Hidden;
                    });
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at selection grid:" + ex.Message);
            }
        }

        /// <summary>
        /// Same outside-click dismissal as imgBorder_MouseLeftButtonDown, applied to MouseBorder.
        /// </summary>
        private void MouseBorder_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    UiInvoke(() =>
                    {
                        if (MouseBorder.IsMouseOver == false)
                            MouseBorder.Visibility = Visibility.Hidden;
                    });
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at selection grid:" + ex.Message);
            }
        }

        private void MinimizeBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowState = WindowState.Minimized;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp on minimize click:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the settings dialog with the scan-type text from StringTable entry 7642, then
        /// marks the ScanMethod menu as selected.
        /// </summary>
        private void ScheduledScan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                UCInstallsettingsChooseFolder(StringTable.Get(7642));
                SelectedMenu = cEnums.SelectMenu.ScanMethod;
                MenuSelectionChange(SelectedMenu);
                // This reset repeats the one inside UCInstallsettingsChooseFolder and runs only
                // while IsSettingApplied is still true; that helper leaves the flag set when the
                // result tab was not selected.
                if (cGlobal.IsSettingApplied)
                {
                    m_bSelctAll = false;
                    m_bIsPhotoEnhanced = false;
                    if (PhotoRecovery.DataClasses.MainViewModel.products != null)
                    {
                        PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                        // Setting products to null after clearing it means EnableResultButton and
                        // the other null checks treat the results as absent.
                        PhotoRecovery.DataClasses.MainViewModel.products = null;
                    }
                    cGlobal.PRImageList.Clear();
                    cGlobal.PRImageFullyList.Clear();
                    // ResultTab_Selected is called with null sender and args to rebuild the result
                    // view. The flag is cleared only on this branch, so a pending reset stays
                    // recorded until it runs.
                    if (ResultTab.IsSelected)
                    {
                        ResultTab_Selected(null, null);
                        cGlobal.IsSettingApplied = false;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at scheduled Btn Click:" + ex.Message);
            }
        }

        /// <summary>
        /// Same sequence as ScheduledScan_Click, but with StringTable entry 11752 as the scan type
        /// and ScanOption as the selected menu.
        /// </summary>
        private void LocationBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                UCInstallsettingsChooseFolder(StringTable.Get(11752));
                SelectedMenu = cEnums.SelectMenu.ScanOption;
                MenuSelectionChange(SelectedMenu);
                if (cGlobal.IsSettingApplied)
                {
                    m_bSelctAll = false;
                    m_bIsPhotoEnhanced = false;
                    if (PhotoRecovery.DataClasses.MainViewModel.products != null)
                    {
                        PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                        PhotoRecovery.DataClasses.MainViewModel.products = null;
                    }
                    cGlobal.PRImageList.Clear();
                    cGlobal.PRImageFullyList.Clear();
                    if (ResultTab.IsSelected)
                    {
                        ResultTab_Selected(null, null);
                        cGlobal.IsSettingApplied = false;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at within Btn Click:" + ex.Message);
            }
        }

        public void Reg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Registration is only shown while the scan worker is idle; during a scan the
                // click does nothing.
                if (!m_oWorkerScan.IsBusy)
                {
                    f_hideLeftPanel();
                    f_RemoveCloseNagUSBRunningApplication();
                    f_RemoveMessageBoxRunningApplication();

                    // Home and About are re-enabled before the registration view replaces the
                    // current content.
                    HomeBtn.IsEnabled = true;
                    aboutBtn.IsEnabled = true;
                    SelectedMenu = cEnums.SelectMenu.RegMethod;
                    MenuSelectionChange(SelectedMenu);
                    UC_RegisterShow();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at RetrievelBtn:" + ex.Message);
            }
        }

        /// <summary>
        /// Switches to the update menu state and starts the background update check with the
        /// argument true.
        /// </summary>
        private void ChkForUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                SelectedMenu = cEnums.SelectMenu.ChkForUpdateMethod;
                MenuSelectionChange(SelectedMenu);
                // The IsBusy guard matters because RunWorkerAsync on a BackgroundWorker that is
                // already running throws InvalidOperationException; a second click during a check
                // is simply ignored.
                if (!updateCheckWorker.IsBusy)
                {
                    updateCheckWorker.RunWorkerAsync(true);

                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at ChkForUpdate:" + ex.Message);
            }
        }

        private void updateTick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The only action is setting Stop on the updater object; nothing else is done
                // here.
                oUpdator.Stop = true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} - Exception ACTIONS : Direct update -- . Exception: {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Opens the support address in the default handler and marks the tech-support menu.
        /// </summary>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                SelectedMenu = cEnums.SelectMenu.TechSupportMethod;
                // UseShellExecute = true lets the shell pick the browser for a URL; without it the
                // address would be treated as an executable. If launching throws, SelectedMenu is
                // already changed but MenuSelectionChange is skipped.
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkSupport) { UseShellExecute = true });
                MenuSelectionChange(SelectedMenu);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at Help:" + ex.Message);
            }
        }

        /// <summary>
        /// Despite its name, this handler opens cAppLinks.strLinkFaq and selects FAQMethod,
        /// following the same pattern as Help_Click.
        /// </summary>
        private void helpReg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                SelectedMenu = cEnums.SelectMenu.FAQMethod;
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkFaq) { UseShellExecute = true });
                MenuSelectionChange(SelectedMenu);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at Help Reg:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the product web site address and selects webMethod, following the same pattern as
        /// Help_Click.
        /// </summary>
        private void helpUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                SelectedMenu = cEnums.SelectMenu.webMethod;
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkWebsite) { UseShellExecute = true });
                MenuSelectionChange(SelectedMenu);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at Help upgrade:" + ex.Message);
            }
        }

        private void tabHome_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Like Reg_Click, this does nothing while a scan is running; otherwise it selects
                // the about menu and delegates to btnAbout_Click with null arguments.
                if (!m_oWorkerScan.IsBusy)
                {
                    f_hideLeftPanel();
                    f_RemoveCloseNagUSBRunningApplication();
                    f_RemoveMessageBoxRunningApplication();
                    SelectedMenu = cEnums.SelectMenu.aboutMethod;
                    MenuSelectionChange(SelectedMenu);
                    btnAbout_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at Help upgrade:" + ex.Message);
            }
        }

        /// <summary>
        /// Despite its name, this handler opens the tutorial link and selects TutorialMethod.
        /// </summary>
        private void Faq_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                SelectedMenu = cEnums.SelectMenu.TutorialMethod;
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkTutorial) { UseShellExecute = true });
                MenuSelectionChange(SelectedMenu);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at Help faq:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the product's web site in the browser; sPage is appended to its address.
        /// </summary>
        private void fOpenPhotoRecoveryProWebSite(string sPage)
        {
            // There is no try block here, so a failure to launch propagates to the caller instead
            // of being logged.
            Process.Start(new ProcessStartInfo(cAppLinks.strLinkWebsite + sPage) { UseShellExecute = true });
        }

        /// <summary>
        /// The About-page link handlers only clear the overlays and launch a link; they leave the
        /// left panel and SelectedMenu untouched.
        /// </summary>
        private void Lnk_EULA_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkEula) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at EULA hyperlink navigate:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the uninstall link; the log text on failure is shared with the EULA handler.
        /// </summary>
        private void ABOUT_CancelLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkUninstall) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at EULA hyperlink navigate:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the installation-instructions link.
        /// </summary>
        private void Lnk_USA_intallation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkInstallInstructions) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at EULA hyperlink navigate:" + ex.Message);
            }
        }



        /// <summary>
        /// Opens the privacy-policy link.
        /// </summary>
        private void Lnk_PP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                Process.Start(new ProcessStartInfo(cAppLinks.strLinkPrivacy) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at EULA hyperlink navigate:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds a new ucAboutus on every call and shows it in RegistrTab. NoInlining keeps the
        /// JIT from inlining this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UC_AboutPR()
        {
            try
            {
                aboutView = new ucAboutus();
                // Each handler is removed before it is added, so every link ends up with exactly
                // one subscription to the handler.
                aboutView.ABOUT_EULALink.Click -= Lnk_EULA_Click;
                aboutView.ABOUT_EULALink.Click += Lnk_EULA_Click;
                aboutView.ABOUT_PPLink.Click -= Lnk_PP_Click;
                aboutView.ABOUT_PPLink.Click += Lnk_PP_Click;
                aboutView.ABOUT_CancelLink.Click -= ABOUT_CancelLink_Click;
                aboutView.ABOUT_CancelLink.Click += ABOUT_CancelLink_Click;

                aboutView.ABOUT_InstallInsLink.Click -= Lnk_USA_intallation_Click;
                aboutView.ABOUT_InstallInsLink.Click += Lnk_USA_intallation_Click;
                RegistrTab.Content = aboutView;
                RegistrTab.Content = aboutView;
                // Z-index 4 places RegistrTab above its siblings in the panel before the tab is
                // selected.
                Panel.SetZIndex(RegistrTab, 4);
                RegistrTab.IsSelected = true;
                HomeBtn.IsEnabled = true;


                // Only a registered, unexpired copy gets the plain help button background and a
                // visible arrow. An unregistered or expired copy gets the highlighted background
                // and a collapsed arrow.
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    setTabBtnBgColor(HelpTabBtn, false);
                    imgArrow.Visibility = Visibility.Visible;
                }
                else
                {
                    setTabBtnBgColor(HelpTabBtn, true);
                    imgArrow.Visibility = Visibility.Collapsed;
                }
                // Both menu trackers are updated: the cGlobal enum and the window's SelectedMenu.
                CurrentSelectMenu = cGlobal.eSelectMenu.About;
                SelectedMenu = cEnums.SelectMenu.aboutMethod;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at UserControl going to close:" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the settings window modally and clears cached results if the user applied
        /// settings. ScanType defaults to an empty string when the settings tab calls it with no
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UCInstallsettingsChooseFolder(string ScanType = "")
        {
            try
            {
                var wnd_InstallSettings = new win_Settings();
                // SelectedMenu is set to Setting here, and callers overwrite it with their own
                // value after this returns.
                SelectedMenu = cEnums.SelectMenu.Setting;
                wnd_InstallSettings.Activate();
                wnd_InstallSettings.Owner = this;

                // ScanType is assigned before ShowDialog so the dialog has it when it opens.
                wnd_InstallSettings.ScanType = ScanType;
                f_hideLeftPanel();
                ApplyEffect(this);
                wnd_InstallSettings.ShowDialog();
                ClearEffect(this);
                wnd_InstallSettings.Close();
                wnd_InstallSettings.Dispose();
                // Here products is set to null even when it was already null, unlike the copies in
                // the callers, which only null it inside the check.
                if (cGlobal.IsSettingApplied)
                {
                    m_bSelctAll = false;
                    m_bIsPhotoEnhanced = false;
                    if (PhotoRecovery.DataClasses.MainViewModel.products != null)
                    {
                        PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                    }
                    PhotoRecovery.DataClasses.MainViewModel.products = null;
                    cGlobal.PRImageList.Clear();
                    cGlobal.PRImageFullyList.Clear();
                    if (ResultTab.IsSelected)
                    {
                        ResultTab_Selected(null, null);
                        cGlobal.IsSettingApplied = false;
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at select folder:" + ex.Message);
            }
        }

        #region " Settings "

        /// <summary>
        /// Recolours the settings tab button, then runs the settings dialog with no scan type.
        /// </summary>
        private void tabInstallsettings1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                setTabBtnBgColor(settingTabButton, false);
                f_RemoveCloseNagUSBRunningApplication();
                f_RemoveMessageBoxRunningApplication();
                UCInstallsettingsChooseFolder();
                SelectedMenu = cEnums.SelectMenu.Setting;
                MenuSelectionChange(SelectedMenu);
                // Same reset as in the other callers of UCInstallsettingsChooseFolder, but each
                // image list is null-checked before Clear.
                if (cGlobal.IsSettingApplied)
                {
                    m_bSelctAll = false;
                    m_bIsPhotoEnhanced = false;
                    if (PhotoRecovery.DataClasses.MainViewModel.products != null)
                    {
                        PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                        PhotoRecovery.DataClasses.MainViewModel.products = null;
                    }
                    if (cGlobal.PRImageList != null)
                    {
                        cGlobal.PRImageList.Clear();
                    }
                    if (cGlobal.PRImageFullyList != null)
                    {
                        cGlobal.PRImageFullyList.Clear();
                    }
                    if (ResultTab.IsSelected)
                    {
                        ResultTab_Selected(null, null);
                        cGlobal.IsSettingApplied = false;
                    }

                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at setting Btn Click:" + ex.Message);
            }
        }
        #endregion " Settings "

        /// <summary>
        /// Only ever enables ResultBtn, and only when products holds at least one item. A null or
        /// empty collection leaves the button in whatever state it already had.
        /// </summary>
        private void EnableResultButton()
        {
            try
            {
                if (PhotoRecovery.DataClasses.MainViewModel.products != null && PhotoRecovery.DataClasses.MainViewModel.products.Count > 0)
                {
                    ResultBtn.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exp at enable result button:" + ex.Message);
            }
        }
    }
}
