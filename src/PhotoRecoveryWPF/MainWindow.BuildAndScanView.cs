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

            F3D9GyQ4n7 = new ImageBrush();
            Background = F3D9GyQ4n7;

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
            ResultBtn.Click += new RoutedEventHandler(SMUNwSMnxn);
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
            return new Button { Content = content, ToolTip = string.Empty };
        }

        /// <summary>
        /// A storyboard that sets the Visibility of the element it is begun on.
        /// </summary>
        private static Storyboard CreateVisibilityStoryboard(Visibility visibility)
        {
            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new DiscreteObjectKeyFrame(visibility, KeyTime.FromTimeSpan(TimeSpan.Zero)));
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
            button.Click += click;
            return button;
        }

        private void SetScanCountText()
        {
            uU594cbYTN.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33854);
        }
        private void DisableTabButtons()
        {
            HomeBtn.IsEnabled = false;
            ResultBtn.IsEnabled = false;
            HelpTabBtn.IsEnabled = false;
            SettingTabBtn.IsEnabled = false;
            settingTabButton.IsEnabled = false;
        }
        private void ReturnToPreviousTab()
        {
            if (ResultBtn.Tag != null)
            {
                SMUNwSMnxn(null, null);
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
        private void ReloadLocalizedStrings()
        {
            if (y6w9FdGfOv != null)
            {
                y6w9FdGfOv.ucFooterreg.s_Init();
            }

            if (uU594cbYTN != null)
            {
                uU594cbYTN.ucFooterreg.s_Init();
            }

            if (VD09a5208t != null)
            {
                bool? iS = VD09a5208t.chkSelectAll.IsChecked;
                bool Check = false;
                // This is true only when IsChecked is exactly false; a null (indeterminate) or
                // true state skips reloading the results view's strings.
                if (iS.GetValueOrDefault() == Check & iS.HasValue)
                {
                    VD09a5208t.LoadStringsFromIni();
                    VD09a5208t.ucFooterreg.s_Init();
                }
            }

            if (U1K9TQe5fF != null)
            {
                U1K9TQe5fF.LoadStringsFromIni();
                U1K9TQe5fF.AbtucFooterreg.s_Init();
            }

            if (i3Y9576ekU != null)
            {
                i3Y9576ekU.ucFooterreg.s_Init();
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
                cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33866) + cEx.Message);
            }
        }
        private void ShowDownloadAnimation()
        {
            HomeBtn.IsEnabled = false;
            ResultBtn.IsEnabled = false;
            HelpTabBtn.IsEnabled = false;
            SettingTabBtn.IsEnabled = false;
            settingTabButton.IsEnabled = false;
            i3Y9576ekU.Focus();
            // The animation grid is made visible while the tab buttons are disabled.
            i3Y9576ekU.animationGrid.Visibility = Visibility.Visible;
            i3Y9576ekU.downloadAnimation.imgLoading.Source = (ImageSource)new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(33984), UriKind.Relative));
            i3Y9576ekU.downloadAnimation.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            i3Y9576ekU.downloadAnimation.tbScan.Inlines.Clear();
        }
        private void SetDownloadLoadingText()
        {
            i3Y9576ekU.downloadAnimation.tbLoading.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34036));
        }
        private void ResetDownloadLoadingText()
        {
            i3Y9576ekU.downloadAnimation.tbLoading.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34036));
        }
        private void CancelScan()
        {
            // The scanning flag is cleared before cancellation is requested.
            cGlobal.isPRScanning = false;
            uU594cbYTN.tbLoadingMsg.Visibility = Visibility.Collapsed;
            uU594cbYTN.tbLoadingMsg.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(10200));
            cUtils.WriteToFile(string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34104), this, mUndelete));
            // CancelAsync only requests cancellation, and the worker must notice it. The sleep
            // blocks the calling thread for one second after the request.
            m_oWorkerScan.CancelAsync();
            System.Threading.Thread.Sleep(1000);
        }
        private void PrepareScanView()
        {
            if (uU594cbYTN == null)
            {
                uU594cbYTN = new UserControls.UC_Scan();
            }
            uU594cbYTN.tbTotoalPhotoScannedFound.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            uU594cbYTN.tbDeletedPhotoFound.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258);
            if (!string.IsNullOrEmpty(cProgramVariableMethods.SeldriveName))
            {
                uU594cbYTN.tbDriveName.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34194) + cProgramVariableMethods.SeldriveName.ToUpper() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34232);
            }
            else
            {
                uU594cbYTN.tbDriveName.Text = cProgramVariableMethods.SelectedDriveName;
            }
            // The font size follows SelectedDriveName even when the label text was built from
            // SeldriveName. A 19-character name gets 13, while 18 or fewer gets 15.
            if (cProgramVariableMethods.SelectedDriveName.Length > 18)
            {
                uU594cbYTN.tbDriveName.FontSize = 13;
            }
            else
            {
                uU594cbYTN.tbDriveName.FontSize = 15;
            }
            uU594cbYTN.tbCount.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34240);
            uU594cbYTN.tbLoadingMsg.Visibility = Visibility.Collapsed;
            uU594cbYTN.btnStop.IsEnabled = true;
            // The view is created once and reused across scans, so each handler is removed before
            // it is added again; without the removal every new scan would stack another Stop
            // handler.
            uU594cbYTN.btnStop.Click -= new RoutedEventHandler(btnStopScan_Click);
            uU594cbYTN.btnStop.Click += new RoutedEventHandler(btnStopScan_Click);
            uU594cbYTN.hyperlink1.IsEnabled = true;
            uU594cbYTN.hyperlink1.Click -= new RoutedEventHandler(btnStopScan_Click);
            uU594cbYTN.hyperlink1.Click += new RoutedEventHandler(btnStopScan_Click);
        }

        private void ShowScanTab()
        {
            // The scan tab's content is cleared and then replaced with the prepared scan view
            // (getScanControl) each time it is shown.
            MainTabControl.SelectedIndex = 0;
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
                string[] StrArr = yWV9qJ5oPY.Elapsed.ToString().Split('.');
                uU594cbYTN.tbTotalTimElipseCount.Text = string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34254), StrArr);
            }
            catch (Exception)
            {
            }
        }
        private void FinishScan()
        {
            isScanning = false;
            f_RemoveMessageBoxRunningApplication();
            ClearEffect(this);
            CleanMemory();

            LoaderVisible();
            SMUNwSMnxn(null, null);
            // The found rows are read into the new list off the UI thread.
            System.Threading.Tasks.Task.Run(new Action(LoadProductResults));
        }

        private void ShowScanOutcome()
        {
            f_RemoveMessageBoxRunningApplication();

            if (PhotoRecovery.DataClasses.MainViewModel.products.Count > 0)
            {
                // Dispatcher.Invoke is synchronous, so the results list is set up before the
                // registry value is written.
                Dispatcher.Invoke(new Action(ShowResultsList), null);
                PhotoRecoveryWPF.cProgramVariableMethods.SetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7258), Microsoft.Win32.RegistryValueKind.String);
            }
            else
            {
                Dispatcher.Invoke(new Action(cancelRecovery), null);
            }
        }
        private void ShowResultsList()
        {
            f_RemoveMessageBoxRunningApplication();
            // Removing before adding keeps exactly one handler per event even when the results
            // list is shown more than once.
            VD09a5208t.listBox1.MouseDoubleClick -= new MouseButtonEventHandler(listView1_MouseDoubleClick);
            VD09a5208t.listBox1.MouseDoubleClick += new MouseButtonEventHandler(listView1_MouseDoubleClick);
            VD09a5208t.listBox2.MouseDoubleClick -= new MouseButtonEventHandler(listView_MouseDoubleClick);
            VD09a5208t.listBox2.MouseDoubleClick += new MouseButtonEventHandler(listView_MouseDoubleClick);
            VD09a5208t.listBox1.MouseRightButtonUp -= new MouseButtonEventHandler(Window_MouseRightButtonUp);
            VD09a5208t.listBox1.MouseRightButtonUp += new MouseButtonEventHandler(Window_MouseRightButtonUp);
            VD09a5208t.listBox2.MouseRightButtonUp -= new MouseButtonEventHandler(Window_MouseRightButtonUp);
            VD09a5208t.listBox2.MouseRightButtonUp += new MouseButtonEventHandler(Window_MouseRightButtonUp);
            CleanMemory();
            VD09a5208t.listBox1.SelectionChanged += new SelectionChangedEventHandler(lstInfo_SelectionChanged);
            VD09a5208t.listBox2.SelectionChanged += new SelectionChangedEventHandler(lstInfo_SelectionChanged_1);
            CleanMemory();
            VD09a5208t.animationGrid.Visibility = Visibility.Collapsed;
            VD09a5208t.gdListView.Visibility = Visibility.Visible;
            VD09a5208t.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            if (cGlobal.vnYW2QyrPo)
            {
                VD09a5208t.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                VD09a5208t.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            }

            isScanning = false;
            Uoa979WlL5 = cGlobal.eSelectMenu.Results;
            // Recover-all is enabled only when CountDown is exactly 59.
            if (cGlobal.CountDown != 59)
            {
                VD09a5208t.btnRecoverallReg.IsEnabled = false;
            }
            else
            {
                VD09a5208t.btnRecoverallReg.IsEnabled = true;
            }
        }
    }
}
