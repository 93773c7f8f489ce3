/*
 * Drives the main window's result list, left menu and recovery dialogs. After a scan,
 * runwork1_Completed runs BgWork_DoWork, which writes a registry value, optionally refocuses the
 * result tab, then either refreshes details or previews results. The branch depends on m_bSelctAll
 * and m_bIsPhotoEnhanced, which LoaderVisible sets when it builds a fresh ucListView in its
 * loading state. Both paths end in CompletedTask, which sets bTaskCompleted and reruns
 * MainTabControl_SelectionChanged on the dispatcher. Double and right clicks on a list row get the
 * row's PhotoRecoveryImageList from the clicked element's DataContext, and its IsSucess flag picks
 * the viewer, the no-preview dialog or the row menu. Most methods catch every exception and log it
 * with WriteToFile rather than rethrowing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Security.Permissions;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Security;
using PhotoRecovery.Forms;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Windows.Resources;
using System.Windows.Markup;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.UserControls;
using System.Management;
using System.ComponentModel.Design;
using Microsoft.Win32;

// program variables
using static PhotoRecoveryWPF.DataClasses.Helper.cGlobal;
using static PhotoRecoveryWPF.DataClasses.Helper.cUtils;
using static PhotoRecoveryWPF.DataClasses.Helper.cEnums;
using 
System.Windows.Media.Effects;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Public Method
        /// <summary>
        /// Builds a new ucListView on every call and puts it in ResultTab, so any earlier list view
        /// and its state are dropped. The loader animation shows, the list grid is hidden, the
        /// counters read "0", and the selection and recover controls stay disabled until later code
        /// turns them on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoaderVisible()
        {
            try
            {
                
                resultView = new ucListView();
                resultView.animationGrid.Visibility = Visibility.Visible;
                resultView.gdListView.Visibility = Visibility.Collapsed;
                resultView.tbTotalSelectedImage.Text = "0";
                resultView.tbTotalCountReg.Text = "0";
                // downloadAnimation.tbCount is the loader's own counter and is reset along with
                // the two list counters.
                resultView.downloadAnimation.tbCount.Text = "0";

                //Disable Footer
                resultView.ucFooterreg.IsEnabled = false;
                resultView.ucFooterreg.btnRecoverALL.IsEnabled = false;
                resultView.btnRecoverallReg.IsEnabled = false;
                resultView.btnView1Reg.IsEnabled = false;
                resultView.btnView2Reg.IsEnabled = false;
                resultView.chkSelectAll.IsEnabled = false;
                // Removing the handler before adding it keeps onClickRecover attached once per
                // button even if these lines run again on the same control; two plain += calls
                // would run the recovery twice per click.
                resultView.ucFooterreg.btnRecoverALL.Click -= onClickRecover;
                resultView.ucFooterreg.btnRecoverALL.Click += onClickRecover;
                resultView.btnRecoverallReg.Click -= onClickRecover;
                resultView.btnRecoverallReg.Click += onClickRecover;
                // These two flags are read later by BgWork_DoWork. With m_bSelctAll false it runs
                // RefershDetails, and with m_bIsPhotoEnhanced true it skips ReScanView.
                m_bSelctAll = false;
                m_bIsPhotoEnhanced = true;
                // Assigning the view as the tab content is what puts it on screen, so the view is
                // first shown with the counters and disabled state already reset above.
                ResultTab.Content = resultView;
                
                // resultView gets focus first and ResultTab second, so the later call takes
                // keyboard focus if the tab can accept it.
                resultView.Focus();
                ResultTab.Focus();
            }
            catch (Exception ex)
            {
                // The error is logged with the window instance and message. If the exception came
                // before the assignment above, the tab keeps whatever content it had.
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// On completion CompletedTask runs twice: once at the end of BgWork_DoWork and once
        /// directly after it. Each run sets bTaskCompleted and calls MainTabControl_SelectionChanged().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void runwork1_Completed(object s, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The signature matches RunWorkerCompleted, but e is never read: the worker's
                // result, error and cancel state are ignored and the refresh runs regardless.
                BgWork_DoWork();
                CompletedTask();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }

        }




        /// <summary>
        /// Post-scan refresh. The branch taken depends on the flags set by LoaderVisible or
        /// elsewhere: m_bSelctAll chooses between RefershDetails and a preview with the tabs
        /// enabled.
        /// </summary>
        // The registry value and its "in process" state that MainViewModel's page loads write
        // before they start (the same two ids).
        private static readonly string strRecoverAppDataRegistryPath = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7224);
        /// <summary>
        /// Both values come from QcESjueEjB with fixed ids and are computed once, when the class is
        /// first used. They are passed together as the first two arguments to
        /// SetUserAppDataRegistryValue.
        /// </summary>
        private static readonly string strRecoverInprocessOPRegistryKey = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BgWork_DoWork()
        {
            try
            {
                // Set Inproccess Op setting Registry ...
                cProgramVariableMethods.SetUserAppDataRegistryValue(strRecoverAppDataRegistryPath, strRecoverInprocessOPRegistryKey, RegistryValueKind.String);

                // When m_bIsPhotoEnhanced is false, ResultTab_GotFocus runs through
                // Dispatcher.Invoke, so it executes on the window's UI thread whichever thread
                // calls this method. LoaderVisible sets the flag true, so this step is skipped
                // after it.
                if (!m_bIsPhotoEnhanced)
                {
                    Dispatcher.Invoke(new Action(ResultTab_GotFocus));
                }

                // Example: after LoaderVisible, m_bSelctAll is false, so RefershDetails runs and
                // the tabs are not re-enabled here. With m_bSelctAll true, the scan results are
                // previewed and EnabledDisabledTab(true) turns the tabs back on.
                if (!m_bSelctAll)
                {
                    RefershDetails();
                }
                else
                {
                    PreviewScanningResult();
                    EnabledDisabledTab(true);
                }
                // CompletedTask runs on both branches. If an earlier step throws, the catch below
                // skips it, and the caller's second CompletedTask call is then the only one.
                CompletedTask();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompletedTask()
        {
            try
            {
                // The flag is set before the UI update, so MainTabControl_SelectionChanged already sees the true
                // value when it runs.
                bTaskCompleted = true;
                // Dispatcher.Invoke is synchronous, so this method returns only after the
                // tab-selection handler has finished on the UI thread.
                Dispatcher.Invoke(new Action(MainTabControl_SelectionChanged));
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }
        #endregion

        #region Event Handler For Foter Button

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopupProFeature_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Counts photos in cGlobal.PRImageList whose IsSucess is true. For example, three
                // scanned items of which none decoded give 0 and show the message box, while a
                // single decoded item is enough to switch to RecoverTab.
                if (cGlobal.PRImageList.Where(m => m.IsSucess == true).ToList().Count() > 0)
                {
                    RecoverTab.IsSelected = true;
                }
                else
                {
                    // The message text is loaded by the strSelectRecoverItem resource key and
                    // captioned with the product name, with an OK button and an asterisk icon.
                    WpfMessageBox.Show(this, cResourceManager.LoadString("strSelectRecoverItem"),
                        PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(),
                        MessageBoxButton.OK,
                        WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                }
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }
        #endregion

        #region Button click on Left Menu
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void settingBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // bSettingsPanelOpen tracks whether the settings panel is open. The blur goes on the main
                // tab control when the panel opens and comes off when it closes.
                if (!bSettingsPanelOpen)
                {
                    // Opening: blur the tab area, clear any effect on the settings button so it
                    // stays sharp, and show pnlSetting in pnlRightMenu.
                    MainTabControl.Effect = new BlurEffect();
                    SettingTabBtn.Effect = null;
                    MenuShowHide("pnlSetting", SettingTabBtn, SettingTabBtn, pnlRightMenu);
                }
                else
                {
                    // Closing: pass an empty panel name to MenuShowHide, then remove the blur.
                    MenuShowHide("", SettingTabBtn, SettingTabBtn, pnlRightMenu);
                    MainTabControl.Effect = null;
                }
                // The flag flips only after the branch completes. If MenuShowHide throws, the flag
                // keeps its old value, so the next click tries the same action again.
                bSettingsPanelOpen = !bSettingsPanelOpen;
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Instance : {0} Detail : {1}", this, ex.Message));
            }
        }

        #endregion

        #region Enum class for left panel change
        /// <summary>
        ///  Change the image and name of button on left menu check
        /// </summary>
        /// <param name="Selected_menu_item"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MenuSelectionChange(SelectMenu Selected_menu_item)
        {
            // Every menu item is first reset to its inactive icon and white (#ffffff) text. The
            // switch then highlights only the selected one, so afterwards one item looks active,
            // or none does.
            try
            {
                // set ActiveImage
                SettingImage.Source = new BitmapImage(new Uri("/images/setting_disable.png", UriKind.Relative));
                Scan_method_Image.Source = new BitmapImage(new Uri("/images/scanmethod.png", UriKind.Relative));
                // The scan option item shares the scan method icons in both the inactive and the
                // active state.
                Scan_Option_Image.Source = new BitmapImage(new Uri("/images/scanmethod.png", UriKind.Relative));
                RegImg.Source = new BitmapImage(new Uri("/images/reg.png", UriKind.Relative));

                ChkForUpdateImg.Source = new BitmapImage(new Uri("/images/chkupdate.png", UriKind.Relative));
                TechSupportImg.Source = new BitmapImage(new Uri("/images/tsupport.png", UriKind.Relative));
                FaqImg.Source = new BitmapImage(new Uri("/images/faq_icon.png", UriKind.Relative));
                WebImg.Source = new BitmapImage(new Uri("/images/Web.png", UriKind.Relative));
                aboutImg.Source = new BitmapImage(new Uri("/images/about.png", UriKind.Relative));
                TutorialImg.Source = new BitmapImage(new Uri("/images/tutorial_icon.png", UriKind.Relative));

                //set ActiveText        

                settingBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                // BrushConverter parses each hex string into a new SolidColorBrush, so every
                // assignment creates a separate brush object.
                Scan_method_Btn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                Scan_Option_Btn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                RegBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                ChkForUpdateBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                TechSupportBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                btnFAQ.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                webBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                aboutBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");
                TutorialBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffff");

                // Example: SelectMenu.RegMethod leaves the other nine items white and gives RegBtn
                // the reg_active.png icon and #1daff9 text. A value with no case here leaves all
                // ten items inactive.
                switch (Selected_menu_item)
                {
                    case SelectMenu.Setting:
                        SettingImage.Source = new BitmapImage(new Uri("/images/setting.png", UriKind.Relative));
                        settingBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.ScanMethod:

                        Scan_method_Image.Source = new BitmapImage(new Uri("/images/scanmethod_Active.png", UriKind.Relative));
                        Scan_method_Btn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.ScanOption:
                        Scan_Option_Image.Source = new BitmapImage(new Uri("/images/scanmethod_Active.png", UriKind.Relative));
                        Scan_Option_Btn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.RegMethod:
                        RegImg.Source = new BitmapImage(new Uri("/images/reg_active.png", UriKind.Relative));
                        RegBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.ChkForUpdateMethod:
                        ChkForUpdateImg.Source = new BitmapImage(new Uri("/images/chkupdate_active.png", UriKind.Relative));
                        ChkForUpdateBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.TechSupportMethod:
                        TechSupportImg.Source = new BitmapImage(new Uri("/images/tsupport_active.png", UriKind.Relative));
                        TechSupportBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.FAQMethod:
                        FaqImg.Source = new BitmapImage(new Uri("/images/faq_Active.png", UriKind.Relative));
                        btnFAQ.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.webMethod:
                        WebImg.Source = new BitmapImage(new Uri("/images/Web_active.png", UriKind.Relative));
                        webBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.aboutMethod:
                        aboutImg.Source = new BitmapImage(new Uri("/images/about_active.png", UriKind.Relative));
                        aboutBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                    case SelectMenu.TutorialMethod:
                        TutorialImg.Source = new BitmapImage(new Uri("/images/tutorial_active.png", UriKind.Relative));
                        TutorialBtn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1daff9");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading an icon or converting a colour stops the update at
                // that point and is only logged.
                WriteToFile("Error : MenuSelectionChange  Detail : " + ex.Message);
            }
        }



        #endregion


        #region Enabled Disabled Event Handler

        #endregion

        #region ListView Event Handler

        /// <summary>
        /// The clicked element's DataContext is cast to PhotoRecoveryImageList, so a click on an
        /// element bound to another type throws InvalidCastException, which is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var item = ((FrameworkElement)e.OriginalSource).DataContext;
                // A null DataContext, such as a click on empty space, does nothing, and PhotoID >
                // 0 skips rows whose id is zero or negative.
                if (item != null && ((PhotoRecoveryImageList)item).PhotoID > 0)
                {
                    bool RetValue = ((PhotoRecoveryImageList)item).IsSucess;
                    ShowImageOnDoubleClick(e, RetValue);
                }
            }
            catch (Exception ex)
            {
                WriteToFile("Error : listView_MouseLeftButtonUp  Detail : " + ex.Message);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowImageOnDoubleClick(MouseButtonEventArgs e, bool RetValue)
        {
            try
            {
                // When cGlobal.isTestWindow is true, the double click is ignored entirely.
                if (!cGlobal.isTestWindow)
                {
                    
                    
                    // The popup for the clicked item is chosen by UiInvokeDoubleClickPopup.
                    UiInvoke(() => UiInvokeDoubleClickPopup(e, RetValue));
                }
            }
            catch (Exception ex)
            {
                WriteToFile("Error : ShowImageOnDoubleClick   Detail : " + ex.Message);
            }
        }

        /// <summary>
        /// A photo that decoded (RetValue = IsSucess) opens in the viewer; any other opens the
        /// "no preview" dialog, which can still recover it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UiInvokeDoubleClickPopup(MouseButtonEventArgs e, bool RetValue)
        {
            // This method has no try/catch: the item is read again from the event args, and any
            // exception from the dialogs propagates out of this method.
            PhotoRecoveryImageList item = (PhotoRecoveryImageList)((FrameworkElement)e.OriginalSource).DataContext;
            if (RetValue)
            {
                recoverPhoto_Click(item);
            }
            else
            {
                Image_MouseLeftButtonUp(item);
            }
        }

        /// <summary>
        /// A right click on a row opens its Recover / Save / Properties menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same DataContext filter as the double-click handlers; the row's IsSucess is
                // passed on to ShowImageItemContextMenu along with the event args.
                var item = ((FrameworkElement)e.OriginalSource).DataContext;
                if (item != null && ((PhotoRecoveryImageList)item).PhotoID > 0)
                {
                    ShowImageItemContextMenu(e, ((PhotoRecoveryImageList)item).IsSucess);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error : Window_MouseRightButtonUp  Detail : " + ex.Message);
            }
        }

        #endregion

        // The three items of the row menu built in ShowImageItemContextMenu.
        private void RecoverMenuItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // These handlers run on PreviewMouseLeftButtonDown, the tunnelling event, so they fire
            // before the menu item's own click handling.
            RecoverImageFromSource(e);
        }

        private void SaveMenuItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SaveImageToSelectedFolder(e);
        }

        private void PropertiesMenuItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowImageDetailsFromSource(e);
        }

        /// <summary>
        /// One photo: the recover popup with its details and its own licence gate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecoverSingleImage(PhotoRecoveryImageList item)
        {
            // Owner = this ties the popup to the main window. The effect from ApplyEffect stays
            // while ShowDialog blocks and is cleared once the popup closes.
            recoverPictPopup popup = new recoverPictPopup { ImgList = item, PhotoID = item.PhotoID, Owner = this };
            ApplyEffect(this);
            popup.ShowDialog();
            ClearEffect(this);
            // A trial user's free photo starts the cool-down that the CountDown != 59 gates wait on.
            if (popup.oDialogResult == MessageBoxResult.Yes && !cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {
                // RecoverImageName is set before the timer starts. Registered users, expired
                // trials and any result other than Yes skip both steps.
                cGlobal.RecoverImageName = item;
                StartTimeRecoverOneMinute();
            }
        }

        /// <summary>
        /// A photo that decoded is shown in the viewer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRecoveredImage(PhotoRecoveryImageList item)
        {
            // Does the same as the double-click path when IsSucess is true.
            recoverPhoto_Click(item);
        }

        #region Event Handler

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same logic as listView1_MouseDoubleClick, for the list bound to this handler;
                // both lead to ShowImageOnDoubleClick.
                var item = ((FrameworkElement)e.OriginalSource).DataContext;
                if (item != null && ((PhotoRecoveryImageList)item).PhotoID > 0)
                {
                    bool RetValue = ((PhotoRecoveryImageList)item).IsSucess;
                    ShowImageOnDoubleClick(e, RetValue);
                }
            }
            catch (Exception ex)
            {
                WriteToFile("Error : listView_MouseLeftButtonUp  Detail : " + ex.Message);
            }
        }        
        #endregion

        #region Previous Custom medthod

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecoverSuccessfullyNag(PhotoRecoveryImageList item)
        {
            try
            {
                // A new frm_RecoverSuccesfully is created on each call and held in
                // recoverSuccessPage only while it is shown. After ShowDialog returns, the form is
                // closed, disposed and the field reset to null.
                this.recoverSuccessPage = new frm_RecoverSuccesfully();
                this.recoverSuccessPage.SelectedPhoto = item.ImageData;
                this.recoverSuccessPage.ImgList = item;
               this.recoverSuccessPage.Owner = this;
                    this.recoverSuccessPage.ShowDialog();
                this.recoverSuccessPage.Close();
                this.recoverSuccessPage.Dispose();
                this.recoverSuccessPage = null;
            }
            catch (Exception ex)
            {
                // If a step throws before the null assignment, the field can still hold the form
                // after this method returns.
                WriteToFile("Error : RecoverSuccessfullyNag  Detail : " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecoverSuccessfullyNagWithEffect(PhotoRecoveryImageList item)
        {
            try
            {
                // Same sequence as RecoverSuccessfullyNag, with ApplyEffect and ClearEffect around
                // the modal dialog, so the main window carries the effect only while the success
                // form is open.
                this.recoverSuccessPage = new frm_RecoverSuccesfully();
                this.recoverSuccessPage.SelectedPhoto = item.ImageData;
                this.recoverSuccessPage.ImgList = item;
                this.recoverSuccessPage.Owner = this;
                ApplyEffect(this);
                this.recoverSuccessPage.ShowDialog();
                ClearEffect(this);
                this.recoverSuccessPage.Close();
                this.recoverSuccessPage.Dispose();
                this.recoverSuccessPage = null;

            }
            catch (Exception ex)
            {
                WriteToFile("Error : RecoverSuccessfullyNag  Detail : " + ex.Message);
            }
        }
        #endregion
    }
}
