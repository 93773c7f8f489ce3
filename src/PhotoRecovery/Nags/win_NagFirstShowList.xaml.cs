/*
 * Shows a topmost popup in the bottom-right corner of the work area. It reports how many images
 * can be recovered, lists the shared cGlobal.PRImageAvailableList in listBox1, and records whether
 * the user pressed Recover Now (oDialogResult Yes) or closed it (No). LoadData starts a
 * BackgroundWorker. Its DoWork sends the ItemsSource assignment to the UI thread through
 * MainWindow.UiInvoke and queues LoadListView at Render priority. LoadListView hooks the container
 * generator and calls back into the main window. f_CleanMemory builds a preview for each available
 * entry by trying a chain of decoders, and in one case recovers the file to a TempJpg folder
 * first. It then writes the image and status texts to every entry with the same PhotoID, using
 * flags shared through cGlobal.
 */
using PhotoRecovery.DataClasses.Helper;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Threading;
using Drawing = System.Drawing;
using System.Text;
using System.Data.SQLite;
using Image = System.Drawing.Image;

namespace PhotoRecovery.Nags
{
    /// <summary>
    /// Interaction logic for win_NagFirstShowList.xaml
    /// </summary>
    public partial class win_NagFirstShowList : Window
    {
        #region FIELDS
        /// <summary>
        /// Read by the caller after the window has closed. It is Yes only when Recover Now was
        /// clicked, and No for any other way of closing.
        /// </summary>
        public MessageBoxResult oDialogResult;
        #endregion
        #region CTOR
        public win_NagFirstShowList()
        {
            // Set before anything else, so a window closed by the close button, Escape or the
            // title bar reports No.
            this.oDialogResult = MessageBoxResult.No; 
            InitializeComponent();
            // Must run after InitializeComponent, because runCount, btnRecoverNow and the other
            // named elements only exist once the XAML has been loaded.
            this.SetTexts();
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Fills the static texts from the language resources and the global recoverable-image
        /// count.
        /// </summary>
        private void SetTexts()
        {

            // An exception on any line here is swallowed with nothing logged. The lines after the
            // failing one are skipped, so those elements keep their XAML defaults.
            try
            {
                // cGlobal.TotalNoofRecoverImage must be set before the window is built. Both the count text and the
                // format argument are read once, here.
                runCount.Text = cGlobal.TotalNoofRecoverImage.ToString();
                runDescription.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("TextElement_Run_1");
                btnRecoverNow.Content = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("button_RecoverNow");
                // The loaded format string gets the count as argument {0}; with a count of 12 the
                // placeholder becomes "12". If the resource held {1} or higher, string.Format
                // would throw a FormatException, and the close tooltip and recommended-action text
                // would not be set.
                tbShortDescription.Text = string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("ActiveFiles_InfotoDialog"), cGlobal.TotalNoofRecoverImage);
                btnClose.ToolTip = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("button_Close");
                tbRecommededAction.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("RecommendedAction_InfoTo_User");
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        ///  LoadData method for the Window class.
        /// </summary>
        public void LoadData()
        {
            // The worker is only a local variable and is not kept in a field. The handlers below
            // are its only link back to this window.
            try
            {
                BackgroundWorker bgw = new BackgroundWorker();
                // DoWork runs on a thread-pool thread, so bgw_DoWork must not touch listBox1
                // directly. That is why it sends its UI work through the dispatcher.
                bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
                // When LoadData is called from the UI thread, RunWorkerCompleted is raised back on
                // that thread through the WPF synchronization context.
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
                // Disposing the worker also clears bIsPreviewLoading, the same way completion
                // does.
                bgw.Disposed += new EventHandler(bgw_Disposed);
                bgw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Logs the window's ToString text with the exception message. Nothing is rethrown,
                // so the caller cannot tell that loading did not start.
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }

        /// <summary>
        ///  LoadListView method for the Window class.
        /// </summary>
        public void LoadListView()
        {
            // Runs on the UI thread, because bgw_DoWork queues it through the window's dispatcher.
            // It has two independent steps, each with its own try, so a failure in the first does
            // not stop the second.
            try
            {
                try
                {
                    // The handler is attached only when at least one entry is available. With an
                    // empty list, only the main-window callback runs.
                    if (cGlobal.PRImageAvailableList.Count > 0)
                    {
                        base.Dispatcher.Invoke(
                        DispatcherPriority.Background,
                        (Action)(() =>
                        {
                            // Each call to LoadListView with a non-empty list adds another
                            // subscription. Calling it twice would run listBox1_StatusChanged
                            // twice per status change.
                            listBox1.ItemContainerGenerator.StatusChanged += listBox1_StatusChanged;
                            long som = cGlobal.TotalNoofRecoverImage;
                            int som2 = cGlobal.PRImageAvailableList.Count;
                        }));
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
                }
                try
                {
                    // Runs whether or not the list is empty. Invoke blocks until the main-window
                    // call has finished.
                    base.Dispatcher.Invoke(
                    DispatcherPriority.Background,
                    (Action)(() =>
                    {
                        MainWindow.MainWindowReference.f_RemoveMessageBoxRunningApplication();
                    }));
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
                }
            }
            catch (Exception ex)
            {
                // Outer catch; both inner blocks already log their own failures, so this only
                // covers what happens outside them.
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }
        /// <summary>
        ///  Builds the preview images of the available files.
        /// </summary>
        private void f_CleanMemory()
        {
            // Whole-method guard. An exception outside the per-entry try ends the loop and is
            // logged. The final UI update is then skipped, so bIsPreviewLoading stays true.
            try
            {
                PhotoRecoveryWPF.MainWindow.CleanMemory();
                // Clears the background-process marker on every available entry before any preview
                // is built.
                cGlobal.PRImageAvailableList.ToList().ForEach(s => s.IsBackgroundProcess = "");
                int i = 0;
                i = 0;
                // Iterates over a ToList snapshot, so other code can change the shared list
                // without breaking this enumeration. Entries that share a PhotoID each get
                // processed, and each pass rewrites the whole group.
                foreach (PhotoRecoveryImageList lst in cGlobal.PRImageAvailableList.ToList())
                {
                    // Set again for every entry. It is cleared only by the final UI step when the
                    // counts match, or by the worker's completion or disposal handlers.
                    cGlobal.bIsPreviewLoading = true;
                    // Forces a full garbage collection before decoding each entry, so bytes from
                    // the previous preview can be freed first.
                    System.GC.Collect();
                    try
                    {
                        // Starts true for each entry. Any fallback decoder sets it to false, and
                        // its final value is copied into IsSucess for entries that get a
                        // normal-size preview.
                        cGlobal.isRecoveredPhotos = true;
                        ImageSource Images_Data = null;
                        Drawing.Bitmap bmap = null;
                        Image imgByte = null;
                        object res = null;
                        // Lower-casing lets ".JPG" or ".Png" match the cases below. A null
                        // FileExtension throws here, the per-entry catch swallows it, and that
                        // entry is left without a preview.
                        string test23 = lst.FileExtension.ToLower();
                        switch (test23)
                        {
                            // Only these six extensions go through decoding. Any other value, for
                            // example ".mp4" or an empty string, takes the default placeholder
                            // branch.
                            case ".jpg":
                            case ".jpeg":
                            case ".png":
                            case ".bmp":
                            case ".gif":
                            case ".tif":
                                // imgByte is the System.Drawing image that is later stored as
                                // ImageData. Three byte decoders are tried in order, and reaching
                                // the second or third marks the entry as not normally recovered.
                                imgByte = Images.Utilities.Image.BytesToImage(lst.imageBytes);
                                if (imgByte == null) { cGlobal.isRecoveredPhotos = false; imgByte = Images.Utilities.Image.BytesToImage2(lst.imageBytes); }
                                if (imgByte == null) { cGlobal.isRecoveredPhotos = false; imgByte = Images.Utilities.Image.BytesToImage3(lst.imageBytes); }

                                try
                                {
                                    BitmapImage res2 = null;
                                    try
                                    {
                                        // First attempt at the WPF ImageSource: build a GDI+
                                        // Bitmap from the bytes and convert it under the entry's
                                        // file name.
                                        MemoryStream ms2 = new MemoryStream(lst.imageBytes);
                                        bmap = new Drawing.Bitmap(ms2);
                                        Images_Data = Images.Utilities.Image.ImageToImageSource(bmap, lst.FileName.ToString());
                                        ms2.Close();
                                        ms2.Dispose();
                                        ms2 = null;
                                    }
                                    catch (OutOfMemoryException ex)
                                    {
                                        cGlobal.isRecoveredPhotos = false;
                                        MainWindow.CleanMemory();
                                    }
                                    catch (Exception ex)
                                    {
                                        // For any other decoding error, falls back to converting
                                        // the raw bytes straight to an ImageSource.
                                        if (Images_Data == null)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            Images_Data = Images.Utilities.Image.BytesToImageSource(lst.imageBytes);
                                        }
                                    }

                                    // Second attempt, with the same steps as the first. The using
                                    // block disposes the stream even if the Bitmap constructor
                                    // throws.
                                    if (Images_Data == null)
                                    {
                                        try
                                        {
                                            using (Stream memoryStreamData = new MemoryStream(lst.imageBytes))
                                            {
                                                bmap = new Drawing.Bitmap(memoryStreamData);
                                                Images_Data = Images.Utilities.Image.ImageToImageSource(bmap, lst.FileName.ToString());
                                                if (Images_Data == null)
                                                {
                                                    cGlobal.isRecoveredPhotos = false;
                                                    // When the named conversion returns null, the
                                                    // helper's own Bitmap-to-source conversion is tried
                                                    // on the same bitmap.
                                                    Images_Data = PhotoRecovery.DataClasses.Helper.Utility.ImagingConversion.Convert(bmap);
                                                }
                                                else
                                                {
                                                    cGlobal.isRecoveredPhotos = true;
                                                }
                                                memoryStreamData.Close();
                                                memoryStreamData.Dispose();
                                            }
                                        }
                                        catch (OutOfMemoryException ex)
                                        {
                                            cGlobal.isRecoveredPhotos = false;
                                            MainWindow.CleanMemory();
                                        }
                                        catch (Exception ex)
                                        {
                                            // On a general failure, collects twice around
                                            // WaitForPendingFinalizers so that finalizable GDI+
                                            // objects are released. Images_Data stays null, and
                                            // the later fallbacks then apply.
                                            GC.Collect();
                                            GC.WaitForPendingFinalizers();
                                            GC.Collect();
                                            MainWindow.CleanMemory();
                                        }
                                    }

                                    // Always decoded, but used only when every earlier attempt
                                    // left Images_Data null.
                                    res2 = Images.Utilities.Image.BytesToBitmapImage(lst.imageBytes);
                                    if (Images_Data == null)
                                    {
                                        Images_Data = res2;
                                    }
                                    // bmap now refers to the same object as imgByte. If imgByte is
                                    // an Image that is not a Bitmap, this cast throws an
                                    // InvalidCastException, and the outer catch below takes over.
                                    bmap = (Drawing.Bitmap)imgByte;

                                    // None of the three byte decoders worked, so the file is
                                    // written to disk through the main window's undelete call and
                                    // decoded again from what was written.
                                    if (bmap == null)
                                    {
                                        try
                                        {
                                            string Save_Filename = System.Convert.ToString(lst.FileName);
                                            UInt32 uPhotoId = 0;
                                            // Convert.ToUInt32 throws for a negative or
                                            // out-of-range PhotoID. The catch at the end of this
                                            // block then only runs the main window's cleanup.
                                            uPhotoId = System.Convert.ToUInt32(lst.PhotoID);
                                            string Save_Filename2 = "";
                                            Save_Filename2 = Save_Filename;
                                            // The target path is the current directory plus
                                            // "\TempJpg\" plus the file name, e.g.
                                            // "C:\App\TempJpg\IMG_1.jpg". It is passed as a char
                                            // array because that is the form the undelete call
                                            // takes.
                                            string fileName2 = System.IO.Directory.GetCurrentDirectory() + "\\TempJpg\\" + Save_Filename2;
                                            char[] Save_Filename3 = fileName2.ToCharArray();
                                            MainWindow.MainWindowReference.Undelete_RecoverFile(MainWindow.MainWindowReference.mUndelete, uPhotoId, Save_Filename3);

                                            // If the undelete did not create the file,
                                            // ReadAllBytes throws FileNotFoundException.
                                            // Images_Data then keeps whatever the earlier attempts
                                            // produced.
                                            byte[] test32 = System.IO.File.ReadAllBytes(fileName2);

                                            imgByte = Images.Utilities.Image.BytesToImage2(test32);
                                            bmap = (Drawing.Bitmap)imgByte;

                                            try
                                            {
                                                if (bmap == null)
                                                {
                                                    // Last decoder for the recovered file. The second
                                                    // argument tells GDI+ to apply the embedded color
                                                    // management data.
                                                    bmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(fileName2, true);
                                                }
                                            }
                                            catch (Exception ex2)
                                            {

                                            }
                                            try
                                            {
                                                // The temp file is removed once its bytes have been
                                                // read. Image.FromFile keeps the file locked while
                                                // that image lives, so this delete can fail
                                                // silently; the later cleanup tries again.
                                                if (File.Exists(fileName2))
                                                {
                                                    try
                                                    {
                                                        File.Delete(fileName2);
                                                    }
                                                    catch (Exception exx)
                                                    {
                                                    }
                                                }
                                                MainWindow.CleanMemory();
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                            // Replaces any earlier Images_Data with a BitmapImage
                                            // built from the bytes read back from disk.
                                            res2 = Images.Utilities.Image.BytesToBitmapImage(test32);
                                            Images_Data = res2;
                                            res2 = null;
                                        }
                                        catch (Exception ex) { MainWindow.CleanMemory(); }
                                    }
                                    try
                                    {

                                        // Another byte-to-source fallback for when the steps above
                                        // all left Images_Data null.
                                        if (Images_Data == null) Images_Data = Images.Utilities.Image.BytesToImageSource(lst.imageBytes); ;

                                        if (Images_Data == null)
                                        {
                                            var converter = new ImageSourceConverter();
                                            BitmapSource blimage = (BitmapSource)converter.ConvertFrom(lst.imageBytes);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    // Last attempt inside this block: convert the System.Drawing
                                    // image, then fall back to the helper conversion.
                                    if (Images_Data == null)
                                    {
                                        Images_Data = Images.Utilities.Image.ImageToImageSource(imgByte, lst.FileName);
                                        if (Images_Data == null)
                                        {
                                            Images_Data = PhotoRecovery.DataClasses.Helper.Utility.ImagingConversion.Convert(imgByte);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception in the decoding block, including the
                                    // InvalidCastException from the Bitmap cast, ends up here. One
                                    // more raw-byte conversion is tried before cleanup.
                                    if (Images_Data == null)
                                    {
                                        Images_Data = Images.Utilities.Image.BytesToImageSource(lst.imageBytes);
                                    }
                                    MainWindow.CleanMemory();
                                }

                                if (Images_Data == null)
                                {
                                    Images_Data = Images.Utilities.Image.BytesToImageSource(lst.imageBytes);
                                }
                                // When every decoder failed, the bundled broken-picture image is
                                // shown, and the entry counts as not recovered.
                                if (Images_Data == null)
                                {
                                    try
                                    {
                                        Images_Data = new BitmapImage(new Uri("/PhotoRecoveryWPF;component/Images/picture-broken.gif", UriKind.Relative));
                                        cGlobal.isRecoveredPhotos = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The catch builds the same pack resource again, so a
                                        // transient failure gets a second try.
                                        Images_Data = new BitmapImage(new Uri("/PhotoRecoveryWPF;component/Images/picture-broken.gif", UriKind.Relative));
                                    }
                                }

                                try
                                {
                                    // lst.FileName is resolved against TempJpg under the current
                                    // directory, where the recovered copy is written.
                                    string tempFileName = System.IO.Directory.GetCurrentDirectory() + "\\TempJpg\\" + lst.FileName;
                                    // Deletes the TempJpg copy for every decoded entry, including
                                    // one left locked by an earlier failed delete or one written
                                    // before this run.
                                    if (File.Exists(tempFileName))
                                    {
                                        File.Delete(tempFileName);
                                    }
                                }
                                catch (Exception e) { }

                                // bmap may alias imgByte, because of the earlier cast. An alias is
                                // left alone here, because imgByte is stored as ImageData below.
                                if (bmap != null && !ReferenceEquals(bmap, imgByte))
                                {
                                    // Only a bitmap distinct from imgByte is disposed. The imgByte
                                    // instance is stored as ImageData below and must stay usable.
                                    bmap.Dispose();
                                }
                                bmap = null;
                                try
                                {
                                    // A real preview needs both the System.Drawing image and the
                                    // WPF source. If either is missing, the entry is shown as
                                    // still processing, with the recovery-possible text.
                                    if (imgByte != null && Images_Data != null)
                                    {

                                        // Casting to BitmapSource throws if the helpers returned
                                        // some other kind of ImageSource. The catch below then
                                        // shows the broken-picture image.
                                        Int32 tttt2 = ((BitmapSource)Images_Data).PixelHeight;
                                        Int32 tttt3 = ((BitmapSource)Images_Data).PixelWidth;

                                        // && binds tighter than ||, so this reads as (height 106
                                        // and window Width 156) or (height 109 and width 158). A
                                        // 158x109 preview gets the processing texts; a 640x480 one
                                        // falls to the else branch.
                                        if (tttt2 == 106 && this.Width == 156 || tttt2 == 109 && tttt3 == 158)
                                        {

                                            // PhotoIDs are compared as strings, so every entry in
                                            // the shared list with the same ID gets the same image
                                            // objects and texts.
                                            cGlobal.PRImageAvailableList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                            {
                                                s.ImageData = imgByte;   //set image data to group unique items
                                                s.Images = Images_Data; //set image data to group unique items
                                                s.IsSucess = false;
                                                s.Height = "";
                                                s.Width = "";
                                                s.HeigntWidth = "";
                                                s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("IsProcessing");
                                                s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Nag_RecoveryPossible");
                                                // Margin and white foreground are set only in these
                                                // non-success branches; the success branch leaves
                                                // both properties unchanged.
                                                s.MarginSet = new Thickness(15, 40, 0, 0);
                                                s.ForgColor = (Color)ColorConverter.ConvertFromString("#FFFFFF");
                                                s.IsProcessPart = true;
                                            });
                                        }
                                        else
                                        {
                                            cGlobal.PRImageAvailableList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                            {
                                                s.ImageData = imgByte;   //set image data to group unique items
                                                s.Images = Images_Data; //set image data to group unique items
                                                // Formatted as width, then "px-", then height; a
                                                // 640x480 preview gives "640px-480".
                                                s.HeigntWidth = ((BitmapSource)Images_Data).PixelWidth + "px-" + ((BitmapSource)Images_Data).PixelHeight;
                                                s.Height = ((BitmapSource)Images_Data).PixelHeight.ToString();
                                                s.Width = ((BitmapSource)Images_Data).PixelWidth.ToString();
                                                s.IsSucess = cGlobal.isRecoveredPhotos;
                                                s.IsProcessing = "";
                                                s.IsRecoveryPossible = "";
                                                s.IsNoPreviewAvailable = "";
                                                s.IsProcessPart = true;
                                                s.IsSucess = true;
                                            });
                                        }
                                    }
                                    else
                                    {
                                        cGlobal.PRImageAvailableList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                        {
                                            s.ImageData = imgByte;   //set image data to group unique items
                                            s.Images = Images_Data; //set image data to group unique items
                                            s.IsSucess = false;
                                            s.Height = "";
                                            s.Width = "";
                                            s.HeigntWidth = "";
                                            s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("IsProcessing");
                                            s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Nag_RecoveryPossible");
                                            s.MarginSet = new Thickness(15, 40, 0, 0);
                                            s.ForgColor = (Color)ColorConverter.ConvertFromString("#FFFFFF");
                                            s.IsProcessPart = true;
                                        });
                                    }


                                }
                                catch (Exception ex)
                                {
                                    // Any failure while reading sizes or updating entries marks
                                    // the whole PhotoID group as failed, shows the broken-picture
                                    // image, and still stores imgByte.
                                    Images_Data = new BitmapImage(new Uri("/PhotoRecoveryWPF;component/Images/picture-broken.gif", UriKind.Relative));

                                    cGlobal.PRImageAvailableList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        s.ImageData = imgByte;   //set image data to group unique items
                                        s.IsSucess = false;
                                        s.Images = Images_Data; //set image data to group unique items
                                        s.Height = "";
                                        s.Width = "";
                                        s.HeigntWidth = "";
                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("IsProcessing");
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Nag_RecoveryPossible");
                                        s.MarginSet = new Thickness(15, 40, 0, 0);
                                        s.ForgColor = (Color)ColorConverter.ConvertFromString("#FFFFFF");
                                        s.IsProcessPart = true;
                                    });
                                    MainWindow.CleanMemory();
                                }
                                if (Images_Data != null)
                                {
                                    Images_Data = null;
                                }
                                // imgByte is the entries' ImageData now, so it is only let go.
                                if (imgByte != null)
                                {
                                    // Only the local reference is dropped. The object lives on as
                                    // ImageData on the matching entries.
                                    imgByte = null;
                                }
                                break;

                            default:
                                // Unsupported extensions use the application resource "no0". If
                                // that resource is missing, BitmapFrame.Create gets null and
                                // throws; if it is not a BitmapImage, the cast throws. Either way
                                // the per-entry catch skips the entry.
                                res = Application.Current.TryFindResource("no0"); BitmapEncoder encoder9 = new PngBitmapEncoder();
                                encoder9.Frames.Add(BitmapFrame.Create((BitmapImage)res));
                                MemoryStream ms22 = new MemoryStream();
                                // Re-encodes the placeholder as PNG in memory so that a
                                // System.Drawing Bitmap can be built from the same picture. The
                                // position is reset to 0 because Save leaves it at the end.
                                encoder9.Save(ms22);
                                ms22.Flush();
                                ms22.Position = 0;
                                bmap = new System.Drawing.Bitmap(ms22);
                                if (bmap != null)
                                {
                                    cGlobal.PRImageAvailableList.Where(w => w.PhotoID.ToString() == lst.PhotoID.ToString()).ToList().ForEach(s =>
                                    {
                                        // Every matching entry shares this single Bitmap instance
                                        // as ImageData, and the resource BitmapImage as Images.
                                        s.ImageData = bmap; //set image data to group unique items
                                        s.Images = (BitmapImage)res; //set image data to group unique items
                                        s.IsSucess = false;
                                        s.Height = "";
                                        s.Width = "";
                                        s.HeigntWidth = "";
                                        s.IsProcessing = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("IsProcessing");
                                        s.IsRecoveryPossible = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("Nag_RecoveryPossible");
                                        s.MarginSet = new Thickness(15, 40, 0, 0);
                                        s.ForgColor = (Color)ColorConverter.ConvertFromString("#FFFFFF");
                                        s.IsProcessPart = true;
                                    });
                                }
                                if (ms22 != null)
                                {
                                    ms22.Dispose();
                                    ms22 = null;
                                }

                                res = null;
                                break;
                        }
                    }
                    catch (Exception ex) { }
                    i++;
                }
                // After the loop, and on the UI thread, every available entry is checked. The
                // loading flags are cleared only when listBox1 holds as many items as
                // MainViewModel.products; otherwise bIsPreviewLoading keeps its value of true.
                MainWindow.UiInvoke(new System.Action(() =>
                {
                    cGlobal.PRImageAvailableList.ToList().ForEach(s => s.IsChecked = true);
                    if (listBox1.Items.Count == PhotoRecovery.DataClasses.MainViewModel.products.ToList().Count)
                    {
                        cGlobal.PRImageAvailableList.ToList().ForEach(s => s.IsBackgroundProcess = "");
                        cGlobal.bIsPreviewLoading = false;
                    }
                }));
            }
            catch (Exception ex)
            {
                // Logs failures that escaped the per-entry handling, such as an error while taking
                // the snapshot or inside the final UI step.
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }
        /// <summary>
        /// Handles the MouseLeave event of the Window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Handles the MouseDown event of the Window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Handles the PreviewMouseDown event of the Window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        ///  Window_Loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    // Places the window in the bottom-right corner, one pixel inside the work
                    // area. With a 1920x1040 work area at 0,0 and a 400x300 window, Top is
                    // 1040-300+0-1 = 739 and Left is 1920-400+0-1 = 1519.
                    Rect workArea = System.Windows.SystemParameters.WorkArea;
                    this.Top = workArea.Height - this.Height + workArea.Top - 1;
                    this.Left = workArea.Width - this.Width + workArea.Left - 1;
                    // Topmost keeps the popup above other windows, including the main window.
                    this.Topmost = true;
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }
        
        /// <summary>
        /// Handles the KeyDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void listBox1_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        ///  Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void tbClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes without changing oDialogResult, so the caller sees No.
            this.Close();
        }
        /// <summary>
        /// Called when [tool tip opening].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
        }
        /// <summary>
        /// Handles the Disposed event of the bgw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bgw_Disposed(object sender, EventArgs e)
        {
            // Resets the shared preview flag when the worker is disposed, so it does not stay set
            // after the worker is gone.
            cGlobal.bIsPreviewLoading = false;
        }
        /// <summary>
        /// Handles the RunWorkerCompleted event of the bgw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Clears the background-process marker on cGlobal.PRImageList entries and ends the
                // preview-loading state once DoWork has returned.
                cGlobal.PRImageList.ToList().ForEach(s => s.IsBackgroundProcess = "");
                cGlobal.bIsPreviewLoading = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }

        /// <summary>
        /// Handles the DoWork event of the bgw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                // DoWork does no heavy work itself. It sends the log line and the ItemsSource
                // binding to the UI thread, where listBox1 may be touched.
                MainWindow.UiInvoke(new System.Action(() =>
                {
                    try
                    {
                        PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile("PRImageAvailableList:" + cGlobal.PRImageAvailableList.Count.ToString());
                        listBox1.ItemsSource = cGlobal.PRImageAvailableList;
                    }
                    catch (Exception ex)
                    {
                        cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
                    }
                }));
                // BeginInvoke only queues LoadListView at Render priority and returns.
                // LoadListView therefore runs on the UI thread after the binding, possibly after
                // this worker has completed.
                base.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(
                () =>
                {
                    System.GC.SuppressFinalize(this);
                    LoadListView();
                }));
                // Cleared as soon as the work is queued, which can be before LoadListView has
                // actually run.
                cGlobal.bIsListLoading = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }

