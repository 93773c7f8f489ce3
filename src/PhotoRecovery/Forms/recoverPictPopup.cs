/*
 * Shows one recovered photo in a popup with its details, and offers to save it or to recover
 * everything, depending on the registration state in cGlobal.cRegDetails. The caller assigns
 * PhotoID and ImgList before the window loads. Window_Loaded then uses PhotoID to find the photo
 * in MainViewModel.products and fills the detail labels from ImgList. In the trial state (not
 * registered, not expired), the single-recover button saves ImgList's bytes through a save dialog
 * and the recover-all button opens the purchase window. In the expired state, both buttons open
 * the renewal link instead. The public oDialogResult holds the outcome as Yes or No, and each
 * handler logs exceptions through cUtils.WriteToFile instead of letting them escape.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Drawing;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Linq;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.Forms;
using PhotoRecoveryWPF.CustomizedControl;
using WinFormMessageBox = System.Windows.Forms.MessageBox;
using MessageBox = PhotoRecoveryWPF.CustomizedControl.WpfMessageBox;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for recoverPictPopup.xaml
    /// </summary>
    public partial class recoverPictPopup : Window, IDisposable
    {
        /// <summary>
        /// Outcome of the popup, starting as No. Only two paths set it to Yes: a single photo that
        /// was written and then read back as a valid image, and the expired-state recover-all path
        /// once the renewal link has opened.
        /// </summary>
        public MessageBoxResult oDialogResult = MessageBoxResult.No;
        #region Class Scope Declarations
        /// <summary>
        /// Record for the displayed photo. It must be assigned before the window loads, because
        /// Window_Loaded and btnRecoverPict_Click read its FileName, FileExtension, imageBytes and
        /// date fields without a null check. A null value ends Window_Loaded in its outer catch.
        /// </summary>
        public PhotoRecoveryImageList ImgList;
        System.Drawing.Image OriginalImage;
        /// <summary>
        /// Backing field of PRImageList, filled from cGlobal.PRImageList when the window loads.
        /// </summary>
        ObservableCollection<PhotoRecoveryImageList> prImgColList;
        /// <summary>
        /// Backing field of PhotoID. Window_Loaded matches it against the PhotoID of each entry in
        /// MainViewModel.products.
        /// </summary>
        long sPhotoID;
        PhotoRecoveryWPF.DataClasses.cData oData = new PhotoRecoveryWPF.DataClasses.cData();
        private System.Drawing.Image imageSelected;
        #endregion 

        #region Public Properties
        public ObservableCollection<PhotoRecoveryImageList> PRImageList
        {
            get { return prImgColList; }
            set { prImgColList = value; }
        }
        /// <summary>
        /// Set on load to the ImageData of the product whose PhotoID matches.
        /// </summary>
        public System.Drawing.Image OriginalPhoto
        {
            get { return OriginalImage; }
            set { OriginalImage = value; }
        }
        public long PhotoID
        {
            get { return sPhotoID; }
            set { sPhotoID = value; }
        }
        #endregion
        /// <summary>
        /// Initializes the recover picture popup
        /// </summary>
        public recoverPictPopup()
        {
            // If InitializeComponent or the label loading throws, the error is logged and the
            // remaining steps are skipped, so the Escape handler is not attached.
            try
            {
                InitializeComponent();
                SetLanguageDictionary();
                // To handle the press on the Escape key
                this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(HandleEsc);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "frmDemo", ex.Message));
            }
        }

        /// <summary>
        /// Handles window keydown events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HandleEsc(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // PreviewKeyDown is a tunnelling event, so the window sees Escape before a focused
            // child control can handle it. Closing this way leaves oDialogResult unchanged.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();//Close the window
            }
        }
        /// <summary>
        /// Fills the labels and button texts from cResourceManager by resource key. The assignments
        /// run in order. A failing lookup stops the rest, so later controls keep their XAML text,
        /// and the error is logged.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                this.txtreg.Text = cResourceManager.LoadString("IDS_UPGRADELINE");
                this.txtClickRec.Text = cResourceManager.LoadString("IDS_CLICKR");
                this.txtAutoSched.Text = cResourceManager.LoadString("IDS_AUTOSCHEDULR");
                this.txtLatestUPdat.Text = cResourceManager.LoadString("IDS_LATESTVERSIONLINE");
                this.txtavoidfrust.Text = string.Format(cResourceManager.LoadString("IDS_AVOIDFRUS"));
                // In the trial state, Window_Loaded assigns these two button texts again. In the
                // expired state, it replaces the recover-all text and collapses this button.
                this.btnRecoverPict1.Content = cResourceManager.LoadString("IDS_RECOVERCURRENT");
                this.btnRecoverallPict.Content = cResourceManager.LoadString("IDS_RECOVERALL");
                this.txtImageType.Text = cResourceManager.LoadString("IDS_IMAGETYPE");
                this.txtFileName.Text = cResourceManager.LoadString("IDS_IMAGENAME");
                this.txtImageSize.Text = cResourceManager.LoadString("IDS_IMAGESIZE");
                this.txtImageDimension.Text = cResourceManager.LoadString("IDS_IMAGEDIMENION");
                this.txtCreatedDate.Text = cResourceManager.LoadString("IDS_CREATEDDATE");
                this.txtModifiedDate.Text = cResourceManager.LoadString("IDS_MODIFIEDDATE");
                this.txtDeletedDate.Text = cResourceManager.LoadString("IDS_DELETEDAT");
                this.tbNoQueAsk.Text = cResourceManager.LoadString("IDS_NOQUESTION");
                this.tbFullRefund.Text = cResourceManager.LoadString("IDS_FULLREFUND");
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "SetLanguageDictionary", ex.Message));
            }
        }
        public System.Drawing.Image SelectedPhoto
        {
            get { return imageSelected; }
            set { imageSelected = value; }
        }
        private void img_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Sets No explicitly before closing, so any earlier value is overwritten.
                oDialogResult = System.Windows.MessageBoxResult.No;
                this.Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "img_MouseLeftButtonDown", ex.Message));
            }
        }

        private void image3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
                try
                {
                    // Same behaviour as img_MouseLeftButtonDown: the result becomes No and the
                    // window closes.
                    oDialogResult = System.Windows.MessageBoxResult.No;
                    this.Close();
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                       "Function : {1} \r\n" +
                                                       "Message  : {2}", this, "image3_MouseLeftButtonDown", ex.Message));
                }
        }
        /// <summary>
        /// Handle MouseDown event on the popup window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recoverPictPopup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove requires the left button to be held down. Checking ChangedButton keeps
                // other buttons from reaching it, and the catch logs any exception it still
                // raises.
                if (e != null && e.ChangedButton == MouseButton.Left)
                    this.DragMove();                //On mouse drag move the window
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "recoverPictPopup_MouseDown", ex.Message));
            }
        }
        private void image3_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the MouseLeftButtonDown handlers, this closes without touching
                // oDialogResult, so the result keeps whatever value it already had.
                this.Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "image3_MouseLeftButtonUp", ex.Message));
            }
        }
        #region Recover & Cancel Button Click Held
        private void btnRecoverPict_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trial state. Only here is the single photo saved. A registered, unexpired
                // licence falls to the else branch, which does nothing but set No.
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                    // The helper receives the dialog by ref, and its returned index selects the
                    // filter the dialog starts on.
                    int encIndex = cGlobal.GetImageEncodersList(ref sfd);
                    sfd.FilterIndex = encIndex;
                    sfd.DefaultExt = ImgList.FileExtension;
                    sfd.Title = "Browse to save your recovered file(s)";
                    sfd.FileName = ImgList.FileName;
                    // Cancelling the dialog sets No and keeps the popup open.
                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (sfd.FileName != "")
                        {
                            string sDisplayTesterDialog = string.Empty;
                            
                            // Reads the SavePath value from the user's registry settings,
                            // defaulting to "" when it is absent.
                            string sSelectedDriveName = Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue("SavePath", ""));
                            if(sSelectedDriveName != null)
                            {
                                sDisplayTesterDialog = sSelectedDriveName;
                            }
                            else
                            {
                                sDisplayTesterDialog = cProgramVariableMethods.SelectedDriveName;
                            }
                           
                            // An empty value falls back to the drive chosen for scanning, so the
                            // drive check below compares against that drive instead.
                            if (sDisplayTesterDialog == "")
                                sDisplayTesterDialog = cProgramVariableMethods.SelectedDriveName;

                            // The drive check and the save run only when the chosen path is longer
                            // than three characters and a reference drive is known. Otherwise
                            // nothing is saved and the window closes with the result unchanged.
                            if (sfd.FileName.Length > 3 && sDisplayTesterDialog != "")
                            {
                                // First character of the chosen path, so "E:\Saved\a.jpg" gives
                                // "E".
                                string sfname = sfd.FileName.Substring(0, 1);
                                string sDisplayTesterDialogfname = string.Empty;
                                try
                                {
                                    // A scanned path longer than three characters is cut to the
                                    // drive letter before its colon ("D" of "D:\Photos" or of
                                    // the selected drive's "Data(D:\)"). A
                                    // short one such as "D:" becomes its letter "D" through
                                    // GetSubstringByString. If that throws, the raw value is used.
                                    sDisplayTesterDialogfname = (sDisplayTesterDialog.Length > 3)
                                                                     ? sDisplayTesterDialog.Substring(sDisplayTesterDialog.IndexOf(":") - 1, 1)
                                                                     : (sDisplayTesterDialog.IndexOf(":") > 0
                                                                            ? cGlobal.GetSubstringByString(":", "", sDisplayTesterDialog).Substring(
                                                                                0, 1)
                                                                            : sDisplayTesterDialog);

                                }
                                catch (Exception oEx)
                                {
                                    // A value longer than three characters without a colon makes
                                    // Substring throw. For example, "Photos" gives IndexOf -1 and
                                    // Substring(-2, 1). The raw "Photos" is then compared and
                                    // matches no drive letter.
                                    sDisplayTesterDialogfname = sDisplayTesterDialog;
                                }

                                MessageBoxResult dt = System.Windows.MessageBoxResult.No;
                                // A match means the file would be written to the same drive as the
                                // reference location, so the user must confirm the IDS_STARTWITH
                                // warning. The comparison is ordinal string equality of the two
                                // one-character strings.
                                if (sfname == sDisplayTesterDialogfname)
                                {
                                    PhotoRecoveryWPF.MainWindow.MainWindowReference.f_RemoveMessageBoxRunningApplication();

                                    dt = MessageBox.Show(this,cResourceManager.LoadString("IDS_STARTWITH"), cGlobal.GetProductNameFromDesc(),
                                                                                       System.Windows.MessageBoxButton.YesNo,
                                                                                       PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Exclamation);
                                }
                                else
                                {
                                    // Different drives need no confirmation and go straight to
                                    // saving.
                                    dt = System.Windows.MessageBoxResult.Yes;
                                }
                                // Answering No skips saving. The window then closes with the
                                // result unchanged.
                                if (dt == System.Windows.MessageBoxResult.Yes)
                                {

                                    try
                                    {
                                        MainWindow.CleanMemory();
                                        // Writes ImgList.imageBytes to the chosen path. A false
                                        // return shows IDS_COULDNTSAVE and returns without closing
                                        // the popup.
                                        bool IsPhotoFileSaved = PRImageListManager.PRImageListData.mSavePhotoFilefromByteArray(sfd.FileName, ImgList.imageBytes);
                                        if (IsPhotoFileSaved)
                                        {
                                            try
                                            {
                                                // Reads the written file back to prove it decodes.
                                                // GDI+ throws for data it cannot decode, which lands
                                                // in the catch below that deletes the file. A
                                                // decoded image with zero width or height is handled
                                                // the same way by the else branch.
                                                System.Drawing.Image fullsizeImage = System.Drawing.Image.FromFile(sfd.FileName);
                                                if (fullsizeImage.Width > 0 && fullsizeImage.Height > 0)
                                                {
                                                    // Repeats the trial-state test before the extra
                                                    // recovery step. This local cData shadows the class
                                                    // field.
                                                    if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                                                    {
                                                        PhotoRecoveryWPF.DataClasses.cData oData
                                                            = new PhotoRecoveryWPF.DataClasses.cData();

                                                        bool IsAsf = false;
                                                        try
                                                        {
                                                            // If IsMovie throws, the error is logged and IsAsf
                                                            // stays false, so the recovery call below still
                                                            // runs.
                                                            IsAsf = oData.IsMovie(ImgList.PhotoID,ImgList.id);
                                                        }
                                                        catch(Exception costEx)
                                                        {
                                                            cUtils.WriteToFile("Error while obtaing is movie flag in function recoverPictPopup.btnRecoverPict_Click"+costEx.Message);
                                                        }
                                                        if (!IsAsf)
                                                        {
                                                            // Runs only for entries that IsMovie did not report
                                                            // as a movie.
                                                            oData.RecoverSelectedASFPhotoNew(ImgList);
                                                        }
                                                        oData = null;
                                                    }
                                                    // Reached only after the file was both written and
                                                    // decoded with a positive size.
                                                    oDialogResult = System.Windows.MessageBoxResult.Yes;
                                                    MainWindow.CleanMemory();
                                                }
                                                else
                                                {
                                                    MessageBox.Show(this,
                                                                          string.Format(
                                                                              cResourceManager.LoadString("IDS_COULDNTSAVE"),
                                                                              "\"" + ImgList.FileName + "\""),
                                                                          cGlobal.GetProductNameFromDesc(),
                                                                          System.Windows.MessageBoxButton.OK,
                                                                          PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                                    oDialogResult = System.Windows.MessageBoxResult.No;
                                                    try
                                                    {
                                                        // Errors while deleting are swallowed. The return
                                                        // that follows keeps the popup open, so the button
                                                        // can be used again.
                                                        System.IO.File.Delete(sfd.FileName);
                                                    }
                                                    catch (Exception eex)
                                                    {
                                                    }

                                                    return;
                                                }
                                            }
                                            catch (Exception imgEx)
                                            {

                                                // A decode or read failure gets the same message and
                                                // cleanup as a zero-size image.
                                                MessageBox.Show(this,
                                                                          string.Format(
                                                                              cResourceManager.LoadString("IDS_COULDNTSAVE"),
                                                                              "\"" + ImgList.FileName + "\""),
                                                                          cGlobal.GetProductNameFromDesc(),
                                                                          System.Windows.MessageBoxButton.OK,
                                                                          PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                                oDialogResult = System.Windows.MessageBoxResult.No;
                                                try
                                                {
                                                    System.IO.File.Delete(sfd.FileName);
                                                }
                                                catch (Exception eex)
                                                {
                                                }

                                                return;
                                            }

                                        }
                                        else
                                        {
                                            // The save call reported failure, so no file is
                                            // deleted here. The result is No and the popup stays
                                            // open.
                                            MessageBox.Show(this,
                                                                          string.Format(
                                                                              cResourceManager.LoadString("IDS_COULDNTSAVE"),
                                                                              "\"" + ImgList.FileName + "\""),
                                                                          cGlobal.GetProductNameFromDesc(),
                                                                          System.Windows.MessageBoxButton.OK,
                                                                          PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                            oDialogResult = System.Windows.MessageBoxResult.No;
                                            return;
                                        }
                                    }
                                    catch (Exception imgEx)
                                    {

                                        // Exceptions from CleanMemory or the save call show the
                                        // same message without attempting a delete, and the popup
                                        // stays open.
                                        MessageBox.Show(this,
                                                                          string.Format(
                                                                              cResourceManager.LoadString("IDS_COULDNTSAVE"),
                                                                              "\"" + ImgList.FileName + "\""),
                                                                          cGlobal.GetProductNameFromDesc(),
                                                                          System.Windows.MessageBoxButton.OK,
                                                                          PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                        oDialogResult = System.Windows.MessageBoxResult.No;
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            oDialogResult = System.Windows.MessageBoxResult.No;
                        }
                        // Reached after a verified save, after the user declines the same-drive
                        // prompt, and when the drive check is skipped. Only the verified save has
                        // set Yes.
                        this.Close();
                    }
                    else
                    {
                        // The save dialog was cancelled: the result is No and the popup remains
                        // open.
                        oDialogResult = System.Windows.MessageBoxResult.No;
                    }
                }
                else
                {
                    // Registered or expired. Only the expired state acts here: it opens the
                    // renewal link and closes the window. A failure is logged and leaves the
                    // window open.
                    if (cGlobal.cRegDetails.IsExpired)
                    {
                        try{
                            PhotoRecoveryWPF.MainWindow.MainWindowReference.FireBuyNowOrRenewLink("renewal", null);
                            oDialogResult = System.Windows.MessageBoxResult.Yes;
                            this.Close();
                        }
                        catch(Exception er1)
                        {
                            cUtils.WriteToFile("Error while opening go for avtive link in btnRecoverPict_Click."+er1.Message);
                        }
                    }
                    // Runs after the expired path as well, so every route through this branch
                    // leaves No as the result.
                    oDialogResult = System.Windows.MessageBoxResult.No;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "btnRecoverPict_Click", ex.Message));
            }

        }

        /// <summary>
        /// Trial state opens the purchase window. Expired state opens the renewal link and runs the
        /// main window's registration handler. A registered, unexpired licence does nothing.
        /// </summary>
        private void btnRecoverallPict_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    // The popup is hidden while the modal purchase window is shown, and closed
                    // once that window returns.
                    this.Hide();
                                  frmPurchaseNow FPN = new frmPurchaseNow();
                                  // Fills the purchase window's figures: the
                                  // MainViewModel.products count followed by "/" and the IDS_FILES
                                  // text, the cGlobal.PRImageList count, and the sum of FileSize
                                  // over that list formatted by StrFormatByteSize.
                                  FPN.tbDeletedPhotos.Text =MainViewModel.products.Count.ToString()+ "/" + cResourceManager.LoadString("IDS_FILES");
                                  FPN.tbtotalPhotos.Text = cGlobal.PRImageList.Count.ToString();
                                  FPN.tbtotalSize.Text = cProgramVariableMethods.StrFormatByteSize(Convert.ToInt64(cGlobal.PRImageList.AsEnumerable().Sum(o=>o.FileSize)));
                                  // The main window becomes the owner, which keeps the purchase
                                  // window above it. ShowDialog blocks until the purchase window
                                  // closes, and only then is ClearEffect applied to the main
                                  // window.
                                  FPN.Owner = ((MainWindow)Application.Current.MainWindow);
                    FPN.Activate();
                                  FPN.ShowDialog();
                                  ((MainWindow)Application.Current.MainWindow).ClearEffect((MainWindow)Application.Current.MainWindow);
                    this.Close();
                }
                else
                {
                    if (cGlobal.cRegDetails.IsExpired)
                    {
                        try
                        {
                            PhotoRecoveryWPF.MainWindow.MainWindowReference.FireBuyNowOrRenewLink("renewal", null);
                            // After the renewal link, the registration handler is invoked with
                            // null sender and arguments, then Yes is recorded and the popup
                            // closes. Any failure is logged and the window stays open.
                            PhotoRecoveryWPF.MainWindow.MainWindowReference.Reg_Click(null,null);
                            oDialogResult = System.Windows.MessageBoxResult.Yes;
                            this.Close();
                        }
                        catch (Exception er1)
                        {
                            cUtils.WriteToFile("Error while opening go for avtive link in btnRecoverPict_Click." + er1.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "btnRecoverAllPict_Click", ex.Message));
            }
        }
        #endregion

        #region Window & UserControl Events
        /// <summary>
        /// Everything runs inside one outer try, so an exception at any step skips the steps after
        /// it and only logs the error.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime modifiedDate = DateTime.Now;
                PRImageList = cGlobal.PRImageList;
                // ItemsSource is cleared before Items.Clear because WPF throws when Items is
                // modified while an ItemsSource is in use.
                TvBox.ItemsSource = null;
                TvBox.Items.Clear();
   
                 // SingleOrDefault returns null when no product matches, which throws on
                 // ImageData. It throws InvalidOperationException when more than one matches.
                 // Either way, loading ends in the outer catch with the labels unfilled.
                 OriginalPhoto = (from img in MainViewModel.products where (img.PhotoID == PhotoID) select img).SingleOrDefault().ImageData;
                    // This is a deferred LINQ query, so the list filters MainViewModel.products
                    // again each time it enumerates its source.
                    TvBox.ItemsSource = (from img in MainViewModel.products where (img.PhotoID == PhotoID) select img);

            PhotoRecoveryWPF.Forms.ImageDetails.ImageInfo oImageInfo = new PhotoRecoveryWPF.Forms.ImageDetails.ImageInfo(OriginalPhoto);

            // The single-recover button is visible by default and collapsed only in the expired
            // state below.
            this.btnRecoverPict1.Visibility = Visibility.Visible;

            // Trial state gets the IDS_HAVEBEEN text. A registered, unexpired licence changes none
            // of these texts.
            if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {
                this.textPhotorecovery.Text = cResourceManager.LoadString("IDS_HAVEBEEN");
                this.btnRecoverPict1.Content = cResourceManager.LoadString("IDS_RECOVERCURRENT");
                this.btnRecoverallPict.Content = cResourceManager.LoadString("IDS_RECOVERALL");
            }

            if (cGlobal.cRegDetails.IsExpired)
            {
                // Expired state: recover-all becomes the upgrade button, shifted upward, and
                // single recovery is hidden.
                this.textPhotorecovery.Text = cResourceManager.LoadString("IDS_EXPIREFREEUPGRADE");
                this.btnRecoverallPict.Content = cResourceManager.LoadString("IDS_CLICKFORUPGRADE");
                ((System.Windows.FrameworkElement)(btnRecoverallPict)).Margin = new Thickness(0, -50, 0, 0);
                this.btnRecoverPict1.Visibility = Visibility.Collapsed;
            }
            try
            {
                // ModifiedDate is read as a Windows file time (100-nanosecond ticks since 1601
                // UTC) and converted to local time. It is shown as day, abbreviated month, year
                // and 12-hour time with AM/PM. A failure is logged and leaves the label unchanged
                // while loading continues.
                modifiedDate = DateTime.FromFileTime(Convert.ToInt64(this.ImgList.ModifiedDate));
                this.SinglModifiedDate.Text = modifiedDate.ToString("dd-MMM-yyyy hh:mm tt");
                this.SinglModifiedDate.ToolTip = modifiedDate.ToString("dd-MMM-yyyy hh:mm tt");
            }
            catch (Exception ex)
            { cUtils.WriteToFile("Exception on Window_Loaded.TextBlock" + ex.Message); }

            // The base name goes through AutoEllipsisStringValue with 15 before the extension is
            // appended. The tooltip carries the full FileName.
            SinglFileNme.Text = cGlobal.AutoEllipsisStringValue(System.IO.Path.GetFileNameWithoutExtension(this.ImgList.FileName), 15) + this.ImgList.FileExtension;
            this.SinglFileNme.ToolTip = this.ImgList.FileName;

            // A null or blank source value shows "Unable to find". Otherwise ":" and the
            // IDS_LABELMSECS text are appended. SinglFileDeleteDate below uses the same rule.
            SinglFileDate.Text = (this.ImgList.Height == null || this.ImgList.Height.Trim()=="")?"Unable to find":ImgList.Height + ":" + cResourceManager.LoadString("IDS_LABELMSECS");
            SinglImageSize.Text = this.ImgList.PImageSize;
            SinglHeight.Text = (this.ImgList.HeigntWidth == null || this.ImgList.HeigntWidth.Trim()=="")?"Unable to find":this.ImgList.HeigntWidth;
            SinglFileDeleteDate.Text = (this.ImgList.Width == null || this.ImgList.Width.Trim() == "") ? "Unable to find" : this.ImgList.Width + ":" + cResourceManager.LoadString("IDS_LABELMSECS");
            if (this.ImgList.FileExtension != "")
            {
                // Replace removes every dot, so ".jpg" becomes "jpg". An empty extension leaves
                // the label's previous text.
                SinglImageType.Text = this.ImgList.FileExtension.Replace(".", "");

            }

            try
            {
                // A failed conversion here is only logged.
                modifiedDate = DateTime.FromFileTime(Convert.ToInt64(ImgList.AccessedDate));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Exception on Window_Loaded. Creation DateTIme" + ex.Message);
            }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Form     : {0} \r\n" +
                                                   "Function : {1} \r\n" +
                                                   "Message  : {2}", this, "recoverPictPopup_Loaded", ex.Message));
            }
        }
        #endregion
        #region Hyper Link Events
        private void txtreg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute lets the shell open the product page link with its registered
                // handler instead of starting it as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(cAppLinks.strLinkProductPage) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                 cUtils.WriteToFile("Error opening go to product page" + ex.Message);
            }
        }

        #endregion

        #region IDisposable
        private void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // Dispose(bool) has an empty body, so calling Dispose only suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
