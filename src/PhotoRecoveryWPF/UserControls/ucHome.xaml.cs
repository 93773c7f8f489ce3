/*
 * The home screen's code-behind sets its localized texts, keeps the chosen scan mode and hosts the
 * drive list for the chosen tab. Picking quick or deep scan writes
 * cProgramVariableMethods.scanType and swaps the texts' colours and the two images. Each tab
 * change goes through TabSelectionChange, which tells the single shared UC_Drive which kind of
 * drive to show and then moves it into that tab. Index 0 also recounts ready CD and removable
 * drives and enables or disables those tabs. The other indexes rely on those counts and fall back
 * to the hard-drive tab when they find nothing to show.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.Windows.Media.Imaging;
using System.IO;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses;
using System.Windows.Input;
using System.Diagnostics;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for ucHome.xaml
    /// </summary>
    public partial class ucHome : UserControl
    {
        /// <summary>
        /// One drive-list control shared by all tabs. It is created in the constructor after the
        /// initial scan-mode setup, and each tab change moves it from tab to tab.
        /// </summary>
        private UC_Drive uc_drive;


        public ucHome()
        {
            try
            {
                // Must run first, because every named control used below is created by
                // InitializeComponent.
                InitializeComponent();
                f_SetIntializationText();
                chkQuick.IsChecked = true;
                // Copies the stored cGlobal.ScanType into cProgramVariableMethods.scanType. Any
                // value other than Quick or Deep leaves that field as it was.
                ScanTypeChanged(cGlobal.ScanType);
                // A stored Deep switches the check box, texts and images to deep mode too, as a
                // press on its image does, so the UI shows the scan that will run.
                if (cGlobal.ScanType == cEnums.ScanType.Deep)
                    imgDeepScan_MouseLeftButtonUp(null, null);
                uc_drive = new UC_Drive();
                // Sets only a top margin of 1 on the footer panel inside this screen.
                ucFooterreg.pnlFootrRecovrPhoto.Margin = new Thickness(0,+1,0,0); 
            }
            catch (Exception ex)
            {
                // Logs the control's ToString plus the message. The control stays on screen even
                // if setup stopped partway.
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }

        }

        /// <summary>
        /// Fills the tab headers, welcome texts, scan-mode labels and search button from the string
        /// resources. If one lookup throws, the later ones are skipped and the error is logged.
        /// </summary>
        private void f_SetIntializationText()
        {
            try
            {
                tabHardDrive.Header = cResourceManager.LoadString("sHardDrives");
                tbWelcomeMsg.Text = cResourceManager.LoadString("sWelcomeMessage");
                RunWelcome.Text = cResourceManager.LoadString("sWelcome");
                tabCDDrive.Header = cResourceManager.LoadString("sCDDvd");
                tabRemovable.Header = cResourceManager.LoadString("sRemovableDrives") ;
                tbQuickScan.Text = cResourceManager.LoadString("sQuickScan");
                tbDeepScan.Text = cResourceManager.LoadString("sDeepScan");
                // The search button's label is shown in upper case whatever the resource holds.
                btnSearchPhoto.Content = cResourceManager.LoadString("sSearch").ToUpper();
                // Clearing first keeps the link text from growing if this method runs more than
                // once.
                hyperlink.Inlines.Clear();
                hyperlink.Inlines.Add(cResourceManager.LoadString("sLearnMore"));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("UCHome.f_SetIntializationText->Caller:" + ex.Message);
            }
        }

        /// <summary>
        /// Counts drives that are removable and ready. The type is matched by name, so
        /// cEnums.AllDriveType.Removable must be spelled like DriveType.Removable. For example, two
        /// ready USB sticks and one not-ready card reader give 2.
        /// </summary>
        public int RemovableCount()
        {
            int i = 0;
            try
            {
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType.ToString() == cEnums.AllDriveType.Removable.ToString() && d.IsReady == true)
                    {
                        i++;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure while listing drives reports 0 rather than a partial count, so the
                // removable tab is disabled.
                i = 0;
            }
            return i;
        }

        /// <summary>
        /// Same rule as RemovableCount, matched against the CDRom name. A tray with no disc is not
        /// ready and is not counted.
        /// </summary>
        private int f_CDROMCount()
        {
            int i = 0;
            try
            {
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType.ToString() == cEnums.AllDriveType.CDRom.ToString() && d.IsReady == true)
                    {
                        i++;
                    }
                }

            }
            catch (Exception ex)
            {
                i = 0;
            }
            return i;
        }


        /// <summary>
        /// Takes the tab index as text: "0" hard drives, "1" removable, "2" partitions, "3" CD/DVD.
        /// Any other value, such as "-1" when nothing is selected, does nothing.
        /// </summary>
        public void TabSelectionChange(string id)
        {
            try
            {
                switch (id)
                {
                    case "0":
                        try
                        {
                            cGlobal.selectedDriveType = DriveType.Fixed;
                            uc_drive.f_CheckDriveType(DriveType.Fixed.ToString());
                            if (uc_drive.DriveCount != 0)
                            {
                                // A WPF element can have only one parent, so uc_drive is detached
                                // from every other tab before being placed here.
                                tabHardDrive.Content = null;
                                tabPartitions.Content = null;
                                tabRemovable.Content = null;
                                tabCDDrive.Content = null;
                                uc_drive.UControlType = cEnums.AllDriveType.HardDrive.ToString();
                                tabHardDrive.Content = uc_drive;
                            }
                            // Drive counts are only refreshed when this case runs. Cases "1" and
                            // "3" use the counts stored from the last time this case ran.
                            cProgramVariableMethods.TotalCDROMCount = this.f_CDROMCount();
                            // Tabs with no ready drive are disabled so they can't be picked.
                            if (cProgramVariableMethods.TotalCDROMCount > 0)
                            {
                                tabCDDrive.IsEnabled = true;
                            }
                            else
                            {
                                tabCDDrive.IsEnabled = false;
                            }
                            cProgramVariableMethods.TotalREMOVABLECount = this.RemovableCount();
                            if (cProgramVariableMethods.TotalREMOVABLECount > 0)
                            {
                                tabRemovable.IsEnabled = true;
                            }
                            else
                            {
                                tabRemovable.IsEnabled = false;
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        break;
                    case "3":
                        try
                        {
                            cGlobal.selectedDriveType = DriveType.CDRom;
                            uc_drive.f_CheckDriveType(DriveType.CDRom.ToString());
                            // Uses the CD count saved by case "0", not a fresh count.
                            if (cProgramVariableMethods.TotalCDROMCount > 0)
                            {
                                tabCDDrive.Content = null;
                                tabHardDrive.Content = null;
                                tabPartitions.Content = null;
                                tabRemovable.Content = null;
                                uc_drive.UControlType = cEnums.AllDriveType.CDRom.ToString();
                                tabCDDrive.Content = uc_drive;
                            }
                            else
                            {
                                // With nothing to show, selecting the hard-drive tab raises
                                // SelectionChanged again, which runs case "0" and rehosts the list
                                // there.
                                tabHardDrive.IsSelected = true;
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        break;
                    case "1":
                        try
                        {
                            uc_drive.f_CheckDriveType(DriveType.Removable.ToString());
                            cGlobal.selectedDriveType = DriveType.Removable;
                            // The removable count also comes from the last run of case "0".
                            if (cProgramVariableMethods.TotalREMOVABLECount > 0)
                            {
                                tabHardDrive.Content = null;
                                tabPartitions.Content = null;
                                tabCDDrive.Content = null;
                                uc_drive.UControlType = cEnums.AllDriveType.Removable.ToString();
                                tabRemovable.Content = uc_drive;
                            }
                            else
                            {
                                tabHardDrive.IsSelected = true;
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        break;
                    case "2":
                        try
                        {
                            // The engine lists the partitions (cGlobal.Partitionlist).
                            MainWindow.MainWindowReference.f_OpenUndelete();
                            uc_drive.f_CheckDriveType("Partition");
                            // Unknown stands for the partition view in cGlobal.selectedDriveType.
                            cGlobal.selectedDriveType = DriveType.Unknown;
                            // The hard-drive tab is the fallback when no partition was listed.
                            if (cGlobal.Partitionlist.Count > 0)
                            {
                                tabHardDrive.Content = null;
                                tabRemovable.Content = null;
                                tabCDDrive.Content = null;
                                uc_drive.UControlType = cEnums.AllDriveType.Partitions.ToString();
                                tabPartitions.Content = uc_drive;
                               
                            }
                            else
                            {
                                tabHardDrive.IsSelected = true;
                            }

                        }
                        catch (Exception ex)
                        {

                        }
                        break;
                   
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("UcHome.TabSelectionChange->Caller:" + ex.Message);
            }
        }

        /// <summary>
        /// Only Quick and Deep are copied into cProgramVariableMethods.scanType. It changes no
        /// checkbox, text or image; the click handlers do that.
        /// </summary>
        public void ScanTypeChanged(cEnums.ScanType id)
        {
            try
            {
                switch (id)
                {
                    case cEnums.ScanType.Quick:
                        cProgramVariableMethods.scanType = cEnums.ScanType.Quick;
                        break;
                    case cEnums.ScanType.Deep:
                        cProgramVariableMethods.scanType = cEnums.ScanType.Deep;
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(" UcHome.ScanTypeChanged->Caller:" + ex.Message);
            }
        }

        private void tbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a routed event; marking it handled stops it bubbling to
                // parent elements.
                e.Handled = true;
                string tabIndex = "0";
                // The index string feeds the switch in TabSelectionChange.
                tabIndex = tbMain.SelectedIndex.ToString();
                this.TabSelectionChange(tabIndex);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Selects quick scan. The quick label turns dark grey (#404040) and the deep label mid
        /// grey (#808080). The two image files are swapped between the images, so the same file
        /// always marks the selected option.
        /// </summary>
        private void imgQuickScan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                chkQuick.IsChecked = true;
                tbQuickScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#404040");
                tbDeepScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#808080");
                cProgramVariableMethods.scanType = cEnums.ScanType.Quick;
                imgQuickScan.Source = new BitmapImage(new Uri(@"/Resources/Images/QSCANNOW.png", UriKind.Relative));
                imgDeepScan.Source = new BitmapImage(new Uri(@"/Resources/Images/DSCAN_SELECT.PNG", UriKind.Relative));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Same result as a click on the quick-scan image, so the label and the image act as one
        /// control.
        /// </summary>
        private void tbQuickScan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                chkQuick.IsChecked = true;
                cProgramVariableMethods.scanType = cEnums.ScanType.Quick;
                tbQuickScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#404040");
                tbDeepScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#808080");
                imgQuickScan.Source = new BitmapImage(new Uri(@"/Resources/Images/QSCANNOW.png", UriKind.Relative));
                imgDeepScan.Source = new BitmapImage(new Uri(@"/Resources/Images/DSCAN_SELECT.PNG", UriKind.Relative));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Mirror of the quick-scan handler: it unchecks chkQuick, darkens the deep label and gives
        /// the deep image the file the selected option uses. The constructor also calls it with
        /// null arguments to restore a stored Deep choice, so it must not read sender or e.
        /// </summary>
        private void imgDeepScan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                chkQuick.IsChecked = false;
                tbDeepScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#404040");
                tbQuickScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#808080");
                cProgramVariableMethods.scanType = cEnums.ScanType.Deep;
                imgQuickScan.Source = new BitmapImage(new Uri(@"/Resources/Images/DSCAN_SELECT.PNG", UriKind.Relative));
                imgDeepScan.Source = new BitmapImage(new Uri(@"/Resources/Images/QSCANNOW.png", UriKind.Relative));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Same result as a click on the deep-scan image.
        /// </summary>
        private void tbDeepScan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                chkQuick.IsChecked = false;
                cProgramVariableMethods.scanType = cEnums.ScanType.Deep;
                tbDeepScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#404040");
                tbQuickScan.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#808080");
                imgQuickScan.Source = new BitmapImage(new Uri(@"/Resources/Images/DSCAN_SELECT.PNG", UriKind.Relative));
                imgDeepScan.Source = new BitmapImage(new Uri(@"/Resources/Images/QSCANNOW.png", UriKind.Relative));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} : {1}", this, ex.Message));
            }
        }

        private void gdmain_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void hyperlink_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Pressing the deep-scan label opens a fixed web address through the shell.
        /// UseShellExecute is needed for the system to open a URL as a document. The button-up
        /// handler then selects deep scan as usual.
        /// </summary>
        private void tbDeepScan_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(new ProcessStartInfo("http://www.youtube.com/watch?v=U31OKS4VgCM") { UseShellExecute = true });
        }
    }
}
