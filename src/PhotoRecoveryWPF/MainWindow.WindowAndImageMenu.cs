/*
 * Declares the MainWindow fields shared by the code-built window, its child views and the
 * background work. It also implements the parameterless constructor, closing, and the per-image
 * context menu, recover and save actions of the results list. The constructor loads the licence
 * state, builds the UI, points both static window references at this instance and sets up the tray
 * icon. Image handlers take the clicked PhotoRecoveryImageList from an event element's DataContext
 * and pass gates on cGlobal state. They then show, recover or save it; saving tries the engine
 * through mUndelete before writing the item's bytes.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Management;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Interop;

using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.CustomizedControl;
using System.Runtime.InteropServices;
using PhotoRecoveryWPF.DataClasses;
using System.Windows.Media.Effects;
using System.Net.NetworkInformation;
using System.Diagnostics;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Web;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Data;
using System.Windows.Threading;
using System.Security.Permissions;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisible(true)]
    [SecurityPermission(SecurityAction.Assert, Unrestricted = true)]
    public partial class MainWindow : Window
    {
        #region Local Variables

        private int m_GeneratedImageId = 0;

        /// <summary>
        /// Static; the constructor sets it to the newest window, and SaveImageToSelectedFolder
        /// calls FolderDialogBox through it.
        /// </summary>
        public static MainWindow MainWindowReference;
        /// <summary>
        /// The constructor fills this with 130 empty MenuItem objects, so indexes 0 to 129 exist
        /// from then on.
        /// </summary>
        public List<System.Windows.Controls.MenuItem> atlMenuItems = null;

        /// <summary>
        /// OK copies the chosen folder into sSelectedFolderName and returns true. Cancel, close or
        /// any exception returns false and leaves the argument as it was.
        /// </summary>
        public bool FolderDialogBoxs(ref string sSelectedFolderName)
        {
            try
            {
                FolderBrowserDialog openFolderDialog = new FolderBrowserDialog();
                openFolderDialog.Description = "Please select folder";
                if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sSelectedFolderName = openFolderDialog.SelectedPath;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        // Elements that InitializeComponent (MainWindow.BuildAndScanView) builds in code.
        internal System.Windows.Media.ImageBrush backgroundBrush;
        internal System.Windows.Controls.Canvas MyCanvas;
        internal System.Windows.Controls.Image ImgmenuIcon, ImgHomeIcon, imgScan, imgResult, imgRecover, imgHelpMenu, imgSettingMenu, imgArrow,
            SettingImage, Scan_method_Image, Scan_Option_Image, RegImg, ChkForUpdateImg, TechSupportImg, FaqImg, WebImg, aboutImg, TutorialImg;
        internal System.Windows.Controls.Button SettingTabBtn, HomeBtn, ScanBtn, ResultBtn, recoverBtn, btncontextmenu, HelpTabBtn, settingTabButton,
            Minimize, Restore, Maximize, btnMininmize, btnClose, TutorialBtn;
        internal System.Windows.Controls.ContextMenu ContextMenuHelp;
        internal System.Windows.Controls.TextBlock miRegister, micheckforupdate, miAbout, miHelp, tbliveHelp, tbContactNo, settingBtn, Scan_method_Btn,
            Scan_Option_Btn, RegBtn, ChkForUpdateBtn, TechSupportBtn, btnFAQ, webBtn, aboutBtn;
        internal System.Windows.Controls.DockPanel dpMainPart;
        internal System.Windows.Controls.StackPanel pnlRightMenu, pnlSettingUK;
        internal System.Windows.Controls.TabControl MainTabControl;
        internal System.Windows.Controls.TabItem HomeTab, ScanTab, ResultTab, RecoverTab, SettingTab, RegistrTab, checkForUpdateTab;
        internal System.Windows.Controls.Grid myPopupGrid, propertiesPanel;

        // Elements the pieces use that the code-built window does not create.
        internal System.Windows.Controls.Border MouseBorder;
        internal System.Windows.FrameworkElement show_upgrade;
        internal System.Windows.Controls.Label lblFileCount;
        internal System.Windows.Controls.ProgressBar pbStatus;
        internal System.Windows.Controls.Image imgBorder;

        // Child views. A view known under several names is one field; the other names read it.
        internal static PhotoRecoveryWPF.UserControls.ucListView resultView;
        internal static PhotoRecoveryWPF.UserControls.ucListView CurrentInstance { get { return resultView; } }
        // Select-all state of the results list.
        internal static bool selectAllState;
        internal static bool IsSelectionChanged;
        internal static bool bAllSelected;
        internal static bool boolAllunselected;
        // Filter texts of the results (f_ScanComplete): photo types, modified and created date.
        private string photoTypeFilter;
        private string modifiedDateFilter;
        private string createdDateFilter;
        // The photos LoadData builds from the results table.
        internal static System.Collections.ObjectModel.ObservableCollection<PhotoRecoveryImageList> PRImageList = new System.Collections.ObjectModel.ObservableCollection<PhotoRecoveryImageList>();
        internal static PhotoRecoveryWPF.UserControls.ucListView appMainWnd { get { return resultView; } }
        internal PhotoRecoveryWPF.UserControls.ucListView ctrlmain { get { return resultView; } }
        internal PhotoRecoveryWPF.UserControls.ucListView ScanView { get { return resultView; } }
        /// <summary>
        /// These forward to controls inside the static resultView, so reading them before
        /// resultView is assigned throws NullReferenceException.
        /// </summary>
        internal System.Windows.Controls.CheckBox chkSelectAll { get { return resultView.chkSelectAll; } }
        internal System.Windows.Controls.TextBlock tbTotalSelectedImage { get { return resultView.tbTotalSelectedImage; } }
        internal PhotoRecoveryWPF.UserControls.UC_Scan ucScanProgress;
        /// <summary>
        /// Reads ucScanProgress on each access, so it follows any reassignment of that field.
        /// </summary>
        internal PhotoRecoveryWPF.UserControls.UC_Scan scanProgressControl { get { return ucScanProgress; } }
        internal PhotoRecovery.UserControls.ucRecovery recoveryView;
        internal PhotoRecoveryWPF.UserControls.ucHome homeView;
        internal PhotoRecoveryWPF.UserControls.ucAboutus aboutView;
        internal PhotoRecoveryWPF.UserControls.UC_CheckForUpdate updateProgressWindow;
        internal PhotoRecovery.Forms.frm_RecoverSuccesfully recoverSuccessPage;
        internal PhotoRecovery.Nags.win_NagFirstShowList firstShowListNag;
        internal PhotoRecovery.Forms.win_25_Percentage_Nags nag25Percent;
        internal Window effectOverlay;

        // Workers, timers, tray icon and state shared by the pieces.
        internal BackgroundWorker m_oWorkerScan = new BackgroundWorker();
        internal BackgroundWorker m_oWorkerRecovery = new BackgroundWorker();
        internal BackgroundWorker m_oWorkerRefresh = new BackgroundWorker();
        internal BackgroundWorker updateCheckWorker = new BackgroundWorker();
        internal BackgroundWorker appUpdateWorker = new BackgroundWorker();
        internal DispatcherTimer m_oScanTimer = new DispatcherTimer();
        internal Stopwatch scanStopwatch = new Stopwatch();
        internal System.Windows.Forms.NotifyIcon IcoMain;
        internal PhotoRecoveryWPF.DataClasses.Updator.cUpdator oUpdator;
        /// <summary>
        /// Forwards to cGlobal.m_oRegistrySetting on every access, so the window and cGlobal see
        /// the same settings object.
        /// </summary>
        internal cRegistrySettings RegistrySetting { get { return cGlobal.m_oRegistrySetting; } }
        internal static bool isScanning;
        internal bool bCloseRequested;
        internal bool bSettingsPanelOpen, m_bSelctAll, m_bIsPhotoEnhanced, bTaskCompleted;
        internal DateTime dtNagDateTime;
        /// <summary>
        /// Static, so one mutex reference is shared by every window; CloseApplication clears it.
        /// </summary>
        internal static System.Threading.Mutex SingleInstanceMutex;
        internal uint Indx;
        internal int scanMode, deletedPhotoCount, TotalRecovered;
        internal static string sDayNagNum;
        internal cGlobal.eSelectMenu CurrentSelectMenu;
        internal cEnums.SelectMenu SelectedMenu;
        internal cGlobal.eBackWorkerType CurrentBackWorkerType;

        // The engine handle from Undelete_Create (MainWindow.UndeleteEngine); every engine call takes it.
        public IntPtr mUndelete = IntPtr.Zero;


        private static BackgroundWorker tdScan
        {
            get; set;
        }

        public int mcRowsCount = 0;

        private bool m_IsEnabledCheckAll;
        private int m_Origin = 0;
        private int m_Direction = 0;
        private bool m_IsSmaller;
        private string sMinBoxText = "";
        private string sMaxBoxText = "";

        /// <summary>
        /// Static and typed MainWindow. The constructor points it at the new window, and the
        /// handlers reach the results controls through it.
        /// </summary>
        private static MainWindow MainClassReference = null;

        public MainWindow()
        {
            // The licence state is loaded before anything reads cGlobal.cRegDetails.
            cProgramVariableMethods.CheckRegistration();
            // Runs after CheckRegistration and before the static references are set. Code it
            // triggers sees the licence state but cannot yet reach this window through
            // MainWindowReference or MainClassReference.
            InitializeComponent();
            // Both statics point at the newest window, so a second MainWindow would replace them
            // for every caller.
            MainWindowReference = MainClassReference = this;
            // The tray icon starts with the program file's own icon; ShowNotifyIcon sets the logo.
            IcoMain = new System.Windows.Forms.NotifyIcon { Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath) };
            // A mouse press on the tray icon goes to ctxMenuStrip1_Click and a double click to
            // m_oWindow_BalloonClicked.
            IcoMain.MouseDown += new System.Windows.Forms.MouseEventHandler(ctxMenuStrip1_Click);
            IcoMain.DoubleClick += new EventHandler(m_oWindow_BalloonClicked);
            atlMenuItems = new List<System.Windows.Controls.MenuItem>();
            for (int i = 0; i < 130; i++)
            {
                atlMenuItems.Add(new System.Windows.Controls.MenuItem());
            }
        }

        /// <summary>
        /// Select all displayed images
        /// </summary>
        /// <param name="e">Event Args</param>
        /// <param name="state">State of the all check</param>
        private void ListViewHeader_Click(RoutedEventArgs e, Object state)
        {
            // The discarded cast still throws InvalidCastException when the event source is not a
            // MenuItem.
            _ = (System.Windows.Controls.MenuItem)e.Source;
            // Checks the select-all box through MainClassReference, then selects all items through
            // the static resultView.
            MainClassReference.chkSelectAll.IsChecked = true;
            resultView.Select(true);
            return;
        }


        /// <summary>
        /// Clears the static mutex reference and exits the process immediately when
        /// cGlobal.MySystemPID matches this process's ID. Otherwise it stops the scan, unless
        /// cGlobal.mbAppClosing_NothingFoundInQuickScan is set. Exceptions are swallowed, so a
        /// failed stop goes unreported.
        /// </summary>
        public void CloseApplication()
        {
            try
            {
                if (SingleInstanceMutex != null)
                {
                    SingleInstanceMutex = null;
                }

                if (cGlobal.MySystemPID == System.Diagnostics.Process.GetCurrentProcess().Id)
                {
                    Environment.Exit(0);
                }

                if (cGlobal.mbAppClosing_NothingFoundInQuickScan)
                {
                }
                else
                {
                    MainClassReference.stopScan();
                }
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Walks up the visual tree from OriginalSource to the enclosing ListViewItem and returns
        /// if there is none. A new three-entry menu is built on every call, wired to the recover,
        /// save and properties handlers through PreviewMouseLeftButtonDown, and attached to that
        /// row.
        /// </summary>
        private void ShowImageItemContextMenu(MouseButtonEventArgs e, bool RetValue)
        {
            DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
            while (dependencyObject != null && !(dependencyObject is System.Windows.Controls.ListViewItem))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            if (dependencyObject == null)
                return;

            System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();

            System.Windows.Controls.MenuItem recoverMenuItem = new System.Windows.Controls.MenuItem();
            recoverMenuItem.FontSize = 12;
            recoverMenuItem.Header = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104462));
            if (RetValue)
            {
                recoverMenuItem.Icon = new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104506), UriKind.Relative)) };
                recoverMenuItem.IsEnabled = true;
                recoverMenuItem.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104546));
            }
            else
            {
                recoverMenuItem.Icon = new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104506), UriKind.Relative)) };
                recoverMenuItem.IsEnabled = true;
                recoverMenuItem.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104546));
            }
            recoverMenuItem.Margin = new Thickness(3);
            recoverMenuItem.PreviewMouseLeftButtonDown += RecoverMenuItem_PreviewMouseLeftButtonDown;
            contextMenu.Items.Add(recoverMenuItem);

            System.Windows.Controls.MenuItem saveMenuItem = new System.Windows.Controls.MenuItem();
            saveMenuItem.FontSize = 12;
            saveMenuItem.Header = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104564));
            saveMenuItem.Icon = new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104612), UriKind.Relative)) };
            saveMenuItem.Margin = new Thickness(3);
            saveMenuItem.PreviewMouseLeftButtonDown += SaveMenuItem_PreviewMouseLeftButtonDown;
            contextMenu.Items.Add(saveMenuItem);

            System.Windows.Controls.MenuItem propertiesMenuItem = new System.Windows.Controls.MenuItem();
            propertiesMenuItem.FontSize = 12;
            propertiesMenuItem.Header = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(32040));
            propertiesMenuItem.Icon = new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104660), UriKind.Relative)) };
            propertiesMenuItem.Margin = new Thickness(3);
            propertiesMenuItem.PreviewMouseLeftButtonDown += PropertiesMenuItem_PreviewMouseLeftButtonDown;
            contextMenu.Items.Add(propertiesMenuItem);

            ((System.Windows.Controls.ListViewItem)dependencyObject).ContextMenu = contextMenu;

            // The count shown is cGlobal.TotalNoofRecoverImage in vault mode and TotalImageCount()
            // otherwise.
            if (cGlobal.IsVaultMode)
            {
                MainWindow.MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                MainWindow.MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            }
        }

        /// <summary>
        /// The item comes from e.Source's DataContext, and a null context does nothing. A non-null
        /// context of another type throws from the cast below.
        /// </summary>
        private void RecoverImageFromSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            // A trial user's cool-down holds this route back too, as it does the other recover routes.
            if (cGlobal.CountDown != 59)
            {
                RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                return;
            }
            if (cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }
            if (((PhotoRecoveryImageList)dataContext).IsSucess)
            {
                ShowRecoveredImage((PhotoRecoveryImageList)dataContext);
                return;
            }
            // A registered copy recovers the photo to a folder it picks, as the menu's Save does; the
            // recover popup acts only for trial and expired copies.
            if (cGlobal.cRegDetails.IsRegistered)
            {
                // SaveImageToSelectedFolder reads the same e.Source DataContext and repeats the
                // registration and expiry checks, so it saves this same item.
                SaveImageToSelectedFolder(e);
                return;
            }
            RecoverSingleImage((PhotoRecoveryImageList)dataContext);
        }

        /// <summary>
        /// Returns silently for any CountDown other than 59, so PhotoDetails is only entered when
        /// that value is 59.
        /// </summary>
        private void ShowImageDetailsFromSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            if (cGlobal.CountDown != 59)
                return;
            PhotoDetails((PhotoRecoveryImageList)dataContext);
        }

        /// <summary>
        /// Only a registered, unexpired copy may save; others get the purchase popup and nothing is
        /// written. Path starts as the default save location followed by the string this call
        /// returns.
        /// </summary>
        private void SaveImageToSelectedFolder(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }

            string path = cGlobal.getSaveLocationFile() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710);
            // The dialog starts at the default save location. On OK it replaces path with the
            // folder the user picked. Otherwise path stays as it was.
            if (MainWindow.MainWindowReference.FolderDialogBox(ref path) == System.Windows.Forms.DialogResult.OK)
            {
                PhotoRecoveryImageList imageItem = (PhotoRecoveryImageList)dataContext;
                if (imageItem.FileName != "")
                {
                    _ = imageItem.ImageData;
                    // The success text formats the resource string with a count of 1, since one
                    // image is saved.
                    string successMessage = string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1));
                    string quote = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122);
                    try
                    {
                        path = path + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710) + imageItem.FileName;
                        // The engine call comes first and counts as success only when it returns
                        // 1. Otherwise imageBytes are written to the same path, and the error
                        // naming the quoted FileName shows only if that write also fails.
                        if (Undelete_RecoverFile(mUndelete, (uint)imageItem.PhotoID, path.ToCharArray()) == 1)
                        {
                            WpfMessageBox.Show((Window)this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else if (FileWriter.WriteAllBytes(path, imageItem.imageBytes))
                        {
                            WpfMessageBox.Show((Window)this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            WpfMessageBox.Show((Window)this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), quote + imageItem.FileName + quote), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
                        }
                    }
                    catch (Exception)
                    {
                        // After an exception, the bytes are written to the same path in the
                        // chosen folder.
                        if (FileWriter.WriteAllBytes(path, imageItem.imageBytes))
                        {
                            WpfMessageBox.Show((Window)this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            WpfMessageBox.Show((Window)this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), quote + imageItem.FileName + quote), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
                        }
                    }
                }
                // The count refresh runs whenever the dialog returned OK, even when FileName was
                // empty and nothing was saved.
                if (cGlobal.IsVaultMode)
                {
                    MainWindow.MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    MainWindow.MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            // Runs on every path past the guards. Path then holds the seeded default, the chosen
            // folder, or the full file path when a save was attempted.
            cGlobal.DeleteDirectoriesIfEmpty(path);
        }

        /// <summary>
        /// Reads the DataContext of OriginalSource, the innermost element hit, and applies the
        /// gates in order. CountDown other than 59 shows the nag, an expired copy gets the purchase
        /// popup, a recovered item is shown, and otherwise the item is recovered. Unlike
        /// RecoverImageFromSource, a registered copy is not sent to the folder save.
        /// </summary>
        private void RecoverImageFromOriginalSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
            if (dataContext == null)
                return;

            if (cGlobal.CountDown != 59)
            {
                RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                return;
            }
            if (cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }
            if (((PhotoRecoveryImageList)dataContext).IsSucess)
            {
                ShowRecoveredImage((PhotoRecoveryImageList)dataContext);
                return;
            }
            RecoverSingleImage((PhotoRecoveryImageList)dataContext);
        }

        /// <summary>
        /// Works like RecoverImageFromOriginalSource, but an item with a PhotoID of zero or below
        /// is ignored before any popup. The guard's cast throws if the context holds another type.
        /// </summary>
        private void RecoverFoundImageFromOriginalSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
            if (dataContext == null || ((PhotoRecoveryImageList)dataContext).PhotoID <= 0)
                return;

            if (cGlobal.CountDown != 59)
            {
                RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                return;
            }
            if (cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }
            if (((PhotoRecoveryImageList)dataContext).IsSucess)
            {
                ShowRecoveredImage((PhotoRecoveryImageList)dataContext);
                return;
            }
            RecoverSingleImage((PhotoRecoveryImageList)dataContext);
        }

        #endregion
    }
}
#pragma warning restore
