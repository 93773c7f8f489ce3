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

        public static MainWindow MainWindowReference;
        public List<System.Windows.Controls.MenuItem> atlMenuItems = null;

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

        private MainWindow_Methods vMainWindow_Methods = null;
        private cFireVault_Undelete_7_1 mUndelete = null;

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

        public void PhotoDetails(PhotoRecoveryImageList photoRecoveryImageList)
        {
            // The properties dialog opens only while CountDown equals exactly 59. Any other value
            // shows the recover-success nag instead.
            if (cGlobal.CountDown == 59)
            {
                PhotoPropertyControl popupPhotoProperty = new PhotoPropertyControl(this, photoRecoveryImageList);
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

        public void CheckIfAnyExpiredDocs()
        {
            // Stops at the first item in each list whose popup was shown. The second list is still
            // checked, so at most two popups appear.
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwDocumentImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwArchivalImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }
        public void CheckIfAnyExpiredEmails()
        {
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwEmailImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
            foreach (System.Windows.Controls.ListViewItem item in MainWindow.MainClassReference.lvwEmailArchivalImageList.Items)
            {
                if (item.Content is PhotoRecoveryImageList photoRecoveryImageList)
                {
                    if (ShowExpiredPopup(photoRecoveryImageList))
                        break;
                }
            }
        }


        /// <summary>
        /// Looks at the selected rows in list order and resolves the save location from the first
        /// one that has a usable FilePath; every branch that handles such a row ends in a break, so
        /// later selected rows are not examined. It returns false only when the first selected row
        /// reached has an empty FileName and no save location is chosen.
        /// </summary>
        private bool IsValidAlternateFolder()
        {
            // Every item's Content is cast to PhotoRecoveryImageList, so a row holding anything
            // else throws InvalidCastException here.
            foreach (System.Windows.Controls.ListViewItem lstItem in this.lvwImageList.Items)
            {
                if (!((PhotoRecoveryImageList)lstItem.Content).IsSelected)
                    continue;

                // An empty FileName ends the scan at once; the result then depends only on whether
                // a save location entry is selected.
                if (((PhotoRecoveryImageList)lstItem.Content).FileName == "")
                    return dtSaveLocationItem.SelectedItem != null;

                // Rows with no FilePath, or one of only whitespace, give no location to check and
                // are passed over.
                if (((PhotoRecoveryImageList)lstItem.Content).FilePath == null
                    || ((PhotoRecoveryImageList)lstItem.Content).FilePath.Trim() == "") continue;
                // An existing folder picks the last save-location entry but does not break, so the
                // loop goes on to the next selected row.
                if (System.IO.Directory.Exists(((PhotoRecoveryImageList)lstItem.Content).FilePath))
                {
                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                }
                else
                {
                    bool lbValidPath = false;

                    // Looks for the scanned drive whose DeviceName starts this path. A match turns
                    // the path into one relative to that drive.
                    foreach (DriveInfo lstDrive in cGlobal.CurrentScanDrives)
                    {
                        if (((PhotoRecoveryImageList)lstItem.Content).FilePath == null) continue;
                        if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(lstDrive.DeviceName))
                        {
                            // Paths that start with the volume label, or that lie inside the vault
                            // folder, are already in the form used below and are left as they are.
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(lstDrive.VolumeLabel))
                            {
                                continue;
                            }
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath.StartsWith(cGlobal.VaultedLocationFullPath, StringComparison.InvariantCultureIgnoreCase)) continue;
                            lbValidPath = true;
                            // The number of characters cut depends on the label. With no label,
                            // the DeviceName length is cut. With a label, the label's length is
                            // cut, even though the match above was made on DeviceName. Example:
                            // with a 3-character prefix, "D:\Pics\a.jpg" becomes "Pics\a.jpg".
                            if (lstDrive.VolumeLabel == null || lstDrive.VolumeLabel == "")
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath =
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath.Remove(0,
                                lstDrive.DeviceName.Length);
                            else
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath =
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath.Remove(0,
                                lstDrive.VolumeLabel.Length);
                            // In vault mode, entries whose ExtendedDatas carry the marker keep
                            // only their directory part, so a file path becomes its parent folder.
                            if (cGlobal.IsVaultMode)
                            {
                                if (((PhotoRecoveryImageList)lstItem.Content).ExtendedDatas.Contains(asSI76SFWFACVCGIVq.IeUisFoksVFdd3NSDS.upuVHIqKkr(137630)))
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = System.IO.Path.GetDirectoryName(((PhotoRecoveryImageList)lstItem.Content).FilePath);
                            }
                            break;
                        }
                    }

                    // No scanned drive matched. The user is warned, the last entry is selected,
                    // and no other rows are checked.
                    if (!lbValidPath)
                    {
                        System.Windows.MessageBox.Show(cResourceManager.LoadString("lngdrivenotexisit"),
                            Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                        break;
                    }
                    // GetDirectoryRoot throws on an empty or invalid path. Nothing here catches
                    // that, so the exception reaches the caller.
                    String lsRootDir =
                    System.IO.Directory.GetDirectoryRoot(((PhotoRecoveryImageList)lstItem.Content).FilePath);
                    if (!System.IO.Directory.Exists(lsRootDir))
                    {
                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show((Window)this,
                            cResourceManager.LoadString("lngdrivenotexisit"),
                            Strings.FOLDER_NOT_FOUND_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                        break;
                    }
                    // A path that names an existing file keeps the last entry selected.
                    if (System.IO.File.Exists(((PhotoRecoveryImageList)lstItem.Content).FilePath))
                    {
                        dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                    }
                    else
                    {
                        try
                        {
                            // In vault mode, the fallback folder is vaultedDirPath plus
                            // "\Max_Folder_" plus FileName. If that folder exists, it becomes the
                            // path and the last entry is selected. Otherwise the path is cleared
                            // and the first entry is selected.
                            if (cGlobal.IsVaultMode)
                            {
                                var path = cGlobal.vaultedDirPath + @"\" + "Max_Folder_" + ((PhotoRecoveryImageList)lstItem.Content).FileName;
                                if (System.IO.Directory.Exists(path))
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = path;
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                                }
                                else
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = "";
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                }
                            }
                            else
                            {
                                // Outside vault mode, a path that is already empty selects the
                                // last entry. Any other missing path is cleared and moves the
                                // selection to the first entry.
                                if (((PhotoRecoveryImageList)lstItem.Content).FilePath == "")
                                {
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                                }
                                else
                                {
                                    ((PhotoRecoveryImageList)lstItem.Content).FilePath = "";
                                    dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // If the lookup throws, the item falls back to the default save
                            // location. The first entry is selected only when that changes the
                            // path.
                            if (((PhotoRecoveryImageList)lstItem.Content).FilePath == cGlobal.getSaveLocationFile())
                            {
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[dtSaveLocationItem.Items.Count - 1];
                            }
                            else
                            {
                                ((PhotoRecoveryImageList)lstItem.Content).FilePath = cGlobal.getSaveLocationFile();
                                dtSaveLocationItem.SelectedItem = dtSaveLocationItem.Items[0];
                            }
                        }
                        break;
                    }
                }
            }
            return true;
        }

        private static MainClass MainClassReference = null;

        public MainWindow(MainClass mainClassReference)
        {
            InitializeComponent();
            MainClassReference = mainClassReference;
            atlMenuItems = new List<System.Windows.Controls.MenuItem>();
            // Fills atlMenuItems with 130 empty MenuItem objects up front, so index-based access
            // into the list works from the start.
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
            // The cast throws InvalidCastException when the source is not a MenuItem. The state
            // argument is ignored, and this always selects all.
            _ = (System.Windows.Controls.MenuItem)e.Source;
            MainClassReference.chkSelectAll.IsChecked = true;
            MainClassReference.Select(true);
            return;
        }


        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            imgDocument.DataContext = null;
            m_IsSmaller = true;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Clears the preview on the shared MainClass window as well as on this one.
            MainWindow.MainClassReference.imgDocument.DataContext = null;
            imgDocument.DataContext = null;
            m_IsSmaller = false;
            pnlMagnifier.Visibility = Visibility.Visible;
            pnlThumbnailsView.Visibility = Visibility.Collapsed;
        }

        private void fileTypeName_SelectionChanged(object sender, RoutedEventArgs e)
        {

            // Index 0 and "no selection" are excluded. Only the "Uncategorized" type replaces the
            // sub-list, and that sub-list is reset to its first group.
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

        public void CloseApplication()
        {
            try
            {
                if (SingleInstanceMutex != null)
                {
                    SingleInstanceMutex = null;
                }

                // Environment.Exit does not return, so when the PIDs match, the scan is never
                // stopped from here. Any exception during shutdown is swallowed.
                if (cGlobal.MySystemPID == System.Diagnostics.Process.GetCurrentProcess().Id)
                {
                    Environment.Exit(0);
                }

                // The scan is stopped only when the quick scan did not end with nothing found.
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

        public bool AreAllImagesDeselected
        {
            get
            {
                // The unchecked cast throws for any row whose Content is not a
                // PhotoRecoveryImageList. The method below turns such errors into false instead.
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
        /// Returns true on the first selected row. It returns false for an empty list and also when
        /// any exception is thrown.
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

        private void ShowImageItemContextMenu(MouseButtonEventArgs e, bool RetValue)
        {
            DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
            // Climbs the visual tree from the clicked element to its ListViewItem. A click outside
            // any row ends at null, and no menu is built.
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
            // Both branches set the same icon, state and colour.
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

            // In vault mode, the counter shows the number of recovered images instead of the count
            // from TotalImageCount.
            if (cGlobal.IsVaultMode)
            {
                MainWindow.MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                MainWindow.MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
            }
        }

        private void RecoverImageFromSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            // An expired licence blocks recovery before the item's own state is checked.
            if (cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }
            // An item that was already recovered is shown again rather than recovered a second
            // time.
            if (((PhotoRecoveryImageList)dataContext).IsSucess)
            {
                ShowRecoveredImage((PhotoRecoveryImageList)dataContext);
                return;
            }
            RecoverSingleImage((PhotoRecoveryImageList)dataContext);
        }

        private void ShowImageDetailsFromSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            // Details open only while CountDown is 59. Otherwise this returns without any prompt.
            if (cGlobal.CountDown != 59)
                return;
            PhotoDetails((PhotoRecoveryImageList)dataContext);
        }

        private void SaveImageToSelectedFolder(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.Source).DataContext;
            if (dataContext == null)
                return;

            // Saving to a chosen folder needs a copy that is registered and not expired.
            if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
            {
                PurchaseNowPopup_Nag();
                return;
            }

            string path = cGlobal.getSaveLocationFile() + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710);
            // The dialog starts at the default save location. On Yes it replaces path with the
            // folder the user picked. Otherwise path stays as it was.
            if (MainWindow.MainWindowReference.FolderDialogBox(ref path))
            {
                PhotoRecoveryImageList imageItem = (PhotoRecoveryImageList)dataContext;
                if (imageItem.FileName != "")
                {
                    // The getter is read only for its side effect; its value is discarded.
                    _ = imageItem.ImageData;
                    string successMessage = string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50046)), Convert.ToString(1));
                    string quote = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50122);
                    try
                    {
                        path = path + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3710) + imageItem.FileName;
                        // The native undelete is tried first and succeeds only when it returns 1.
                        // If it fails, the item's in-memory bytes are written to the same path.
                        if (Undelete_RecoverFile(mUndelete, (uint)imageItem.PhotoID, path.ToCharArray()) == 1)
                        {
                            WpfMessageBox.Show((Window)this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else if (asSI76SFWFACVCGIVq.IeUisFoksVFdd3NSDS.mumQJJyWjt(path, imageItem.imageBytes))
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
                        // After an exception, the bytes are written to the bare FileName. Being a
                        // relative path, this resolves against the process's current directory.
                        if (asSI76SFWFACVCGIVq.IeUisFoksVFdd3NSDS.mumQJJyWjt(imageItem.FileName, imageItem.imageBytes))
                        {
                            WpfMessageBox.Show((Window)this, successMessage, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        }
                        else
                        {
                            WpfMessageBox.Show((Window)this, string.Format(cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50078)), quote + imageItem.FileName + quote), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Hand, false, "");
                        }
                    }
                }
                if (cGlobal.IsVaultMode)
                {
                    MainWindow.MainClassReference.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    MainWindow.MainClassReference.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            // This runs whether or not the dialog was accepted, so it may be handed the default
            // location.
            cGlobal.DeleteDirectoriesIfEmpty(path);
        }

        private void RecoverImageFromOriginalSource(MouseButtonEventArgs e)
        {
            // OriginalSource is the element actually hit, not the element the handler is attached
            // to, so its DataContext is the item under the pointer.
            object dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
            if (dataContext == null)
                return;

            // The CountDown gate comes before the licence check, so while CountDown is not 59 only
            // the nag appears.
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

        private void RecoverFoundImageFromOriginalSource(MouseButtonEventArgs e)
        {
            object dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
            // Items with a PhotoID of zero or less are ignored, because the native undelete works
            // by ID.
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
