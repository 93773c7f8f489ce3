/*
 * This part of MainWindow moves the window between its home, scan and results states by selecting
 * tabs, turning navigation buttons on or off and filling the results view's counters and list
 * handlers. When a scan completes, handlers are wired onto the two result list boxes, the total
 * found is read from cGlobal.GET_TOTAL_COUNT and stored in cGlobal.TotalNoofRecoverImage, and the
 * window leaves its scanning state. The methods share isScanning, CurrentSelectMenu and the
 * resultView instance. ResultTab_GotFocus resets resultView to a loading state with its recover
 * controls disabled, and ResultTab_LostFocus turns them back on. Work started through Task.Run
 * reaches the controls through UiInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.UserControls;
using PhotoRecovery.DataClasses;


namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Returns to the home tab after a passive scan: closes the running-application message,
        /// leaves scanning, re-enables the setting buttons, frees memory, reports that the scan
        /// completed, then re-enables the tabs and clears the window effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void txtbtnHomePage__MouseLeftButtonDown()
        {

            this.f_RemoveMessageBoxRunningApplication();
            isScanning = false;
            CurrentSelectMenu = cGlobal.eSelectMenu.home;
            this.ResultTab.IsSelected = false;
            this.setTabBtnBgColor(this.HomeBtn, false);
            this.HomeTab.IsSelected = true;
            this.settingTabButton.IsEnabled = true;
            this.SettingTabBtn.IsEnabled = true;
            CleanMemory();
            WpfMessageBox.Show(this, cResourceManager.LoadString("txtScanningCompleted"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
            EnabledDisabledTab(true);
            ClearEffect(this);
            // Stores the string "ok" under passivescanresults in the user's app-data registry
            // values after the home state is restored.
            cProgramVariableMethods.SetUserAppDataRegistryValue("passivescanresults", "ok", RegistryValueKind.String);
        }
        /// <summary>
        /// Switches the results view from its loading animation to the list once a scan has
        /// finished, and sets the counts shown from the values in cGlobal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EventRaiser_ScanningCompleted()
        {
            // Removing each mouse handler before adding it keeps a single subscription per list
            // box even if completion is raised more than once.
            resultView.listBox1.MouseRightButtonUp -= Window_MouseRightButtonUp;
            resultView.listBox1.MouseRightButtonUp += Window_MouseRightButtonUp;
            resultView.listBox2.MouseRightButtonUp -= Window_MouseRightButtonUp;

            resultView.listBox2.MouseRightButtonUp += Window_MouseRightButtonUp;
            resultView.listBox1.MouseDoubleClick -= listView1_MouseDoubleClick;
            resultView.listBox1.MouseDoubleClick += listView1_MouseDoubleClick;
            resultView.listBox2.MouseDoubleClick -= listView_MouseDoubleClick;
            resultView.listBox2.MouseDoubleClick += listView_MouseDoubleClick;
            resultView.listBox2.SelectionChanged += lstInfo_SelectionChanged;
            resultView.listBox1.SelectionChanged += lstInfo_SelectionChanged;
            resultView.listBox1.ItemContainerGenerator.StatusChanged += listBox1_ContainerStatusChanged;
            resultView.listBox2.ItemContainerGenerator.StatusChanged += listBox2_ContainerStatusChanged;

            long totalcount;

            // The total is both shown and stored in cGlobal.TotalNoofRecoverImage, which the
            // selected-count text below uses when everything is selected.
            totalcount = cGlobal.GET_TOTAL_COUNT();
            resultView.tbTotalCountReg.Text = totalcount.ToString();
            cGlobal.TotalNoofRecoverImage = totalcount;
            // blstViewReg is shown only when the total exceeds cGlobal.TotalShowItemCount: with a
            // limit of 500, a total of 500 collapses it and 501 makes it visible.
            if (totalcount <= cGlobal.TotalShowItemCount)
            {
                resultView.blstViewReg.Visibility = Visibility.Collapsed;
            }
            else
            {
                resultView.blstViewReg.Visibility = Visibility.Visible;
            }

            // Both select-all boxes start unchecked for the new result set.
            resultView.chkSelectAll.IsChecked = false;
            resultView.chkSelectAll1.IsChecked = false;
            // The select-all refresh runs on a pool thread only when products exist, and
            // ReinitializeSelectAllButton sends the control update back through UiInvoke.
            if (MainViewModel.products.Count > 0)
                Task.Run(() => { ReinitializeSelectAllButton(); });
            resultView.gdListView.Visibility = Visibility.Visible;
            resultView.animationGrid.Visibility = Visibility.Collapsed;
            resultView.ucFooterreg.IsEnabled = true;
            resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            // When cGlobal.IsAllSelected is true the selected count shows the whole total found
            // instead of the TotalImageCount result.
            if (cGlobal.IsAllSelected == true)
                resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            else
                resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();

            // The scanning flag and menu state are set to Results before the tabs are re-enabled.
            isScanning = false;
            CurrentSelectMenu = cGlobal.eSelectMenu.Results;
            m_bSelctAll = true;

            EnabledDisabledTab(true);
        }

        /// <summary>
        /// Runs from Task.Run in EventRaiser_ScanningCompleted, so it hands
        /// resultView.UpdateSelectAllVisibility to UiInvoke instead of touching the control from
        /// the pool thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReinitializeSelectAllButton()
        {
            UiInvoke(new Action(resultView.UpdateSelectAllVisibility));
        }
        /// <summary>
        /// Brings the window back to the home state after a stop; UIRefreshWindow reaches the same
        /// steps through this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cancelRecovery()
        {
            isScanning = false;
            CurrentSelectMenu = cGlobal.eSelectMenu.home;

            this.setTabBtnBgColor(this.HomeBtn, false);
            // The switch to the first tab is queued on the dispatcher at Render priority, so it
            // runs later rather than before EnabledDisabledTab and ClearEffect below.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { MainTabControl.SelectedIndex = 0; }));
            EnabledDisabledTab(true);
            ClearEffect(this);
        }
        // The steps LoadProductResults takes the window back to its idle, not-scanning state by
        // when a scan found nothing; together they end where cancelRecovery does.
        private void UICleanProgress() { SetScanCountText(); }
        /// <summary>
        /// Each of these names one UI step so that a caller can request it as a single call.
        /// </summary>
        private void UIUpdateStopScan() { ucScanProgress.btnStop.IsEnabled = false; }
        /// <summary>
        /// Both setting buttons are enabled through one chained assignment.
        /// </summary>
        private void UISettingTab() { SettingTabBtn.IsEnabled = settingTabButton.IsEnabled = true; }
        private void UIRightMenu() { f_hideLeftPanel(); }
        private void UIChangeLanguage() { ReloadLocalizedStrings(); }
        private void UIProDetectEtc() { recoveryView.CheckPromotionSoftwareInstallPC(); }
        /// <summary>
        /// Passes the home view's selected tab index as a string, so index 1 becomes "1".
        /// </summary>
        private void DriveTypeList() { homeView.TabSelectionChange(homeView.tbMain.SelectedIndex.ToString()); }
        private void UIRefreshTabs() { EnabledDisabledTab(true); }
        private void UIRefreshWindow() { cancelRecovery(); }

        // A gigabyte: drives above it count in the results' total size (cGlobal.GetFilterSizeQuery).
        internal static double GB = 1024d * 1024 * 1024;

        // Shows or hides the results' loading animation (the progress behind the list) from any thread.
        private void ProgressBarBackground(bool bShow) { UiInvoke(() => resultView.animationGrid.Visibility = bShow ? Visibility.Visible : Visibility.Collapsed); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveRunningApplicationMessage()
        {
            f_RemoveMessageBoxRunningApplication();
        }
        /// <summary>
        /// Picks the recover-count caption from the registration state, then loads the list view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainForm_Load_1()
        {
            // The two checks are exclusive: an unregistered, unexpired copy gets
            // txtTotalToRecover, an expired one gets TRIALOVER1 whatever IsRegistered holds, and a
            // registered, unexpired copy keeps the existing text.
            if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {

                resultView.txtRecoverCouny.Text = cResourceManager.LoadString("txtTotalToRecover");

            }
            if (cGlobal.cRegDetails.IsExpired)
            {
                resultView.txtRecoverCouny.Text = cResourceManager.LoadString("TRIALOVER1");
            }

            GC.SuppressFinalize(this);
            LoadListView();
        }

        /// <summary>
        /// Puts the results view into its in-progress state: percentage text, footer disabled,
        /// total count, and navigation buttons off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScanProgressText()
        {
            double value = 0;
            if (value <= 100)
            {
                // The number is formatted with the pattern from NumberFormat and " %" is appended.
                resultView.downloadAnimation.tbCount.Text = string.Format(NumberFormat(), value.ToString()) + " %";
            }
            resultView.downloadAnimation.ucFooterreg.IsEnabled = false;
            resultView.tbNumItems.Text = cGlobal.GET_TOTAL_COUNT().ToString();
            // tbTotalCountReg copies tbNumItems so both show the same count, and
            // cGlobal.TotalNoofRecoverImage is refreshed from the same source.
            resultView.tbTotalCountReg.Text = resultView.tbNumItems.Text;
            cGlobal.TotalNoofRecoverImage = cGlobal.GET_TOTAL_COUNT();
            // Home, about, help and both setting buttons are disabled here.
            this.HomeBtn.IsEnabled = false;
            this.aboutBtn.IsEnabled = false;
            this.SettingTabBtn.IsEnabled = false;
            this.settingTabButton.IsEnabled = false;
            this.HelpTabBtn.IsEnabled = false;
            this.settingTabButton.IsEnabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdBtnCancel1_Click()
        {
            f_RemoveMessageBoxRunningApplication();
        }
        /// <summary>
        /// Unlike txtbtnHomePage__MouseLeftButtonDown, this only sets CurrentSelectMenu and leaves
        /// the tabs and buttons as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnHomePage_MouseLeftButtonDown()
        {
            CurrentSelectMenu = cGlobal.eSelectMenu.home;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnHomePage_MouseLeave()
        {

            ResultTab.IsSelected = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetHomeButtonNormal()
        {
            setTabBtnBgColor(HomeBtn, false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnHomePage_MouseDown()
        {
            HomeTab.IsSelected = true;
        }
        /// <summary>
        /// Shows the same scan-completed box as txtbtnHomePage__MouseLeftButtonDown, titled with
        /// the product name from cGlobal.GetProductNameFromDesc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowScanningCompletedMessage()
        {
            WpfMessageBox.Show(this, cResourceManager.LoadString("txtScanningCompleted"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnHomePage_PreviewMouseDown()
        {
            HomeTab.IsSelected = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnHomePage_TouchUp()
        {
            EnabledDisabledTab(true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow_Activated()
        {
            ClearEffect(this);
        }
        /// <summary>
        /// Disables every navigation button, including ResultBtn and both setting buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnResult_MouseLeave()
        {
            ResultBtn.IsEnabled = false;
            HomeBtn.IsEnabled = false;
            aboutBtn.IsEnabled = false;
            HelpTabBtn.IsEnabled = false;
            SettingTabBtn.IsEnabled = false;
            settingTabButton.IsEnabled = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow_Closed_1()
        {
            this.f_RemoveMessageBoxRunningApplication();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnResult_MouseDown()
        {
            CurrentSelectMenu = cGlobal.eSelectMenu.home;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnResult_MouseLeftButtonDown()
        {
            ResultTab.IsSelected = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetHomeButtonColor()
        {
            setTabBtnBgColor(HomeBtn, false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnResult_PreviewMouseDown()
        {
            HomeTab.IsSelected = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowScanCompletedMessage()
        {
            WpfMessageBox.Show(this, cResourceManager.LoadString("txtScanningCompleted"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnResult_TouchUp()
        {
            EnabledDisabledTab(true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow_Activated_1()
        {
            ClearEffect(this);
        }
        /// <summary>
        /// Starts the background work that follows a tab change, at most once per setting of
        /// bTaskCompleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainTabControl_SelectionChanged()
        {
            // bTaskCompleted acts as a one-time latch: it is cleared before the work starts, so later
            // selection changes do not start another worker.
            if (bTaskCompleted)
            {
                bTaskCompleted = false;
                // If cGlobal.bStartSearchingClicked is true, the latch is still cleared but no
                // worker starts; otherwise the tabs are disabled and memory is cleaned before
                // worker_DoWork runs on a pool thread, followed by worker_RunWorkerCompleted.
                if (!cGlobal.bStartSearchingClicked)
                {
                    EnabledDisabledTab(false);
                    CleanMemory();
                    try
                    {

                        BackgroundWorker worker = new BackgroundWorker();

                        worker.DoWork += new DoWorkEventHandler(worker_DoWork);

                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                        worker.Disposed += new EventHandler(Worker_Disposed);

                        worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // A failure to create or start the worker is written through
                        // cUtils.WriteToFile as the window text, " : " and the exception message.
                        cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
                    }
                }
            }
        }
        /// <summary>
        /// Reconciles the checked state of cGlobal.PRImageList with the two select-all boxes and
        /// the list size, then refreshes the view's selection state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_KeyDown()
        {
            bool? isChecked = resultView.chkSelectAll.IsChecked;
            // The test is true only when the box is checked; null and unchecked both fail it.
            if (isChecked.GetValueOrDefault() == true && isChecked.HasValue)
            {
                isChecked = resultView.chkSelectAll1.IsChecked;
                if (isChecked.GetValueOrDefault() == true && isChecked.HasValue)
                {
                    cGlobal.PRImageList.ToList().ForEach(i => i.IsChecked = false);
                    resultView.TotalImageCount();
                }
            }
            // The Select and ToList pair yields the count of products, which is compared with the
            // number of rows in listBox1.
            if (MainViewModel.products.Select((s => (s))).ToList().Count == resultView.listBox1.Items.Count)
            {
                cGlobal.PRImageList.ToList().ForEach(i => i.IsChecked = true);
                resultView.SelectAll(true, "user");
                cGlobal.IsSelectionPending = false;
            }
            // Select receives true when either list box has at least one selected item, and the
            // call goes through UiInvoke.
            UiInvoke(delegate
            {
                resultView.Select(resultView.listBox1.SelectedItems.Count > 0 || resultView.listBox2.SelectedItems.Count > 0);
            });
        }
        /// <summary>
        /// Does the same as ReinitializeSelectAllButton: the visibility update is sent through
        /// UiInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReinitializeSelectAllList()
        {
            UiInvoke(new Action(resultView.UpdateSelectAllVisibility));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnScan_MouseEnter()
        {
            // Clearing Content first makes the tab drop and reattach ucScanProgress even when it is
            // already the current content.
            ScanTab.Content = null;
            ScanTab.Content = ucScanProgress;
            setTabBtnBgColor(ScanBtn, false);
        }
        /// <summary>
        /// Sets the canvas height to 70, deselects the home tab, disables the result and setting
        /// buttons and marks ResultBtn's Tag as "nor".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnScan_MouseLeave()
        {
            MyCanvas.Height = 70;
            ResultBtn.IsEnabled = false;
            this.HomeTab.IsSelected = false;

            this.settingTabButton.IsEnabled = false;
            this.SettingTabBtn.IsEnabled = false;
            this.settingTabButton.IsEnabled = false;
            setTabBtnBgColor(ResultBtn, false);
            ResultBtn.Tag = "nor";
        }
        /// <summary>
        /// Selects the tab at index 2 of MainTabControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbt_MouseLeftButtonDown()
        {
            MainTabControl.SelectedIndex = 2;
        }

        /// <summary>
        /// A scan starts only when none of the scan, update and recovery workers is busy; otherwise
        /// the tabs are disabled and nothing starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txtbtnScan_PreviewMouseDown()
        {
            if (m_oWorkerScan.IsBusy || appUpdateWorker.IsBusy || m_oWorkerRecovery.IsBusy)
            {
                EnabledDisabledTab(false);
                return;
            }
            StartScanPR();
        }
        /// <summary>
        /// Disables the tabs and selects ResultTab when the window loses focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow1_LostFocus()
        {
            EnabledDisabledTab(false);
            setTabBtnBgColor(ResultBtn, false);
            this.ResultTab.IsSelected = true;
        }
        /// <summary>
        /// Prepares the results tab for a new run: loading animation on, counts at zero, and
        /// recover, view and select-all controls off until ResultTab_LostFocus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResultTab_GotFocus()
        {
            f_RemoveMessageBoxRunningApplication();
            // The view is created only when it is null, so an existing view and its list boxes are
            // reused.
            if (resultView == null)
            {
                resultView = new ucListView();
            }
            ResultTab.Content = resultView;
            resultView.Focus();
            ResultTab.Focus();
            Panel.SetZIndex(ResultTab, 2);
            resultView.animationGrid.Visibility = Visibility.Visible;
            resultView.gdListView.Visibility = Visibility.Hidden;
            resultView.tbTotalSelectedImage.Text = "0";
            resultView.tbTotalCountReg.Text = "0";
            resultView.downloadAnimation.tbCount.Text = "0";
            if (resultView != null)
            {
                // The progress caption is SEARCHPOSTED when settings have been applied and
                // PHOTORECORV otherwise.
                if (cGlobal.IsSettingApplied == true)
                {
                    resultView.downloadAnimation.tbRecoveringPhotosinProgress.Text = cResourceManager.LoadString("SEARCHPOSTED");
                }
                else
                {
                    resultView.downloadAnimation.tbRecoveringPhotosinProgress.Text = cResourceManager.LoadString("PHOTORECORV");
                }
                // LOADING is formatted with an empty argument, so its placeholder becomes blank.
                resultView.downloadAnimation.tbLoading.Text = string.Format(cResourceManager.LoadString("LOADING"), "");
            }
            resultView.ucFooterreg.btnRecoverALL.IsEnabled = false;
            resultView.ucFooterreg.BtnActiveNow.IsEnabled = false;
            resultView.btnRecoverallReg.IsEnabled = false;

            resultView.btnView1Reg.IsEnabled = false;
            resultView.btnView2Reg.IsEnabled = false;
            resultView.ucFooterreg.IsEnabled = false;
            resultView.chkSelectAll.IsEnabled = false;
            resultView.chkSelectAll.IsChecked = false;
            resultView.chkSelectAll1.IsChecked = false;

            // onClickRecover is detached before being attached so that gaining focus many times
            // still leaves a single handler on each recover button.
            resultView.ucFooterreg.btnRecoverALL.Click -= onClickRecover;
            resultView.ucFooterreg.btnRecoverALL.Click += onClickRecover;
            resultView.btnRecoverallReg.Click -= onClickRecover;
            resultView.btnRecoverallReg.Click += onClickRecover;
            m_bIsPhotoEnhanced = true;
        }

        /// <summary>
        /// Re-enables the recover, activate, view and select-all controls that ResultTab_GotFocus
        /// disabled; the footer control itself is enabled again by EventRaiser_ScanningCompleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResultTab_LostFocus()
        {
            resultView.ucFooterreg.btnRecoverALL.IsEnabled = true;
            resultView.btnRecoverallReg.IsEnabled = true;
            resultView.ucFooterreg.BtnActiveNow.IsEnabled = true;
            resultView.btnView1Reg.IsEnabled = true;
            resultView.btnView2Reg.IsEnabled = true;
            resultView.chkSelectAll.IsEnabled = true;
            ClearEffect(this);
        }
    }
}
