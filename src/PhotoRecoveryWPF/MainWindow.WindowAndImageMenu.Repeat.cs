/*
 * Handles folder picking, expiry checks over the document and email lists, save-location checks
 * for the selected images, and the per-image click and right-click actions of the results list for
 * MainWindow. Mouse handlers take the clicked PhotoRecoveryImageList from an event element's
 * DataContext. They then pass gates on cGlobal state (CountDown, registration, expiry) before
 * showing an already recovered image, recovering it, or saving it to a folder picked through
 * FolderDialogBox. Saving tries the undelete engine first and falls back to writing the item's
 * bytes. Most code reaches the main class through the static MainClassReference, which the
 * constructor sets, so a MainWindow must be constructed first.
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
using System.Runtime.Remoting.Contexts;
using PhotoRecoveryWPF.DataClasses;
using System.Windows.Media.Effects;
using PhotoRecoveryWPF.DataClasses.Properties.Settings;
using PhotoRecoveryWPF.DataClasses.Helper.SplashScreen;
using System.Net.NetworkInformation;
using System.Diagnostics;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Web;
using System.ServiceProcess;
using PhotoRecoveryWPF.DataClasses.UserDefinedExceptions;
using Microsoft.Win32;
using System.Data;
using System.Windows.Threading;
using System.Web.Util;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using System.Security.Permissions;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [SecurityPermission(SecurityAction.Assert, Unrestricted = true)]
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class MainWindow : Window
    {
        #region Local Variables

        private int m_GeneratedImageId = 0;

        /// <summary>
        /// Static, so one reference is shared by every MainWindow; SaveImageToSelectedFolder calls
        /// FolderDialogBox through it rather than through the current instance.
        /// </summary>
        public static MainWindow MainWindowReference;
        /// <summary>
        /// The constructor fills this with 130 empty MenuItem objects, so indexes 0 to 129 exist
        /// before other code reads the list.
        /// </summary>
        public List<System.Windows.Controls.MenuItem> atlMenuItems = null;

        /// <summary>
        /// Returns false both when the user leaves the dialog without choosing and when showing it
        /// throws; on true, sSelectedFolderName holds the chosen path. The title comes from the
        /// resource string lngrecoverfile02.
        /// </summary>
        public bool FolderDialogBox(ref string sSelectedFolderName)
        {
            try
            {
                return
                    ShowFolderSelectionDialog(ref sSelectedFolderName, cResourceManager.LoadString("lngrecoverfile02"));
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the FolderBrowse dialog modally, seeded with the current dirName. Only a Yes
        /// result copies FinalPath into dirName and returns true; any other result returns false
        /// without this method assigning dirName.
        /// </summary>
        public bool ShowFolderSelectionDialog(ref string dirName, string title)
        {
            PhotoRecoveryWPF.CustomizedControl.FolderBrowse folderBrowse = new
            PhotoRecoveryWPF.CustomizedControl.FolderBrowse(this, ref dirName, title);
            folderBrowse.ShowDialog();
            if (folderBrowse.DialogResult == System.Windows.Forms.DialogResult.Yes)
                dirName = folderBrowse.FinalPath;
            else return false;
            return true;
        }

        /// <summary>
        /// Uses the standard WinForms folder browser. OK copies SelectedPath into
        /// sSelectedFolderName and returns true; cancel, close or an exception returns false and
        /// leaves the argument as it was.
        /// </summary>
        public bool FolderDialogBoxs(ref string sSelectedFolderName)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog openFolderDialog
                    = new System.Windows.Forms.FolderBrowserDialog();
                openFolderDialog.Description = "Please select folder";
                if (openFolderDialog.ShowDialog() ==
                    System.Windows.Forms.DialogResult.OK)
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

        private MainWindow_Methods vMainWindow_Methods = null;
        private cFireVault_Undelete_7_1 mUndelete = null;

        /// <summary>
        /// Static backing field: the instance property below reads and writes this one value, so
        /// every MainWindow shares the same control.
        /// </summary>
        private static PhotoBoxControl m_PhotoBoxControl;
        public PhotoBoxControl PhotoBoxControl
        {
            get
            {
                return m_PhotoBoxControl;
            }
            set
            {
                m_PhotoBoxControl = value;
            }
        }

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

        private IndividualScanTerminateControl m_Terminate_Control = null;

        public static SplashScreenControl splashScreenControl = null;

        public List<PopupSettingControl.BottomMessageData> m_OldMessagesList = new List<PopupSettingControl.BottomMessageData>();
        /// <summary>
        /// Opens the modal property dialog only when cGlobal.CountDown is exactly 59. For any other
        /// value it shows the recover-success nag for cGlobal.RecoverImageName, and the passed item
        /// is not used.
        /// </summary>
        public void PhotoDetails(PhotoRecoveryImageList photoRecoveryImageList)
        {
            if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.CountDown == 59)
            {
                PhotoRecoveryWPF.CustomizedControl.PhotoPropertyControl popupPhotoProperty = new PhotoRecoveryWPF.CustomizedControl.PhotoPropertyControl(this, photoRecoveryImageList);
                popupPhotoProperty.ShowDialog();
            }
            else
            {
                RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
            }
        }

        public static void AddDocumentsItems()
        {
            ConfigureDocuments.AddDBItems();
        }

        /// <summary>
        /// Checks the document list, then the archival list. Each loop stops at the first item for
        /// which ShowExpiredPopup returns true, but the archival loop runs even if the first one
        /// stopped, so up to two popups can appear. Items whose Content is not a
        /// PhotoRecoveryImageList are skipped by the as cast.
        /// </summary>
        public void CheckIfAnyExpiredDocs()
        {
            foreach (System.Windows.Controls.ListViewItem item in MainClassReference.lvwDocumentImageList.Items)
            {
                PhotoRecoveryImageList photoRecoveryImageList = item.Content as PhotoRecoveryImageList;
                if (photoRecoveryImageList != null)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainClassReference.lvwArchivalImageList.Items)
            {
                PhotoRecoveryImageList photoRecoveryImageList = item.Content as PhotoRecoveryImageList;
                if (photoRecoveryImageList != null)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }
        /// <summary>
        /// Follows the same pattern for the email list and the email archival list, so each list
        /// yields at most one popup.
        /// </summary>
        public void CheckIfAnyExpiredEmails()
        {
            foreach (System.Windows.Controls.ListViewItem item in MainClassReference.lvwEmailImageList.Items)
            {
                PhotoRecoveryImageList photoRecoveryImageList = item.Content as PhotoRecoveryImageList;
                if (photoRecoveryImageList != null)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainClassReference.lvwEmailArchivalImageList.Items)
            {
                PhotoRecoveryImageList photoRecoveryImageList = item.Content as PhotoRecoveryImageList;
                if (photoRecoveryImageList != null)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }


        /// <summary>
        /// Walks the images of lvwImageList and, for selected ones, chooses either the first or the
        /// last entry of dtSaveLocationItem depending on what it finds at the item's FilePath,
        /// rewriting FilePath along the way. The result is true unless a selected item with an
        /// empty FileName is reached first; then it is whether dtSaveLocationItem has a selection.
        /// Most branches that resolve a path end the whole walk with break, so usually only one
        /// selected item is handled.
        /// </summary>
        private bool IsValidAlternateFolder()
        {
            foreach (System.Windows.Controls.ListViewItem lstItem in this.lvwImageList.Items)
            {
                // The casts assume every row is a ListViewItem whose Content is a
                // PhotoRecoveryImageList; other content throws InvalidCastException, and nothing
                // here catches it.
                if (((PhotoRecoveryImageList)(lstItem).Content).IsSelected)
                {
                    // An empty FileName ends the method at once, whatever later items hold.
                    if (((PhotoRecoveryImageList)(lstItem).Content).FileName == "")
                        return dtSaveLocationItem.SelectedItem == null ? false : true;
                    else
                    {
                        // Items without a path are skipped, and the walk moves on to the next
                        // image.
                        if (((PhotoRecoveryImageList)(lstItem).Content).FilePath == null
                            || ((PhotoRecoveryImageList)(lstItem).Content).FilePath.Trim() == "") continue;
                        // An existing directory needs no rewriting: the last entry is chosen and
                        // the walk continues with the next image.
                        if (System.IO.Directory.Exists(((PhotoRecoveryImageList)(lstItem).Content).FilePath))
                        {
                            dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                        }
                        else
                        {
                            // Set only when FilePath starts with a scanned drive's DeviceName and
                            // passes both exclusions below.
                            bool lbValidPath = false;

                            // Tries each drive of the current scan; the first accepted match
                            // strips the drive prefix and ends this inner loop.
                            foreach (DriveInfo lstDrive in cGlobal.CurrentScanDrives)
                            {
                                if (((PhotoRecoveryImageList)(lstItem).Content).FilePath == null) continue;
                                if (((PhotoRecoveryImageList)(lstItem).Content).FilePath.StartsWith(lstDrive.DeviceName))
                                {
                                    // A drive is passed over when the path also starts with its
                                    // non-empty volume label.
                                    if (!string.IsNullOrEmpty(lstDrive.VolumeLabel) && ((PhotoRecoveryImageList)(lstItem).Content).FilePath.StartsWith(lstDrive.VolumeLabel))
                                    {
                                        continue;
                                    }
                                    // Paths under the vaulted location, compared ignoring case,
                                    // are not treated as drive paths either.
                                    if (((PhotoRecoveryImageList)(lstItem).Content).FilePath.StartsWith(cGlobal.VaultedLocationFullPath, StringComparison.InvariantCultureIgnoreCase)) continue;
                                    lbValidPath = true;
                                    // The cut length is the DeviceName length, whether or not the
                                    // drive has a label. Example: a
                                    // 3-character prefix turns "E:\Docs\b.doc" into "Docs\b.doc".
                                    if (lstDrive.VolumeLabel == null || lstDrive.VolumeLabel == "")
                                        ((PhotoRecoveryImageList)(lstItem).Content).FilePath =
                                        ((PhotoRecoveryImageList)(lstItem).Content).FilePath.Remove(0,
                                        lstDrive.DeviceName.Length);
                                    else
                                        ((PhotoRecoveryImageList)(lstItem).Content).FilePath =
                                        ((PhotoRecoveryImageList)(lstItem).Content).FilePath.Remove(0,
                                        lstDrive.DeviceName.Length);
                                    if (cGlobal.IsVaultMode)
                                    {
                                        // In vault mode, an item whose ExtendedDatas contains the
                                        // string built by this call keeps only the directory part
                                        // of the stripped path; "Docs\b.doc" becomes "Docs".
                                        if (((PhotoRecoveryImageList)(lstItem).Content).ExtendedDatas.Contains(asSI76SFWFACVCGIVq.IeUisFoksVFdd3NSDS.upuVHIqKkr(137630)))
                                            ((PhotoRecoveryImageList)(lstItem).Content).FilePath = System.IO.Path.GetDirectoryName(((PhotoRecoveryImageList)(lstItem).Content).FilePath);
                                    }
                                    break;
                                }
                            }

                            // No drive matched: warn, select the last entry and stop the whole
                            // walk.
                            if (!lbValidPath)
                            {
                                System.Windows.MessageBox.Show(cResourceManager.LoadString("lngdrivenotexisit"),
                                    Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                                break;
                            }
                            // The drive root of the rewritten path must exist before the file
                            // itself is looked for. A missing root warns through WpfMessageBox,
                            // selects the last entry and stops the walk.
                            String lsRootDir =
                            System.IO.Directory.GetDirectoryRoot(((PhotoRecoveryImageList)(lstItem).Content).FilePath);
                            if (!System.IO.Directory.Exists(lsRootDir))
                            {
                                PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this,
                                    cResourceManager.LoadString("lngdrivenotexisit"),
                                    Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                                break;
                            }
                            // An existing file keeps its path, and the walk continues to the next
                            // image.
                            if (System.IO.File.Exists(((PhotoRecoveryImageList)(lstItem).Content).FilePath))
                            {
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                            }
                            else
                            {
                                try
                                {
                                    if (cGlobal.IsVaultMode)
                                    {
                                        // Vault mode looks for a folder named Max_Folder_ plus the
                                        // file name under vaultedDirPath. For example,
                                        // vaultedDirPath "V:\Vault" and FileName "a.jpg" give
                                        // "V:\Vault\Max_Folder_a.jpg". If that folder exists it
                                        // becomes FilePath and the last entry is selected;
                                        // otherwise FilePath is cleared and the first entry is
                                        // selected.
                                        var path = cGlobal.vaultedDirPath + @"\" + "Max_Folder_" + ((PhotoRecoveryImageList)(lstItem).Content).FileName;
                                        if (System.IO.Directory.Exists(path))
                                        {
                                            ((PhotoRecoveryImageList)(lstItem).Content).FilePath = path;
                                            dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                                        }
                                        else
                                        {
                                            ((PhotoRecoveryImageList)(lstItem).Content).FilePath = "";
                                            dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                        }
                                    }
                                    else
                                    {
                                        // Outside vault mode, an empty path selects the last
                                        // entry. Any other missing path is cleared and selects the
                                        // first entry.
                                        if (((PhotoRecoveryImageList)(lstItem).Content).FilePath == "")
                                        {
                                            dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                                        }
                                        else
                                        {
                                            ((PhotoRecoveryImageList)(lstItem).Content).FilePath = "";
                                            dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // If anything above throws, the item falls back to the default
                                    // save location. It keeps the last entry when it already
                                    // points there; otherwise FilePath is set to that location and
                                    // the first entry is selected.
                                    if (((PhotoRecoveryImageList)(lstItem).Content).FilePath == cGlobal.getSaveLocationFile())
                                    {
                                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[(dtSaveLocationItem.Items.Count - 1)];
                                    }
                                    else
                                    {
                                        ((PhotoRecoveryImageList)(lstItem).Content).FilePath = cGlobal.getSaveLocationFile();
                                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                    }
                                }
                                // Whichever branch ran, a missing file stops the walk after this
                                // one item.
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Static, so the main class passed to the most recently constructed window serves every
        /// instance and every handler here.
        /// </summary>
        private static MainClass MainClassReference = null;
        [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
        public MainWindow(MainClass mainClassReference)
        {
            // InitializeComponent runs before the static reference is stored, so anything it
            // triggers cannot yet reach this window's main class through MainClassReference.
            InitializeComponent();
            MainClassReference = mainClassReference;
            atlMenuItems = new List<System.Windows.Controls.MenuItem>();
            for (var i = 0; i < 130; i++)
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
            // Ticks the select-all box first, then selects every item through the main class.
            MainClassReference.chkSelectAll.IsChecked = true;
            MainClassReference.Select(true);
            return;
        }


        /// <summary>
        /// Previous and Next differ only in m_IsSmaller (true here, false in btnNext_Click). Both
        /// clear the document image binding and swap the thumbnails panel for the magnifier panel.
        /// </summary>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            imgDocument.DataContext = null;
            m_IsSmaller = true;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            imgDocument.DataContext = null;
            m_IsSmaller = false;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Only a selection past the first entry whose DisplayName is "Uncategorized" rebinds
        /// PhotoImageLB to that type's GroupNames and selects its first group. Every selection then
        /// shows both progress bars and reapplies the filter.
        /// </summary>
        private void fileTypeName_SelectionChanged(object sender, RoutedEventArgs e)
        {

            // The index tests come first, so with nothing selected the null SelectedItem is never
            // dereferenced.
            if (PhotoLB.SelectedIndex != -1 && PhotoLB.SelectedIndex != 0 &&
                ((PhotoRecoveryWPF.DataClasses.FileTypess)PhotoLB.SelectedItem).DisplayName ==
                "Uncategorized")
            {
                PhotoImageLB.ItemsSource = ((PhotoRecoveryWPF.DataClasses.FileTypess)PhotoLB.SelectedItem).GroupNames;
                PhotoImageLB.SelectedIndex = 0;
            }


            pbTimeBar.Visibility = Visibility.Visible;
            pbTimeBar2.Visibility = Visibility.Visible;

            ApplyFilterToDataBindings();
        }


        /// <summary>
        /// Drops the static mutex reference, then exits the process at once when
        /// cGlobal.MySystemPID equals this process's ID. Only otherwise does it go on to stop the
        /// running scan, and that step is skipped when cGlobal.mbAppClosing_NothingFoundInQuickScan
        /// is set. Any exception is swallowed, so callers get no sign of failure.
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
                    MainClassReference.StopCurrentScan();
                }
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// True for an empty list; false as soon as one selected image is found. Content of another
        /// type throws from the cast.
        /// </summary>
        public bool AreAllImagesDeselected
        {
            get
            {
                foreach (System.Windows.Controls.ListViewItem lstItem in lvwImageList.Items)
                {
                    if (((PhotoRecoveryImageList)(lstItem).Content).IsSelected)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Gives the inverse of AreAllImagesDeselected, except that any exception, including a
        /// failed cast, is caught and reported as false.
        /// </summary>
        public bool AreAnyRollerImagesSelected()
        {
            try
            {

                foreach (System.Windows.Controls.ListViewItem lstItem in lvwImageList.Items)
                {
                    if (((PhotoRecoveryImageList)(lstItem).Content).IsSelected)
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Finds the ListViewItem under the mouse by walking up the visual tree from
        /// OriginalSource; a click outside any row returns without changes. A fresh three-entry
        /// menu (recover, save, properties) is built on each call and attached to that row, then
        /// the selected-count text is refreshed.
        /// </summary>
        private void ShowImageItemContextMenu(System.Windows.Input.MouseButtonEventArgs e, bool RetValue)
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
            // PreviewMouseLeftButtonDown tunnels before the MenuItem's own click handling, so each
            // handler acts when the button is pressed.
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

            // Vault mode shows cGlobal.TotalNoofRecoverImage; otherwise TotalImageCount() supplies
            // the number.
            if (cGlobal.IsVaultMode)
            {
                MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            }
        }

        /// <summary>
        /// Reads the item from e.Source's DataContext, and a null context does nothing. Gates run
        /// in order: an expired registration shows the purchase popup, an already recovered item
        /// (IsSucess) is shown, and only then is the item recovered. A non-null context of another
        /// type throws from the cast.
        /// </summary>
        private void RecoverImageFromSource(System.Windows.Input.MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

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
        /// Any CountDown other than 59 returns silently, so from here PhotoDetails is only entered
        /// on its dialog branch.
        /// </summary>
        private void ShowImageDetailsFromSource(System.Windows.Input.MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            if (cGlobal.CountDown != 59)
                return;
            PhotoDetails((PhotoRecoveryImageList)dataContext);
        }

        /// <summary>
        /// Saving needs a registered, unexpired copy; otherwise the purchase popup shows and
        /// nothing is written. A true result from FolderDialogBox means path now holds the chosen
        /// folder.
        /// </summary>
        private void SaveImageToSelectedFolder(System.Windows.Input.MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }

            // The dialog is seeded with the default save location followed by the string this call
            // returns.
            string path = cGlobal.getSaveLocationFile() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710);
            if (MainWindowReference.FolderDialogBox(ref path))
            {
                PhotoRecoveryImageList imageItem = (PhotoRecoveryImageList)dataContext;
                if (imageItem.FileName != "")
                {
                    _ = imageItem.ImageData;
                    // The success text is the resource format filled with a count of 1, since one
                    // image is saved.
                    string successMessage = string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1));
                    string quote = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122);
                    try
                    {
                        // The target file is the chosen folder, the same appended string and the
                        // item's FileName.
                        path = path + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710) + imageItem.FileName;
                        // The undelete engine is tried first, and a return of 1 counts as success.
                        // Any other value falls back to writing imageBytes to the same path; only
                        // a failed write shows the error naming the quoted file.
                        if (Undelete_RecoverFile(mUndelete, (uint)imageItem.PhotoID, path.ToCharArray()) == 1)
                        {
                            PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else if (FileWriter.WriteAllBytes(path, imageItem.imageBytes))
                        {
                            PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), quote + imageItem.FileName + quote), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand, false, "");
                        }
                    }
                    catch (Exception)
                    {
                        // After an exception, the bytes go to the same path in the chosen folder.
                        if (FileWriter.WriteAllBytes(path, imageItem.imageBytes))
                        {
                            PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), quote + imageItem.FileName + quote), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand, false, "");
                        }
                    }
                }
                // The count refresh runs for any confirmed dialog, even when FileName is empty and
                // nothing was saved.
                if (cGlobal.IsVaultMode)
                {
                    MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            // Runs whether or not the dialog was confirmed. At this point path is the seeded
            // default, the chosen folder, or the full file path when a save was attempted.
            cGlobal.DeleteDirectoriesIfEmpty(path);
        }

        /// <summary>
        /// Unlike RecoverImageFromSource, this reads the DataContext of OriginalSource, the
        /// innermost element hit. It also adds a first gate: any CountDown other than 59 shows the
        /// recover-success nag instead of recovering.
        /// </summary>
        private void RecoverImageFromOriginalSource(System.Windows.Input.MouseButtonEventArgs e)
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
        /// Applies the same gates as RecoverImageFromOriginalSource, but an item with a PhotoID of
        /// zero or below is ignored before any popup. The cast in the guard throws if DataContext
        /// holds another type.
        /// </summary>
        private void RecoverFoundImageFromOriginalSource(System.Windows.Input.MouseButtonEventArgs e)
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
