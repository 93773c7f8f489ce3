/*
 * Shows a notice window when a device is connected, listing every ready removable drive as a radio
 * button and filling the footer with text and a link that depend on the registration state.
 * SetLanguage builds the whole view once, from the constructor, and leaves the chosen drive in the
 * static SelectedDrive and SelectedName. The Loaded handler pins the window to the bottom-right
 * corner of the work area. The search button passes the chosen drive to the main window, which
 * starts a scan, and the link image sends the user to registration.
 */
using PhotoRecovery.Forms;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for FlashDriveNotificationTray.xaml
    /// </summary>
    public partial class FlashDriveNotificationTray : Window, IDisposable
    {
        /// <summary>
        /// Snapshot of the machine's drives, taken once when the window is built; drives plugged in
        /// later do not appear until a new window is created.
        /// </summary>
        DriveInfo[] AllDriveInfo;
        /// <summary>
        /// Static, so the selection is shared by every instance and stays set after the window
        /// closes; btnSearchPhoto_Click reads it from here.
        /// </summary>
        public static string SelectedDrive = string.Empty;
        public static string SelectedName = string.Empty;

        public FlashDriveNotificationTray()
        {
            try
            {
                // InitializeComponent must run first because SetLanguage writes to the named XAML
                // elements it creates; if either call throws, the error is logged and the window
                // still exists, possibly only partly filled.
                this.InitializeComponent();
                SetLanguage();
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(string.Format(PhotoRecoveryWPF.DataClasses.Helper.eMessages.ExceptionInXAMLFile, this, ex.Message));
            }
        }

        private void SetLanguage()
        {
            try
            {
                // Counts the drives listed, which later chooses between the one-device and
                // many-device layouts.
                int loop = 0;
                // Joins three texts with " - ": the device-connected text, the caption and the OS
                // version name.
                tbCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("DeviceConnected") + " - " + PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Caption") + " - " + PhotoRecoveryWPF.DataClasses.Helper.Utility.cOSVersionInfo.Name;
                int i = 1;

                try
                {
                    AllDriveInfo = DriveInfo.GetDrives();

                    // For an unregistered user the else branch below overwrites the caption and
                    // message set here and in the expired block, so what these two blocks leave in
                    // effect is mainly the visible hyperlink, the font sizes and the link text.
                    if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered == false && PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired == false)
                    {
                        tbFooterCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Limitation");
                        tbFooterMsg.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FreeMessageInTray");
                        tbHyperlink.Visibility = Visibility.Visible;
                        tbFooterMsg.FontSize = 11;
                        tbHyperlink.FontSize = 10.5;
                        hyperlink.Inlines.Clear();
                        hyperlink.Inlines.Add(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("BuyNow"));
                        
                    }
                    if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired == true)
                    {
                        tbFooterCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Expired");
                        tbFooterMsg.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ExpireMessageInTray");
                        tbHyperlink.Visibility = Visibility.Visible;
                        tbFooterMsg.FontSize = 11;
                        tbHyperlink.FontSize = 10.5;
                        hyperlink.Inlines.Clear();
                        hyperlink.Inlines.Add(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("RenewNow"));
                        
                    }
                    
                    // A registered user gets the purchased message and a hidden link, even if the
                    // expired block above has just run.
                    if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered == true)
                    {
                        tbFooterCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Registered");
                        tbFooterMsg.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("PurchasedMessageInTray");
                        tbFooterMsg.Width = 280;
                        tbHyperlink.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        tbFooterMsg.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FreeMessageInTray");
                        tbFooterCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Free");
                        if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired == true)
                        {
                            tbFooterCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Expired");
                            // The expired message is a format string, filled here with the global
                            // TotalNoofRecoverImage count.
                            tbFooterMsg.Text = string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ExpireMessageInTray"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.TotalNoofRecoverImage);
                        }
                    }
                    foreach (var driveInfo in AllDriveInfo)
                    {
                        string dType = driveInfo.DriveType.ToString();

                        // IsReady is checked first because reading VolumeLabel on a drive that is
                        // not ready throws an IOException.
                        if (dType == "Removable" && driveInfo.IsReady == true)
                        {
                            RadioButton button = new RadioButton();
                            // The label is shown as the volume label followed by the root in
                            // brackets, e.g. "PHOTOS (E:\)"; a drive with no label shows as "
                            // (E:\)".
                            button.Content = ((string)driveInfo.VolumeLabel).ToString() + " (" + driveInfo.Name + ")";
                            button.IsChecked = (i == 0 ? true : false);
                            RadioButton r2 = button;
                            loop++;
                            r2.HorizontalAlignment = HorizontalAlignment.Left;
                            r2.VerticalAlignment = VerticalAlignment.Top;

                            // Overwritten on every matching drive, so after the loop it holds the
                            // last drive listed, which is also the one preselected and shown in
                            // tbName.
                            SelectedDrive = driveInfo.Name;
                            // Copies the button's Tag (the drive root) and its text into the
                            // static selection whenever a button becomes checked; a button without
                            // a Tag is ignored.
                            button.Checked += (sender, args) =>
                            {
                                try
                                {
                                    if ((sender as RadioButton).Tag != null)
                                    {
                                        SelectedDrive = (sender as RadioButton).Tag.ToString();
                                        SelectedName = (sender as RadioButton).Content.ToString();
                                    }
                                }
                                catch (Exception)
                                {}
                            };
                            r2.GroupName = "buttonGroup";
                            r2.FontSize = 10;
                            r2.FontWeight = FontWeights.SemiBold;
                            button.Unchecked += (sender, args) =>
                            {
                            };
                            // The Tag has to be set before IsChecked is set to true below, because
                            // setting it raises Checked and the handler reads the Tag.
                            r2.Tag = driveInfo.Name;
                            r2.Margin = new Thickness(5, 0, 0, 11);
                            // tbName is the label of the one-device layout; it ends up naming the
                            // last drive listed.
                            tbName.Text = ((string)driveInfo.VolumeLabel).ToString() + " (" + driveInfo.Name + ")";
                            tbName.Tag = driveInfo.Name;
                            r2.IsChecked = true;
                            SelectedName = ((string)driveInfo.VolumeLabel).ToString() + " (" + driveInfo.Name + ")";
                            spMultipleDevice.Children.Add(r2);
                            i++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format(PhotoRecoveryWPF.DataClasses.Helper.eMessages.ExceptionInNotificationTray, this, ex.Message));                    
                }

                // Exactly one drive gives the single-device panel; zero or several drives fall to
                // the else branch and show the radio list.
                if (loop == 1)
                {
                    spMultipleDevice.Visibility = Visibility.Hidden;
                    spOneDevice.Visibility = Visibility.Visible;

                    spMultipleDevice.Visibility = Visibility.Hidden;
                    tbMultipleCaption.Visibility = Visibility.Hidden;
                    tbDeviceConnectedMessage.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("DeviceConnectedMessageForOne");

                    tbDeviceConnectedMessage.Margin = new Thickness(0, -10, 0, 0);
                    gdFooterPart.Margin = new Thickness(15, 10, 0, 0);
                }
                else
                {
                    tbDeviceConnectedMessage.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("DeviceConnectedMessage");

                    tbMultipleCaption.Visibility = Visibility.Visible;
                    // The prompt is formatted with the drive count, e.g. two drives put "2" into
                    // the SelectYourDeviceMessage text.
                    tbMultipleCaption.Text = string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("SelectYourDeviceMessage"), loop.ToString());

                    spMultipleDevice.Visibility = Visibility.Visible;
                    spOneDevice.Visibility = Visibility.Hidden;
                    
                    tbDeviceConnectedMessage.Margin = new Thickness(0, 10, 0, 0);
                    gdFooterPart.Margin = new Thickness(15, 15, 0, 0);
                }
                tbNewDeviceConnected.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NewDevice");
                btnSearchPhoto.Content = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("SearchDevicePhoto"); 

              }
            catch (Exception ex)
            { PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(String.Format(PhotoRecoveryWPF.DataClasses.Helper.eMessages.ExceptionInNotificationTray, this, ex.Message)); }
        }


        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Places the window one pixel inside the bottom-right corner of the work area, which
        /// excludes the taskbar.
        /// </summary>
        private void FlashDriveNotificationTray_Loaded(object sender, RoutedEventArgs e)
        {
            Rect workingArea = SystemParameters.WorkArea;

            // With a work area at (0,0) of 1920×1040 and a 300×200 window, Top = 1040 − 200 + 0 −
            // 1 = 839 and Left = 1920 − 300 + 0 − 1 = 1619.
            this.Top = workingArea.Height - this.Height + workingArea.Top - 1;
            this.Left = workingArea.Width - this.Width + workingArea.Left - 1;

            this.Topmost = true;
        }
        
        private void CloseTray_MouseClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();            
        }

        /// <summary>
        /// An unregistered, unexpired user gets the free-tray buy link and an expired user gets the
        /// renew link; in every case Reg_Click then opens registration on the main window.
        /// </summary>
        private void Image_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered == false && PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired == false)
                {
                    PhotoRecoveryWPF.MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Free_Notification_Tray_Hyperlink", null);
                }
                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired == true)
                {
                    PhotoRecoveryWPF.MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Expired_Notification_Tray_Hyperlink", null);
                }
                PhotoRecoveryWPF.MainWindow.MainWindowReference.Reg_Click(null, null);                
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("NotificationTray.ChangeColor :" + ex.Message);
            }
        }

        /// <summary>
        /// Hands the current static selection to the main window and starts a scan of that drive.
        /// </summary>
        private void btnSearchPhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PhotoRecoveryWPF.cProgramVariableMethods.driveName = SelectedDrive;
                PhotoRecoveryWPF.cProgramVariableMethods.SelectedDriveName = SelectedName;
                // The notice lists removable drives only (StartScanPR refuses CD-ROMs by this).
                PhotoRecoveryWPF.cProgramVariableMethods.SelectedDeviceType = PhotoRecoveryWPF.DataClasses.Helper.cEnums.DeviceType.REMOVABLE;
                // driveName must be assigned first, since the drive index is looked up from it
                // before the scan starts.
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.IndexDrive = Convert.ToInt32(PhotoRecoveryWPF.MainWindow.MainWindowReference.f_GetDriveIndex(PhotoRecoveryWPF.cProgramVariableMethods.driveName));
                PhotoRecoveryWPF.MainWindow.MainWindowReference.StartScanPR();
                // The window closes only after the scan has started; if any step throws, the error
                // is logged and the notice stays open.
                this.Close();
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("btnSearchPhoto_Click() :" + ex.Message);
            }
        }

        private void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
