/*
 * Shows a detail window for one recovered photo. The caller sets ImgList and PhotoID before the
 * window loads, and the Loaded handler copies that item's name, size, type, folder, dimensions and
 * modified time into the text blocks. The constructor fills fixed captions from cResourceManager,
 * and both LoadLanguage and Window_Loaded switch the banner between a file-name caption and a
 * trial or upgrade message according to cGlobal.cRegDetails. TvBox is bound to the shared
 * cGlobal.PRImageList, filtered by PhotoID, and the nested ImageInfo class turns properties of a
 * System.Drawing.Image into strings. Most handlers log exceptions through cUtils.WriteToFile
 * instead of rethrowing them.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.CustomizedControl;


namespace PhotoRecoveryWPF.Forms
{
    public partial class ImageDetails : Window, System.IDisposable
    {
        /// <summary>
        /// This is the item whose details the window shows. Window_Loaded reads it first, so it
        /// must be assigned before the window is shown; if it is null, the first access throws, the
        /// error is logged and every field after it keeps its XAML default.
        /// </summary>
        public PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList ImgList;
        /// <summary>
        /// The property is registered under the name "SelectedPhoto" with AffectsRender, so a new
        /// value through SelectedPhoto invalidates the window's rendering. Its default is null.
        /// </summary>
        public static readonly DependencyProperty TextPropertyProperty = DependencyProperty.Register("SelectedPhoto", typeof(System.Drawing.Image), typeof(ImageDetails),
   new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// WPF bindings and styles call SetValue directly and skip this wrapper, so logic added to
        /// the getter or setter would not run for them.
        /// </summary>
        public System.Drawing.Image SelectedPhoto
        {
            get
            {
                return (System.Drawing.Image)GetValue(TextPropertyProperty);
            }
            set
            {
                SetValue(TextPropertyProperty, value);
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList> _PRImageList = new ObservableCollection<PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList>();
        /// <summary>
        /// Window_Loaded assigns cGlobal.PRImageList itself to this property, so afterwards both
        /// names refer to one collection instance.
        /// </summary>
        public ObservableCollection<PhotoRecoveryImageList> PRImageList
        {
            get
            {
                return _PRImageList;
            }
            set
            {
                _PRImageList = value;
            }
        }
        /// <summary>
        /// This key is matched against each item's PhotoID when TvBox is filled. Left at 0, it
        /// selects only items whose PhotoID is 0.
        /// </summary>
        private Int64 _PhotoID = 0;
        public Int64 PhotoID
        {
            get { return _PhotoID; }
            set { _PhotoID = value; }
        }



        /// <summary>
        /// If InitializeComponent or LoadLanguage throws, the error is logged and the window is
        /// still constructed, possibly with some captions unfilled.
        /// </summary>
        public ImageDetails()
        {
            try
            {
                InitializeComponent();
                LoadLanguage();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in Contructor - " + ex.Message);
            }
        }
        void LoadLanguage()
        {
            try
            {
                this.txtFileName.Text = cResourceManager.LoadString("txtFileName");

                this.txtImageSize.Text = cResourceManager.LoadString("txtImageSize");
                this.txtImageDimension.Text = cResourceManager.LoadString("txtImageDimension");
                this.txtImageHeight.Text = cResourceManager.LoadString("txtImageHeight");
                this.txtModifiedDate.Text = cResourceManager.LoadString("txtModifiedDate");
                this.txtImageWidth.Text = cResourceManager.LoadString("txtImageWidth");
                this.txtImageType.Text = cResourceManager.LoadString("txtImageType");

                this.tbLocation.Text = cResourceManager.LoadString("Message_Save_Location_Text");

                // The two conditions cannot both hold because of IsExpired. A registered,
                // unexpired copy gets neither message here, and Window_Loaded later hides this
                // text block for it.
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    txtPhotoRecovery.Text = cResourceManager.LoadString("Message_Pro_Version");
                }
                if (cGlobal.cRegDetails.IsExpired)
                {
                    txtPhotoRecovery.Text = cResourceManager.LoadString("Message_Expire_Trial");
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in LoadLanguage - " + ex.Message);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // This runs from the Loaded event on the UI thread, so the lambda executes
                // synchronously and finishes before the handler returns. An exception inside it
                // reaches the outer catch and stops the remaining assignments.
                Dispatcher.Invoke((Action)(() =>
            {
                this.SelectedPhoto = ImgList.ImageData;

                PRImageList = cGlobal.PRImageList;
                // ItemsSource is cleared first because Items.Clear throws while an ItemsSource is
                // attached.
                TvBox.ItemsSource = null;
                TvBox.Items.Clear();
                // Where yields a deferred query over the shared collection. The matching items are
                // picked when TvBox enumerates the query, not at this line.
                TvBox.ItemsSource = PRImageList.Where(a => a.PhotoID == PhotoID);

                tbInfoFileName.Text = ImgList.ShowFileNameView;
                tbInfoFileName.ToolTip = ImgList.FileName;

                // A registered, unexpired copy shows the file-name caption and hides the upgrade
                // message and its icon.
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    txtPhotoRecoveryCaption.Visibility = Visibility.Visible;
                    txtPhotoRecovery.Visibility = Visibility.Collapsed;
                    imgInfoIcon.Visibility = Visibility.Collapsed;

                    // The caption depends on the full file name's length. Over 50 characters uses
                    // the ShowFileNameView stem at size 15, with the full stem as a tooltip. From
                    // 36 to 50 uses the full stem at size 13, and 35 or fewer uses size 18. For
                    // example, a 40-character name gets size 13 and no tooltip.
                    if (ImgList.FileName.Length > 35)
                    {
                        if (ImgList.FileName.Length > 50)
                        {
                            txtPhotoRecoveryCaption.Text = System.IO.Path.GetFileNameWithoutExtension(ImgList.ShowFileNameView);
                            txtPhotoRecoveryCaption.ToolTip = System.IO.Path.GetFileNameWithoutExtension(ImgList.FileName);
                            txtPhotoRecoveryCaption.FontSize = 15;
                        }
                        else
                        {
                            txtPhotoRecoveryCaption.Text = System.IO.Path.GetFileNameWithoutExtension(ImgList.FileName);
                            txtPhotoRecoveryCaption.FontSize = 13;
                        }
                    }
                    else
                    {
                        txtPhotoRecoveryCaption.Text = System.IO.Path.GetFileNameWithoutExtension(ImgList.FileName);
                        txtPhotoRecoveryCaption.FontSize = 18;
                    }
                }
                else
                {
                    // An unregistered or expired copy shows the message and info icon instead of
                    // the caption. An expired copy also gets the smaller 15.5 font.
                    txtPhotoRecoveryCaption.Visibility = Visibility.Collapsed;

                    txtPhotoRecovery.Visibility = Visibility.Visible;
                    imgInfoIcon.Visibility = Visibility.Visible;
                    if (cGlobal.cRegDetails.IsExpired)
                    {
                        txtPhotoRecovery.Text = cResourceManager.LoadString("Message_Expire_Trial");
                        this.txtPhotoRecovery.FontSize = 15.5;
                    }
                    else
                    {
                        txtPhotoRecovery.Text = cResourceManager.LoadString("Message_Pro_Version");
                    }
                }
                // When FileSize is numeric, the "0,0,0" pattern inserts the culture's group
                // separator and pads the number to at least three digits. Under a comma-grouping
                // culture, 1234567 becomes "1,234,567".
                tbInfoImageSize.Text = ImgList.PImageSize + " (" + string.Format("{0:0,0,0}", ImgList.FileSize) + " bytes)";
                // Replace removes every dot, so ".jpg" is shown as "jpg".
                tbInfoImageType.Text = ImgList.FileExtension.Replace(".", "");
                tbLocationPath.Text = ImgList.Location + "\\";




                // The extension is lower-cased so that ".JPG" and ".jpg" take the same branch. The
                // listed extensions clear the height and width fields. Any other extension, such
                // as ".tif" or ".webp", falls to the default branch.
                string v = ImgList.FileExtension.ToLower();
                switch (v)
                {
                    case ".jpg":
                    case ".jpeg":

                    case ".png":

                    case ".bmp":

                    case ".gif":

                    case ".ico":

                    case ".tiff":
                        try
                        {
                            this.tbinfoHeight.Text = "";
                            this.tbImageHeight.Text = "";
                            tbimageWidth.Text = "";
                        }
                        catch (Exception xExc)
                        {
                            cUtils.WriteToFile("ImageInfo Error in getImageDate: " + xExc.Message);
                        }
                        break;

                    default:
                        // The default branch shows the item's own strings. A null HeigntWidth
                        // gives an empty field. A Height or Width that is null or trims to "0"
                        // stays blank; otherwise it gets the localized pixels suffix, so a Width
                        // of "640" shows as "640" followed by a space and that text.
                        tbinfoHeight.Text = ImgList.HeigntWidth == null ? "" : ImgList.HeigntWidth;
                        try
                        {
                            tbImageHeight.Text = ImgList.Height == null || ImgList.Height.Trim() == "0" ? "" : ImgList.Height + " " + cResourceManager.LoadString("Message_Pixels_Text");
                            tbimageWidth.Text = ImgList.Width == null || ImgList.Width.Trim() == "0" ? "" : ImgList.Width + " " + cResourceManager.LoadString("Message_Pixels_Text");
                        }
                        catch (Exception xExc)
                        {
                            cUtils.WriteToFile("ImageInfo Error in getImageDate: " + xExc.Message);
                        }
                        break;
                }

                // ModifiedDate is converted to a 64-bit Windows file time. If the conversion or
                // FromFileTime fails, for example on a negative value, the outer catch logs it and
                // the inner formatting is skipped, so tbModifiedDate keeps its previous text.
                try
                {
                    var modifiedTimestamp = DateTime.FromFileTime(Convert.ToInt64(ImgList.ModifiedDate));
                    try
                    {
                        // The text is built from the UTC time as day of month, a dash, the
                        // culture's short time, a space and the four-digit year. Under en-US, a
                        // UTC time of 9:05 PM on the 7th gives "07-9:05 PM" plus the year. The
                        // Replace calls then shorten it to "07-9:05 P", and they only change
                        // anything in cultures that use AM and PM designators.
                        var timestamp = DateTimeOffset.FromFileTime(Convert.ToInt64(ImgList.ModifiedDate)).UtcDateTime.ToString("dd") + "-" + DateTimeOffset.FromFileTime(Convert.ToInt64(ImgList.ModifiedDate)).UtcDateTime.ToShortTimeString() + " " + DateTimeOffset.FromFileTime(Convert.ToInt64(ImgList.ModifiedDate)).UtcDateTime.ToString("yyyy");
                        this.tbModifiedDate.Text = timestamp.Replace("AM", "A").Replace("PM", "P");
                        tbModifiedDate.ToolTip = timestamp.Replace("AM", "A").Replace("PM", "P");
                    }
                    catch (Exception ex)
                    {
                        cUtils.WriteToFile("Image Info Error in getModifiedDate - " + ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile("Image Info Error in getModifiedDate - " + ex.Message);
                }
                try
                {
                    var modifiedTimestamp = DateTime.FromFileTime(Convert.ToInt64(ImgList.AccessedDate));
                }
                catch (Exception ex)
                {
                    cUtils.WriteToFile("Image Info Error in getAccessedDate - " + ex.Message);
                }


                ImageInfo imif = new ImageInfo(ImgList.ImageData);
            }));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in Window_Loaded - " + ex.Message);
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var ttt = e.ChangedButton;
                }
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in Window_MouseDown - " + ex.Message);
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in btnClose_Click - " + ex.Message);
            }
        }
        private void imgTitleLeftClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in imgTitleLeftClose_MouseLeftButtonDown - " + ex.Message);
            }
        }
        /// <summary>
        /// This handler only closes the window; no other action runs here.
        /// </summary>
        private void txtRecoverBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in txtRecoverBtn_MouseLeftButtonDown - " + ex.Message);
            }
        }

        private void imgCloseBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile("ImageDetails Error in imgCloseBtn_MouseLeftButtonDown - " + ex.Message);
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

        /// <summary>
        /// Holds image metadata as strings. The constructor fills physicalDimension, height, width,
        /// both resolutions, memorySize, mimeType and dateTaken1. The other fields stay null unless
        /// a caller sets them through their properties.
        /// </summary>
        public class ImageInfo
        {
            // DateTime layout: YYYY:MM:DD hh:mm:ss
            private string dimensions;
            private string resolution;
            private string imageDescription;
            private string artist;
            private string copyright;
            private string userComment;
            private string rating;
            private string software;
            private string focalLength;
            private string physicalDimension;
            private string width;
            private string height;
            private string verticalResolution;
            private string horizontalResolution;
            private string memorySize;
            private string mimeType;
            private string dateTaken1;

            public string Width
            {
                get { return width; }
                set { width = value; }
            }

            public string Height
            {
                get { return height; }
                set { height = value; }
            }

            public string VerticalResolution
            {
                get { return verticalResolution; }
                set { verticalResolution = value; }
            }

            public string HorizontalResolution
            {
                get { return horizontalResolution; }
                set { horizontalResolution = value; }
            }

            public string MemorySize
            {
                get { return memorySize; }
                set { memorySize = value; }
            }

            public string MimeType
            {
                get { return mimeType; }
                set { mimeType = value; }
            }

            public string PhysicalDimension
            {
                get { return physicalDimension; }
                set { physicalDimension = value; }
            }

            public string Dimensions
            {
                get { return dimensions; }
                set { dimensions = value; }
            }

            public string Resolution
            {
                get { return resolution; }
                set { resolution = value; }
            }

            public string ImageDescription
            {
                get { return imageDescription; }
                set { imageDescription = value; }
            }

            public string Artist
            {
                get { return artist; }
                set { artist = value; }
            }

            public string Copyright
            {
                get { return copyright; }
                set { copyright = value; }
            }

            public string UserComment
            {
                get { return userComment; }
                set { userComment = value; }
            }

            public string Rating
            {
                get { return rating; }
                set { rating = value; }
            }

            public string Software
            {
                get { return software; }
                set { software = value; }
            }

            public string FocalLength
            {
                get { return focalLength; }
                set { focalLength = value; }
            }

            public string DateTaken1
            {
                get { return dateTaken1; }
                set { dateTaken1 = value; }
            }

            /// <summary>
            /// The steps run in order inside one try, so a failure keeps the fields already set. If
            /// DateTaken throws on a malformed value, the size and MIME type are kept and
            /// DateTaken1 stays null. Zero or negative sizes and resolutions are skipped and leave
            /// their fields null, and a null image leaves every field null.
            /// </summary>
            public ImageInfo(System.Drawing.Image img)
            {
                try
                {
                    if (img != null)
                    {
                        // PhysicalDimension is a SizeF, so the stored string takes its
                        // "{Width=..., Height=...}" form.
                        this.physicalDimension = img.PhysicalDimension.ToString();
                        {

                            if (img.Height > 0)
                            {
                                this.height = img.Height.ToString();
                            }

                            if (img.Width > 0)
                            {
                                this.width = img.Width.ToString();
                            }

                            if (img.VerticalResolution > 0)
                            {
                                this.verticalResolution = img.VerticalResolution.ToString();
                            }

                            if (img.HorizontalResolution > 0)
                            {
                                this.horizontalResolution = img.HorizontalResolution.ToString();
                            }

                            if (img != null)
                            {
                                this.memorySize = img.GetSizeOfImage().ToString();
                                this.mimeType = img.GetMimeType();
                                DateTime aDate = DateTaken(img);
                                this.DateTaken1 = aDate.ToString();
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    cUtils.WriteToFile("Image Info Error in ImageInfo constructor: " + ex.Message);
                }
            }

            /// <summary>
            /// Reads the ASCII value stored under property 36867 and splits it on colons and
            /// spaces. The first six parts are taken as year, month, day, hour, minute and second,
            /// in that order.
            /// </summary>
            public DateTime DateTaken(System.Drawing.Image getImage)
            {
                const int propId = 36867;
                // PropertyIdList is an int array, and this check avoids the ArgumentException that
                // GetPropertyItem throws for an ID the image lacks.
                if (getImage.PropertyIdList.Contains(propId))
                {
                    var propValue = getImage.GetPropertyItem(propId).Value;
                    var dateTakenValue = System.Text.Encoding.ASCII.GetString(propValue);

                    // The dateTakenValue will look like : 2005:01:03 08:24:12 
                    string[] dateTime = dateTakenValue.Split(':', ' ');
                    // Fewer than six parts throws IndexOutOfRangeException, and a non-numeric part
                    // throws FormatException. An out-of-range month, day or time throws
                    // ArgumentOutOfRangeException from the DateTime constructor. None of these is
                    // caught here, so they reach the caller's handler.
                    int year = int.Parse(dateTime[0]);
                    int month = int.Parse(dateTime[1]);
                    int day = int.Parse(dateTime[2]);
                    int hour = int.Parse(dateTime[3]);
                    int minute = int.Parse(dateTime[4]);
                    int second = int.Parse(dateTime[5]);
                    return new DateTime(year, month, day, hour, minute, second);
                }  // If date taken metadata is not available, insert default value
                // This is returned when the property is absent. The fixed string is parsed with
                // the current culture on each call, and the ImageInfo constructor stores the
                // result's ToString as DateTaken1.
                return DateTime.Parse("01.01.0001");
            }
        }
    }
}
