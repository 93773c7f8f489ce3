/*
 * A WPF dialog for a recovered photo that cannot be previewed: it shows localized explanation
 * texts and the photo's file name, and lets the user save that photo's bytes to a folder. The
 * caller sets PhotoID and ImgList before the window loads. On Loaded, the window looks up the
 * product with that PhotoID in MainViewModel.products for its name and takes the image from
 * ImgList. The recover button checks the registration state, asks for a folder and a confirmation,
 * writes the bytes, reports the result and closes the window. Most handlers catch exceptions and
 * log their message through cUtils.WriteToFile.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Holds a string attached property that can be set on any DependencyObject through the static
    /// Get/Set pair.
    /// </summary>
    public class MyDependencyClass : DependencyObject
    {
        /// <summary>
        /// Registered as attached, so any element can carry its own value; elements that never set
        /// it read the default "0".
        /// </summary>
        public static readonly DependencyProperty CurrentDurationProperty = DependencyProperty.RegisterAttached(
        "CurrentDuration",
        typeof(string),
        typeof(MyDependencyClass),
        new PropertyMetadata("0"));

        public static void SetCurrentDuration(DependencyObject DepObject, string value)
        {
            DepObject.SetValue(CurrentDurationProperty, value);
        }

        public static string GetCurrentDuration(DependencyObject DepObject)
        {
            return (string)DepObject.GetValue(CurrentDurationProperty);
        }
    }
    public partial class win_NoPreviewableImage : Window, IDisposable
    {
        /// <summary>
        /// Registered under the name "TextProperty" but read and written through SelectedPhoto.
        /// AffectsRender makes a new image invalidate the window's rendering.
        /// </summary>
        public static readonly DependencyProperty TextPropertyProperty = DependencyProperty.Register("TextProperty", typeof(System.Drawing.Image), typeof(win_NoPreviewableImage), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public System.Drawing.Image SelectedPhoto
        {
            get { return (System.Drawing.Image)GetValue(TextPropertyProperty); }
            set { SetValue(TextPropertyProperty, value); }
        }
        /// <summary>
        /// Filled from cGlobal.PRImageList during Window_Loaded; it stays null until then.
        /// </summary>
        public ObservableCollection<PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList> PRImageList { get; set; }
        /// <summary>
        /// Key used to find this photo in MainViewModel.products on load and on recover. With no
        /// match, SingleOrDefault returns null and reading FileName throws. With more than one
        /// match, SingleOrDefault itself throws.
        /// </summary>
        public long PhotoID { get; set; }

        /// <summary>
        /// Must be set before the window loads, since its ImageData becomes SelectedPhoto.
        /// </summary>
        public PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList ImgList;
        /// <summary>
        /// LoadLanguage must run after InitializeComponent, because it writes to the named controls
        /// that InitializeComponent creates. A failure is only logged, so the window can still be
        /// shown with default texts.
        /// </summary>
        public win_NoPreviewableImage()
        {
            try
            {
                InitializeComponent();
                LoadLanguage();
            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("should not ---1 get this error: " + ex.Message);
            }
        }
        /// <summary>
        /// Each caption is replaced by the resource string for its key; an exception stops the
        /// remaining assignments and is logged.
        /// </summary>
        private void LoadLanguage()
        {
            try
            {
                tbPreviewCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Preview");
                btnRecoverNow.Content = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("RecoverNow");
                tbPreviewCaption.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Preview");
                tbFormateNotSupported.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FormateNotSupported");
                tbExceedSize.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FileSizeExceeded");
                tbAccidentallyCorruptedfile.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("AccidentallyCorruptedfile");
                tbCompleteFile.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ExtractingCompleteFile");
                tbCannotpreview.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CannotpreviewSelectedImage");
                tbSave_FurtherCheck.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Save_FurtherCheck");
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception-ImageViewer -LoadLanguage: " + exp.Message);
            }
        }
        /// <summary>
        /// The lookup runs when the window is loaded, so PhotoID and ImgList must be set before
        /// Show or ShowDialog.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Dispatcher.Invoke runs the delegate synchronously, so exceptions thrown inside
                // it reach the catch below. If ImgList is null, the caption is already set when
                // the exception occurs.
                Dispatcher.Invoke(new Action(() =>
                {
                    string fileName = PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName;
                    tbCaption.Text = "File Name: " + fileName;

                    // Captions longer than 70 characters, prefix included, also get the text as a
                    // tooltip. For example, a 60-character name gives 71 characters and a tooltip;
                    // a 59-character name gives 70 and none.
                    if (tbCaption.Text.Length > 70)
                    {
                        tbCaption.ToolTip = "File Name: " + fileName;
                    }
                    this.SelectedPhoto = ImgList.ImageData;
                    this.PRImageList = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.PRImageList;
                }));

            }
            catch (Exception ex)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception-ImageViewer -WIndow: " + ex.Message);
            }
        }
        private void MouseDownEvent(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var res = e.ChangedButton;
                }
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception- MouseDownEvent: " + exp.Message);
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception- Close_Click: " + exp.Message);
            }
        }

        /// <summary>
        /// Clicking the caption closes the window, just like the close button.
        /// </summary>
        private void tbCaption_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception- MouseDownEvent: " + exp.Message);
            }
        }

        /// <summary>
        /// Both the press and the release of the left button on the image close the window;
        /// whichever event arrives first does it.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception- MouseDownEvent: " + exp.Message);
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("Exception- Image_MouseLeftButtonUp: " + exp.Message);
            }
        }
        private void Dispose(bool disposing)
        {

        }

        #region IDisposable Members
        /// <summary>
        /// Calls Dispose(true) and then suppresses finalization; it does not close the window.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Saves only the one photo identified by PhotoID. Registered, unexpired users get a folder
        /// dialog and a confirmation before the write. Everyone else gets the purchase popup. An
        /// exception escaping any step is swallowed by the outer catch without logging.
        /// </summary>
        private void btnRecoverNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsRegistered && !PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired)
                {
                    if (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.cRegDetails.IsExpired)
                    {
                        // This path hides the window and returns before the Close at the end, so
                        // the window is hidden but not closed.
                        this.Hide();
                        PhotoRecoveryWPF.MainWindow.MainWindowReference.PurchaseNowPopup_Nag();
                        return;
                    }
                    else
                    {
                        // selectedPath starts as the default save location plus a backslash.
                        // FolderDialogBox receives it by ref, so whatever folder it leaves there
                        // is where the file is written.
                        string selectedPath = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.getSaveLocationFile() + "\\";
                        System.Windows.Forms.DialogResult result = PhotoRecoveryWPF.MainWindow.MainWindowReference.FolderDialogBox(ref selectedPath);

                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            // The confirmation gets the chosen folder. Only its result decides
                            // whether the write happens: No skips the write, and any other result
                            // saves.
                            MessageBoxResult resToFile = PhotoRecoveryWPF.MainWindow.MainWindowReference.SamePathShowConfirmationMessageBox(selectedPath);
                            if (resToFile == MessageBoxResult.Yes)
                            {
                                try
                                {
                                    // The target is the folder, a backslash and the product's
                                    // FileName. For example, "D:\Saved" and "img1.jpg" give
                                    // "D:\Saved\img1.jpg". The product is looked up again by
                                    // PhotoID for both the name and the bytes. A false return
                                    // shows the failure message.
                                    if (FileWriter.WriteAllBytes(selectedPath + "\\" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName, PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).imageBytes))
                                    {
                                        // The "FilesSaved" text is formatted with "1" as its
                                        // count, since a single file is written.
                                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FilesSaved"), Convert.ToString(1)), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk);
                                    }
                                    else
                                    {
                                        // The failure text gets the file name on its own line by
                                        // wrapping it in newlines.
                                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NoFilesSaved"), "\n" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName + "\n"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                    }
                                }
                                catch (Exception exe)
                                {
                                    // A thrown write error gives the same failure message as a
                                    // false return, and the exception itself is not logged.
                                    PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NoFilesSaved"), "\n" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName + "\n"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                }
                            }
                            else if (resToFile != MessageBoxResult.No)
                            {
                                try
                                {
                                    if (FileWriter.WriteAllBytes(selectedPath + "\\" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName, PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).imageBytes))
                                    {
                                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("FilesSaved"), Convert.ToString(1)), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk);
                                    }
                                    else
                                    {
                                        PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NoFilesSaved"), "\n" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName + "\n"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                    }

                                }
                                catch (Exception exe)
                                {
                                    PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("NoFilesSaved"), "\n" + PhotoRecovery.DataClasses.MainViewModel.products.SingleOrDefault(x => x.PhotoID == PhotoID).FileName + "\n"), PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Hand);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Unregistered or expired users see the purchase popup instead of a folder
                    // dialog. The window is hidden first and then closed below.
                    this.Hide();
                    PhotoRecoveryWPF.MainWindow.MainWindowReference.PurchaseNowPopup_Nag();
                }
                // Reached after a save attempt, a declined confirmation, a cancelled folder dialog
                // or the purchase popup. The only path that skips it is the early return above.
                this.Close();
            }
            catch (Exception exe)
            {

            }
        }

    }
}
