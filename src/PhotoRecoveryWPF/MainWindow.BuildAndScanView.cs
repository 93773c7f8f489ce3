/*
 * Builds the main window's whole visual tree in code and holds the helpers that drive the
 * scan-progress and results views. InitializeComponent wires every header button, help menu item
 * and settings-menu entry to its handler and registers the two visibility storyboards as window
 * resources. It adds the tabs in a fixed order, and other methods rely on that order when they set
 * SelectedIndex. The scan helpers reset the reused scan control, cancel the scan worker and show
 * elapsed time. FinishScan starts the background load of results, and ShowScanOutcome chooses
 * between the results list and cancelRecovery depending on whether any products were found.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Builds the whole visual tree in code. Tab order sets the SelectedIndex values used
        /// elsewhere, with HomeTab at 0.
        /// </summary>
        private void InitializeComponent()
        {
            PreviewMouseDown += new MouseButtonEventHandler(Menu_MouseLeftButtonDown);
            MouseLeave += new MouseEventHandler(MenuItem_MouseLeave);
            MouseDown += new MouseButtonEventHandler(h_PageMouseDown);
            Loaded += new RoutedEventHandler(ReduseApplicationStartupTime);
            KeyDown += new KeyEventHandler(Window_KeyDown);

            backgroundBrush = new ImageBrush();
            Background = backgroundBrush;

            Grid rootGrid = new Grid();
            DockPanel mainLayout = new DockPanel();

            Grid headerGrid = new Grid();
            DockPanel.SetDock(headerGrid, Dock.Top);

            MyCanvas = new Canvas();
            MyCanvas.MouseDown += new MouseButtonEventHandler(Header_MouseLeftButtonDown);
            headerGrid.Children.Add(MyCanvas);

            StackPanel tabButtonsPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };

            ImgmenuIcon = new Image();
            SettingTabBtn = CreateImageButton(ImgmenuIcon);
            SettingTabBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            SettingTabBtn.Click += new RoutedEventHandler(settingBtn_Click);
            tabButtonsPanel.Children.Add(SettingTabBtn);

            ImgHomeIcon = new Image();
            HomeBtn = CreateImageButton(ImgHomeIcon);
            HomeBtn.Click += new RoutedEventHandler(ResizeWindow);
            HomeBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            tabButtonsPanel.Children.Add(HomeBtn);

            imgScan = new Image();
            ScanBtn = CreateImageButton(imgScan);
            ScanBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            ScanBtn.Click += new RoutedEventHandler(btnStartScan_Click);
            tabButtonsPanel.Children.Add(ScanBtn);

            imgResult = new Image();
            ResultBtn = CreateImageButton(imgResult);
            ResultBtn.Click += new RoutedEventHandler(ResultBtn_Click);
            ResultBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            tabButtonsPanel.Children.Add(ResultBtn);

            imgRecover = new Image();
            recoverBtn = CreateImageButton(imgRecover);
            recoverBtn.Click += new RoutedEventHandler(onClickRecover);
            recoverBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            tabButtonsPanel.Children.Add(recoverBtn);

            ContextMenuHelp = new ContextMenu();

            miRegister = new TextBlock();
            MenuItem registerItem = new MenuItem { Header = miRegister };
            registerItem.Click += new RoutedEventHandler(menuRegistr_Click);
            ContextMenuHelp.Items.Add(registerItem);

            micheckforupdate = new TextBlock();
            MenuItem checkForUpdateItem = new MenuItem { Header = micheckforupdate };
            checkForUpdateItem.Click += new RoutedEventHandler(ChkForUpdate_Click);
            ContextMenuHelp.Items.Add(checkForUpdateItem);

            miAbout = new TextBlock();
            MenuItem aboutItem = new MenuItem { Header = miAbout };
            aboutItem.Click += new RoutedEventHandler(tabHome_Click);
            ContextMenuHelp.Items.Add(aboutItem);

            miHelp = new TextBlock();
            btncontextmenu = new Button { Content = miHelp, ContextMenu = ContextMenuHelp };
            btncontextmenu.MouseRightButtonDown += new MouseButtonEventHandler(ContextMenu_Click);
            btncontextmenu.MouseRightButtonUp += new MouseButtonEventHandler(ContextMenu_Click);
            tabButtonsPanel.Children.Add(btncontextmenu);

            imgHelpMenu = new Image();
            HelpTabBtn = CreateImageButton(imgHelpMenu);
            HelpTabBtn.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            HelpTabBtn.Click += new RoutedEventHandler(HelpTabBtn_Click);
            tabButtonsPanel.Children.Add(HelpTabBtn);

            imgSettingMenu = new Image();
            settingTabButton = CreateImageButton(imgSettingMenu);
            settingTabButton.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            settingTabButton.Click += new RoutedEventHandler(tabInstallsettings1_Click);
            tabButtonsPanel.Children.Add(settingTabButton);

            headerGrid.Children.Add(tabButtonsPanel);

            StackPanel supportPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            imgArrow = new Image();
            tbliveHelp = new TextBlock();
            tbContactNo = new TextBlock();
            supportPanel.Children.Add(imgArrow);
            supportPanel.Children.Add(tbliveHelp);
            supportPanel.Children.Add(tbContactNo);
            headerGrid.Children.Add(supportPanel);

            StackPanel windowButtonsPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Minimize = new Button();
            Restore = new Button();
            Maximize = new Button();
            windowButtonsPanel.Children.Add(Minimize);
            windowButtonsPanel.Children.Add(Restore);
            windowButtonsPanel.Children.Add(Maximize);

            btnMininmize = new Button { ToolTip = string.Empty };
            btnMininmize.Click += new RoutedEventHandler(MinimizeBtn_Click);
            btnMininmize.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            windowButtonsPanel.Children.Add(btnMininmize);

            btnClose = new Button { ToolTip = string.Empty };
            btnClose.Click += new RoutedEventHandler(Window_Closing);
            btnClose.ToolTipOpening += new ToolTipEventHandler(Button_ToolTipOpening);
            windowButtonsPanel.Children.Add(btnClose);

            headerGrid.Children.Add(windowButtonsPanel);
            mainLayout.Children.Add(headerGrid);

            dpMainPart = new DockPanel();

            // The settings menu lives in the right panel, shown and hidden by the two storyboards.
            pnlRightMenu = new StackPanel { Visibility = Visibility.Collapsed };
            Resources.Add("pnlSetting", CreateVisibilityStoryboard(Visibility.Visible));
            Resources.Add("showleftpanel", CreateVisibilityStoryboard(Visibility.Collapsed));
            DockPanel.SetDock(pnlRightMenu, Dock.Right);
            dpMainPart.Children.Add(pnlRightMenu);

            MainTabControl = new TabControl();
            MainTabControl.SelectionChanged += new SelectionChangedEventHandler(MainTabControl_SelectionChanged);
            HomeTab = new TabItem();
            ScanTab = new TabItem();
            ResultTab = new TabItem();
            RecoverTab = new TabItem();
            SettingTab = new TabItem();
            RegistrTab = new TabItem();
            checkForUpdateTab = new TabItem();
            MainTabControl.Items.Add(HomeTab);
            MainTabControl.Items.Add(ScanTab);
            MainTabControl.Items.Add(ResultTab);
            MainTabControl.Items.Add(RecoverTab);
            MainTabControl.Items.Add(SettingTab);
            MainTabControl.Items.Add(RegistrTab);
            MainTabControl.Items.Add(checkForUpdateTab);
            dpMainPart.Children.Add(MainTabControl);

            mainLayout.Children.Add(dpMainPart);
            rootGrid.Children.Add(mainLayout);

            myPopupGrid = new Grid { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };

            Style popupButtonStyle = new Style(typeof(Button));
            popupButtonStyle.Setters.Add(new EventSetter(Button.ClickEvent, new RoutedEventHandler(settingBtn_Click)));
            myPopupGrid.Resources.Add(typeof(Button), popupButtonStyle);

            // Every menu item's handler closes the menu itself (f_hideLeftPanel).

            StackPanel popupStack = new StackPanel();

            propertiesPanel = new Grid();
            StackPanel propertiesStack = new StackPanel();

            SettingImage = new Image();
            settingBtn = new TextBlock();
            propertiesStack.Children.Add(CreateMenuButton(SettingImage, settingBtn, new RoutedEventHandler(btnSetting_Click)));

            Scan_method_Image = new Image();
            Scan_method_Btn = new TextBlock();
            propertiesStack.Children.Add(CreateMenuButton(Scan_method_Image, Scan_method_Btn, new RoutedEventHandler(ScheduledScan_Click)));

            Scan_Option_Image = new Image();
            Scan_Option_Btn = new TextBlock();
            propertiesStack.Children.Add(CreateMenuButton(Scan_Option_Image, Scan_Option_Btn, new RoutedEventHandler(LocationBtn_Click)));

            propertiesPanel.Children.Add(propertiesStack);
            popupStack.Children.Add(propertiesPanel);

            pnlSettingUK = new StackPanel();

            RegImg = new Image();
            RegBtn = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(RegImg, RegBtn, new RoutedEventHandler(Reg_Click)));

            ChkForUpdateImg = new Image();
            ChkForUpdateBtn = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(ChkForUpdateImg, ChkForUpdateBtn, new RoutedEventHandler(ChkForUpdate_Click)));

            TechSupportImg = new Image();
            TechSupportBtn = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(TechSupportImg, TechSupportBtn, new RoutedEventHandler(Help_Click)));

            FaqImg = new Image();
            btnFAQ = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(FaqImg, btnFAQ, new RoutedEventHandler(helpReg_Click)));

            WebImg = new Image();
            webBtn = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(WebImg, webBtn, new RoutedEventHandler(helpUpgrade_Click)));

            aboutImg = new Image();
            aboutBtn = new TextBlock();
            pnlSettingUK.Children.Add(CreateMenuButton(aboutImg, aboutBtn, new RoutedEventHandler(tabHome_Click)));

            popupStack.Children.Add(pnlSettingUK);

            StackPanel tutorialPanel = new StackPanel { Orientation = Orientation.Horizontal };
            TutorialImg = new Image();
            TutorialBtn = new Button();
            TutorialBtn.Click += new RoutedEventHandler(Faq_Click);
            tutorialPanel.Children.Add(TutorialImg);
            tutorialPanel.Children.Add(TutorialBtn);
            popupStack.Children.Add(tutorialPanel);

            myPopupGrid.Children.Add(popupStack);
            pnlRightMenu.Children.Add(myPopupGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// Tooltip starts empty; the ToolTipOpening handlers supply the text.
        /// </summary>
        private static Button CreateImageButton(UIElement content)
        {
            // WPF raises ToolTipOpening only when ToolTip is not null, so the empty string is what
            // lets the handlers run at all; callers attach their own Click and ToolTipOpening
            // handlers to the returned button.
            return new Button { Content = content, ToolTip = string.Empty };
        }

        /// <summary>
        /// A storyboard that sets the Visibility of the element it is begun on.
        /// </summary>
        private static Storyboard CreateVisibilityStoryboard(Visibility visibility)
        {
            // A single discrete key frame at time zero makes the change immediate, with no fade,
            // and it holds after the storyboard starts.
            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new DiscreteObjectKeyFrame(visibility, KeyTime.FromTimeSpan(TimeSpan.Zero)));
            // Only the target property is set and no target element, so Begin(element) supplies
            // the element; ShowHideThought begins these resources on pnlRightMenu.
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.VisibilityProperty));
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            return storyboard;
        }

        /// <summary>
        /// Lays out an icon followed by a label in one horizontal row inside a button wired to the
        /// given click handler.
        /// </summary>
        private static Button CreateMenuButton(Image image, TextBlock text, RoutedEventHandler click)
        {
            StackPanel content = new StackPanel { Orientation = Orientation.Horizontal };
            content.Children.Add(image);
            content.Children.Add(text);
            Button button = new Button { Content = content };
            // Buttons made here sit inside myPopupGrid, whose implicit Button style adds
            // settingBtn_Click through an EventSetter, so a click runs that handler as well as the
            // one passed in.
            button.Click += click;
            return button;
        }

        /// <summary>
        /// ucScanProgress must already exist here; PrepareScanView creates it when it is null.
        /// </summary>
        private void SetScanCountText()
        {
            ucScanProgress.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33854);
        }
        /// <summary>
        /// Only these five header buttons are disabled; ScanBtn, recoverBtn, btncontextmenu and the
        /// window buttons keep their state.
        /// </summary>
        private void DisableTabButtons()
        {
            HomeBtn.IsEnabled = false;
            ResultBtn.IsEnabled = false;
            HelpTabBtn.IsEnabled = false;
            SettingTabBtn.IsEnabled = false;
            settingTabButton.IsEnabled = false;
        }
        /// <summary>
        /// A non-null ResultBtn.Tag sends the user back to the results view and highlights
        /// ResultBtn; otherwise the home tab is selected and HomeBtn highlighted.
        /// </summary>
        private void ReturnToPreviousTab()
        {
            if (ResultBtn.Tag != null)
            {
                // The click handler is called directly with null sender and arguments, so it has
                // to work without reading either.
                ResultBtn_Click(null, null);
                setTabBtnBgColor(MainWindowReference.ResultBtn, false);
            }
            else
            {
                // The home tab is selected later at Render priority instead of at once, while the
                // button colour is set immediately.
                Application.Current.Dispatcher.BeginInvoke(new Action(SelectHomeTab), System.Windows.Threading.DispatcherPriority.Render, null);
                setTabBtnBgColor(MainWindowReference.HomeBtn, false);
            }
        }

        private void SelectHomeTab()
        {
            // Index 0 is HomeTab because of the order the tabs are added in InitializeComponent.
            MainTabControl.SelectedIndex = 0;
        }
        /// <summary>
        /// Re-initialises the localized text of each view that exists; any view still null is
        /// skipped, so this can run before every view has been built. UpdateFooter hands it to
        /// UiInvoke.
        /// </summary>
        private void ReloadLocalizedStrings()
        {
            if (homeView != null)
            {
                homeView.ucFooterreg.s_Init();
            }

            if (ucScanProgress != null)
            {
                ucScanProgress.ucFooterreg.s_Init();
            }

            if (resultView != null)
            {
                bool? iS = resultView.chkSelectAll.IsChecked;
                bool Check = false;
                // This is true only when IsChecked is exactly false; a null (indeterminate) or
                // true state skips reloading the results view's strings.
                if (iS.GetValueOrDefault() == Check & iS.HasValue)
                {
                    resultView.LoadStringsFromIni();
                    resultView.ucFooterreg.s_Init();
                }
            }

            if (aboutView != null)
            {
                // Unlike the results view, the about view reloads its strings and footer whatever
                // its state.
                aboutView.LoadStringsFromIni();
                aboutView.AbtucFooterreg.s_Init();
            }

            if (recoveryView != null)
            {
                recoveryView.ucFooterreg.s_Init();
            }

            try
            {
                // The list is copied first, so the loop does not walk the live collection. If one
                // item's s_Init throws, the remaining items are skipped and only the message is
                // logged.
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.PRImageList.ToList().ForEach(p => { p.s_Init(); });
            }
            catch (Exception cEx)
            {
                // Only a looked-up prefix plus the exception message is logged; the stack trace is
                // not kept.
                cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33866) + cEx.Message);
            }
        }
        /// <summary>
        /// recoveryView must be non-null here, because it is used without the null check
        /// ReloadLocalizedStrings applies.
        /// </summary>
        private void ShowDownloadAnimation()
        {
            HomeBtn.IsEnabled = false;
            ResultBtn.IsEnabled = false;
            HelpTabBtn.IsEnabled = false;
            SettingTabBtn.IsEnabled = false;
            settingTabButton.IsEnabled = false;
            recoveryView.Focus();
            // The animation grid is made visible while the tab buttons are disabled.
            recoveryView.animationGrid.Visibility = Visibility.Visible;
            recoveryView.downloadAnimation.imgLoading.Source = (ImageSource)new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33984), UriKind.Relative));
            recoveryView.downloadAnimation.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            // Clearing Inlines removes any formatted runs left in tbScan from an earlier run.
            recoveryView.downloadAnimation.tbScan.Inlines.Clear();
        }
        /// <summary>
        /// This and ResetDownloadLoadingText load the same key into the same label, so either
        /// leaves tbLoading with identical text.
        /// </summary>
        private void SetDownloadLoadingText()
        {
            recoveryView.downloadAnimation.tbLoading.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34036));
        }
        private void ResetDownloadLoadingText()
        {
            recoveryView.downloadAnimation.tbLoading.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34036));
        }
        private void CancelScan()
        {
            // The scanning flag is cleared before cancellation is requested.
            cGlobal.isPRScanning = false;
            // The loading message is collapsed, but its text is still reset so the next time it is
            // shown it carries the fresh string.
            ucScanProgress.tbLoadingMsg.Visibility = Visibility.Collapsed;
            ucScanProgress.tbLoadingMsg.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(10200));
            // The log entry formats this window and mUndelete into a looked-up template.
            cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34104), this, mUndelete));
            // CancelAsync only requests cancellation, and the worker must notice it. The sleep
            // blocks the calling thread for one second after the request.
            m_oWorkerScan.CancelAsync();
            System.Threading.Thread.Sleep(1000);
        }
        /// <summary>
        /// Returns the reused scan control to a fresh-scan state: zeroed counters, drive label and
        /// font size, count text, hidden loading message, and an enabled Stop button and link, both
        /// wired to btnStopScan_Click.
        /// </summary>
        private void PrepareScanView()
        {
            if (ucScanProgress == null)
            {
                ucScanProgress = new UserControls.UC_Scan();
            }
            ucScanProgress.tbTotoalPhotoScannedFound.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            ucScanProgress.tbDeletedPhotoFound.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            if (!string.IsNullOrEmpty(cProgramVariableMethods.SeldriveName))
            {
                // A non-empty SeldriveName is upper-cased and placed between two looked-up
                // strings; otherwise SelectedDriveName is shown unchanged. SelectedDriveName must
                // be non-null in both cases because its Length is read below.
                ucScanProgress.tbDriveName.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34194) + cProgramVariableMethods.SeldriveName.ToUpper() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34232);
            }
            else
            {
                ucScanProgress.tbDriveName.Text = cProgramVariableMethods.SelectedDriveName;
            }
            // The font size follows SelectedDriveName even when the label text was built from
            // SeldriveName. A 19-character name gets 13, while 18 or fewer gets 15.
            if (cProgramVariableMethods.SelectedDriveName.Length > 18)
            {
                ucScanProgress.tbDriveName.FontSize = 13;
            }
            else
            {
                ucScanProgress.tbDriveName.FontSize = 15;
            }
            ucScanProgress.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34240);
            ucScanProgress.tbLoadingMsg.Visibility = Visibility.Collapsed;
            ucScanProgress.btnStop.IsEnabled = true;
            // The view is created once and reused across scans, so each handler is removed before
            // it is added again; without the removal every new scan would stack another Stop
            // handler.
            ucScanProgress.btnStop.Click -= new RoutedEventHandler(btnStopScan_Click);
            ucScanProgress.btnStop.Click += new RoutedEventHandler(btnStopScan_Click);
            ucScanProgress.hyperlink1.IsEnabled = true;
            ucScanProgress.hyperlink1.Click -= new RoutedEventHandler(btnStopScan_Click);
            ucScanProgress.hyperlink1.Click += new RoutedEventHandler(btnStopScan_Click);
        }

        private void ShowScanTab()
        {
            // The scan tab's content is cleared and then replaced with the prepared scan view
            // (getScanControl) each time it is shown.
            MainTabControl.SelectedIndex = 0;
            // Setting index 0 and then ScanTab.IsSelected raises SelectionChanged for each step,
            // even when ScanTab was already selected.
            ScanTab.IsSelected = true;
            ScanTab.Content = null;
            ScanTab.Content = getScanControl();
        }

        private void UpdateElapsedTime()
        {
            // Any failure here is swallowed, so a bad format never escapes to the caller.
            try
            {
                // Elapsed.ToString() gives "hh:mm:ss.fffffff" under a day, so splitting on '.'
                // separates whole seconds from the fraction, e.g. "00:01:05.1234567" becomes
                // {"00:01:05", "1234567"}. The array is passed as the format arguments.
                string[] StrArr = scanStopwatch.Elapsed.ToString().Split('.');
                // If the template uses more arguments than the split produced, string.Format
                // throws and the label keeps its old text; for example exactly five seconds prints
                // "00:00:05" with no fraction, giving a one-element array.
                ucScanProgress.tbTotalTimElipseCount.Text = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34254), StrArr);
            }
            catch (Exception)
            {
            }
        }
        private void FinishScan()
        {
            // The scanning flag is cleared before cleanup and before the results tab is opened.
            isScanning = false;
            f_RemoveMessageBoxRunningApplication();
            ClearEffect(this);
            CleanMemory();

            // The loader and results tab are shown before the background load starts, so the
            // loading state is visible while rows are read.
            LoaderVisible();
            ResultBtn_Click(null, null);
            // The found rows are read into the new list off the UI thread.
            System.Threading.Tasks.Task.Run(new Action(LoadProductResults));
        }

        /// <summary>
        /// With one or more products the results list is shown and a registry value written; with
        /// none, cancelRecovery runs. Both UI steps go through Dispatcher.Invoke, so this can be
        /// called from a worker thread.
        /// </summary>
        private void ShowScanOutcome()
        {
            f_RemoveMessageBoxRunningApplication();

            if (PhotoRecovery.DataClasses.MainViewModel.products.Count > 0)
            {
                // Dispatcher.Invoke is synchronous, so the results list is set up before the
                // registry value is written.
                Dispatcher.Invoke(new Action(ShowResultsList), null);
                // Both the value name and the data come from the string lookup;
                // RegistryValueKind.String stores the data as a plain string value.
                PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), Microsoft.Win32.RegistryValueKind.String);
            }
            else
            {
                Dispatcher.Invoke(new Action(cancelRecovery), null);
            }
        }
        /// <summary>
        /// Prepares and reveals the results list; when called from ShowScanOutcome it runs on the
        /// dispatcher thread.
        /// </summary>
        private void ShowResultsList()
        {
            f_RemoveMessageBoxRunningApplication();
            // Removing before adding keeps exactly one handler per event even when the results
            // list is shown more than once.
            resultView.listBox1.MouseDoubleClick -= new MouseButtonEventHandler(listView1_MouseDoubleClick);
            resultView.listBox1.MouseDoubleClick += new MouseButtonEventHandler(listView1_MouseDoubleClick);
            resultView.listBox2.MouseDoubleClick -= new MouseButtonEventHandler(listView_MouseDoubleClick);
            resultView.listBox2.MouseDoubleClick += new MouseButtonEventHandler(listView_MouseDoubleClick);
            resultView.listBox1.MouseRightButtonUp -= new MouseButtonEventHandler(Window_MouseRightButtonUp);
            resultView.listBox1.MouseRightButtonUp += new MouseButtonEventHandler(Window_MouseRightButtonUp);
            resultView.listBox2.MouseRightButtonUp -= new MouseButtonEventHandler(Window_MouseRightButtonUp);
            resultView.listBox2.MouseRightButtonUp += new MouseButtonEventHandler(Window_MouseRightButtonUp);
            CleanMemory();
            resultView.listBox1.SelectionChanged += new SelectionChangedEventHandler(lstInfo_SelectionChanged);
            resultView.listBox2.SelectionChanged += new SelectionChangedEventHandler(lstInfo_SelectionChanged_1);
            CleanMemory();
            resultView.animationGrid.Visibility = Visibility.Collapsed;
            resultView.gdListView.Visibility = Visibility.Visible;
            resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            // When AllPhotosRecovered is set, the label shows TotalNoofRecoverImage instead of
            // TotalImageCount().
            if (cGlobal.AllPhotosRecovered)
            {
                resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                resultView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            }

            isScanning = false;
            CurrentSelectMenu = cGlobal.eSelectMenu.Results;
            // Recover-all is enabled only when CountDown is exactly 59.
            if (cGlobal.CountDown != 59)
            {
                resultView.btnRecoverallReg.IsEnabled = false;
            }
            else
            {
                resultView.btnRecoverallReg.IsEnabled = true;
            }
        }
    }
}