        /// <summary>
        /// Handles a progress change.
        /// </summary>
        /// <param name="e">The <see cref="PhotoRecovery.DataClasses.Helper.cProgressArgs"/> instance containing the event data.</param>
        private void OnProgressChanged(PhotoRecovery.DataClasses.Helper.cProgressArgs e)
        {

        }
        /// <summary>
        /// Reads the preview data column of the current row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>System.Byte[].</returns>
        private byte[] ReadPreviewBytes(System.Data.SQLite.SQLiteDataReader reader)
        {
            // Returns null when reading fails, and an empty array when the column holds no bytes.
            byte[] read = null;

            try
            {
                // Reads the blob in 2048-byte chunks. A 5000-byte value takes reads of 2048, 2048
                // and 904 bytes, and then a read of 0 ends the loop.
                var count = new byte[2048];

                long retval;
                long startIndex = 0;

                using (var stream = new MemoryStream())
                {
                    // Column ordinal 8, the ninth column, is fixed here, so the reader's query
                    // must put the preview blob at that position. GetBytes returns the number of
                    // bytes copied from startIndex.
                    while ((retval = reader.GetBytes(8, startIndex, count, 0, count.Length)) > 0)
                    {
                        stream.Write(count, 0, (int)retval);
                        startIndex += retval;
                    }
                    read = stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
            return read;
        }

        /// <summary>
        ///  StatusChanged.
        /// </summary>
        private void listBox1_StatusChanged(object sender, EventArgs e)
        {
            try
            {

                // Acts only once item containers have been generated, because before that there is
                // no ListBoxItem to focus.
                if (listBox1.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    int index = listBox1.SelectedIndex;
                    // SelectedIndex is -1 when nothing is selected, and then nothing is focused.
                    if (index >= 0)
                    {
                        // ContainerFromIndex can return null, for example for an item whose
                        // container was not realized, so the null check is needed.
                        ListBoxItem listItem = listBox1.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;
                        if (listItem != null)
                        {
                            listItem.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} failed with ({1})", this, ex.Message));
            }
        }
        #endregion
        #region EVENTS
        /// <summary>
        /// Handles the Click event of the btnRecoverNow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRecoverNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before Close so that a caller reading oDialogResult after the window closes
                // sees Yes.
                this.oDialogResult = MessageBoxResult.Yes;
                this.Close();
            }
            catch (Exception ex)
            {
                // Logs under a fixed tag; if Close throws, the result may already be Yes even
                // though the window stayed open.
                cUtils.WriteToFile("win_NagFirstShowList.window_closing():" + ex.Message);
            }
        }
        #endregion
    }
}
