/*
 * Holds one photo entry's file data and display state as an item that WPF bindings can watch:
 * names, size, dates, dimension strings, System.Drawing and WPF images, raw bytes, check and
 * status flags and captions loaded by key from cResourceManager. Both constructors first set the
 * same defaults. The long constructor then copies every argument in through the property setters
 * and reloads the captions. Nearly every setter raises PropertyChanged with an empty name, which
 * WPF treats as "all properties changed", while IsMatch and IsParentMatch name themselves and fire
 * only on a real change. Items can hold child items of the same type in PRImageLst.
 */
namespace PhotoRecoveryWPF.CustomizedControl
{
    using PhotoRecoveryWPF.DataClasses.lang;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Disposing does not release the two System.Drawing images or the byte array the item holds;
    /// see Dispose.
    /// </summary>
    public class PhotoRecoveryImageList : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Child items of the same type, so items can form a tree; IsMatches and IsParentMatch
        /// carry the search result for an item. The parameterless constructor creates this
        /// collection, but the long one leaves it null.
        /// </summary>
        private ObservableCollection<PhotoRecoveryImageList> _PRImageLst;
        private long _id;
        private long _photoId;
        private string _fileName;
        private string _orginalFileName;
        private double _fileSize;
        private string _fileExtension;
        private string _modifiedDate;
        private string _createdDate;
        private string _accessedDate;
        private string _cDate;
        private string _pImageSize;
        private string _heigntWidth;
        private string _height;
        private string _width;
        private System.Drawing.Image _thumbImage;
        private System.Drawing.Image _imageData;
        private ImageSource _images;
        private ImageSource _imagesThumb;
        private bool _isChecked;
        private bool _isExpired;
        private bool _isRegister;
        private bool _isChkActive;
        private bool _isRecoverActive;
        /// <summary>
        /// Raw bytes kept next to the two System.Drawing images and the two ImageSource values; the
        /// item only stores them and converts nothing between them.
        /// </summary>
        private byte[] _imageBytes;
        private string _isRecovered;
        private string _isProcessing;
        private string _isNoPreviewAvailable;
        private string _isRecoveryPossible;
        private string _isBackgroundProcess;
        /// <summary>
        /// Backing store for RecocerText, and also the field the Reover_TEXT setter writes, so
        /// setting either property changes what RecocerText returns.
        /// </summary>
        private string _recocerText;
        private string _isTimer;
        private bool _isProcessPart;
        private Thickness _marginSet;
        private System.Windows.Media.Color _forgColor;
        private int _winHeight;
        private int _winWidth;
        private int _fileLength;
        private string _showFileName;
        private string _showFileNameView;
        private bool _isSucess;
        private bool _isMatch;
        private bool _isParentMatch;
        private string _location;
        /// <summary>
        /// Set from the "RecoverTxt" resource in both constructors, but no property in this class
        /// reads it.
        /// </summary>
        private string _recoverText;

        public PhotoRecoveryImageList()
        {
            this._isRecovered = "";
            this._isProcessing = "";
            this._isNoPreviewAvailable = "";
            this._isRecoveryPossible = "";
            this._isBackgroundProcess = "";
            this._marginSet = new Thickness(0.0, 0.0, 0.0, 0.0);
            this._forgColor = Colors.White;
            // Items start as matching, so before any search has run, every item counts as a match.
            this._isMatch = true;
            this._location = "";
            this.PRImageLst = new ObservableCollection<PhotoRecoveryImageList>();
            // The caption is read from cResourceManager when the item is built. Its language is
            // the one active at that moment until s_Init reloads it.
            this._recoverText = cResourceManager.LoadString("RecoverTxt");
        }

        /// <summary>
        /// Reloads the captions the constructor sets, in the current language.
        /// </summary>
        public void s_Init()
        {
            // The Reover_TEXT setter stores into the same field RecocerText reads, so after this
            // call RecocerText holds the freshly loaded "RecoverTxt" caption.
            Reover_TEXT = cResourceManager.LoadString("RecoverTxt");
            IsProcessing = cResourceManager.LoadString("Processing");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The default empty name makes WPF re-read every binding on this item, not just one
        /// property.
        /// </summary>
        private void OnPropertyChanged(string propertyName = "")
        {
            try
            {
                // With no handlers attached, for example while a constructor is still running,
                // this raises nothing. The catch also keeps an exception thrown by a bound handler
                // from reaching the setter that raised the event.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The setter raises no change notification, so a view already bound to the old collection
        /// is not told when it is replaced.
        /// </summary>
        public ObservableCollection<PhotoRecoveryImageList> PRImageLst
        {
            get => 
                this._PRImageLst;
            set
            {
                this._PRImageLst = value;
            }
        }

        public bool IsMatch
        {
            get => 
                this._isMatch;
            set
            {
                // Raises the event only when the value really changes, and names the property,
                // unlike most setters below that announce a change of every property.
                if (value != this._isMatch)
                {
                    this._isMatch = value;
                    this.OnPropertyChanged("IsMatch");
                }
            }
        }

        public bool IsParentMatch
        {
            get => 
                this._isParentMatch;
            set
            {
                if (value != this._isParentMatch)
                {
                    this._isParentMatch = value;
                    this.OnPropertyChanged("IsParentMatch");
                }
            }
        }

        /// <summary>
        /// Read only by IsMatches, where it decides whether a matching item also marks
        /// IsParentMatch true.
        /// </summary>
        public bool TemplateType { get; set; }

        /// <summary>
        /// Case-insensitive substring search in FileName. A null or empty term matches without
        /// touching IsParentMatch. For example, "IMG" against "img_001.jpg" returns true and copies
        /// TemplateType into IsParentMatch. A null FileName, or a name without the term, returns
        /// false and clears IsParentMatch.
        /// </summary>
        private bool IsMatches(string find)
        {
            if (string.IsNullOrEmpty(find))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.FileName) && this.FileName.ToLower().Contains(find.ToLower()))
            {
                this.IsParentMatch = this.TemplateType;
                return true;
            }
            this.IsParentMatch = false;
            return false;
        }

        /// <summary>
        /// Id and PhotoID arrive as int and widen to long, and FileSize arrives as long and is
        /// stored as double.
        /// </summary>
        public PhotoRecoveryImageList(int Id, int PhotoID, string FileName, string OrginalFileName, long FileSize, string HeigntWidth, string FileExtension, string ModifiedDate, string CreatedDate, string AccessedDate, bool IsSucess, string CDate, string Size, System.Drawing.Image ThumbImage, System.Drawing.Image ImageData, byte[] imageBytes, ImageSource Images, ImageSource Images_Thumb, bool IsChecked, bool IsRegister, bool IsChkActive, bool IsRecoverActive, string IsRecovered, string IsTimer, string RecocerText, int Win_Height, int Win_Width, int FileLength, string ShowFileName, string ShowFileNameView, string Loc)
        {
            // Repeats the parameterless constructor's defaults, because this constructor does not
            // chain to it; PRImageLst is the one default it does not set.
            this._isRecovered = "";
            this._isProcessing = "";
            this._isNoPreviewAvailable = "";
            this._isRecoveryPossible = "";
            this._isBackgroundProcess = "";
            this._marginSet = new Thickness(0.0, 0.0, 0.0, 0.0);
            this._forgColor = Colors.White;
            this._isMatch = true;
            this._location = "";
            this._recoverText = cResourceManager.LoadString("RecoverTxt");
            // If any assignment throws, the catch swallows the exception and every later property
            // keeps its default, with no sign of failure to the caller.
            try
            {
                this.id = Id;
                this.PhotoID = PhotoID;
                this.FileName = FileName;
                this.OrginalFileName = OrginalFileName;
                this.FileSize = FileSize;
                this.HeigntWidth = HeigntWidth;
                this.FileExtension = FileExtension;
                this.ModifiedDate = ModifiedDate;
                this.CreatedDate = CreatedDate;
                this.AccessedDate = AccessedDate;
                this.IsSucess = IsSucess;
                this.CDate = CDate;
                this.PImageSize = Size;
                this.ThumbImage = ThumbImage;
                this.ImageData = ImageData;
                this.imageBytes = imageBytes;
                this.Images = Images;
                this.Images_Thumb = Images_Thumb;
                this.IsChecked = IsChecked;
                this.IsRegister = IsRegister;
                this.IsChkActive = IsChkActive;
                this.IsRecovered = IsRecovered;
                this.IsRecoverActive = IsRecoverActive;
                this.IsTimer = IsTimer;
                // Overwritten a few lines later: Reover_TEXT writes the same field, so the
                // RecocerText argument is replaced by the loaded "RecoverTxt" caption.
                this.RecocerText = RecocerText;
                this.Win_Height = Win_Height;
                this.Win_Width = Win_Width;
                this.FileLength = FileLength;
                this.ShowFileName = ShowFileName;
                this.ShowFileNameView = ShowFileNameView;
                this.Location = Loc;
                this.Reover_TEXT = cResourceManager.LoadString("RecoverTxt");
                // IsProcessing is filled with the "Processing" caption here, whatever state the
                // caller passed in other status strings.
                this.IsProcessing = cResourceManager.LoadString("Processing");
                // Items made by this constructor get a 20/40 left/top margin, while the
                // parameterless constructor leaves every side at zero.
                this.MarginSet = new Thickness(20.0, 40.0, 0.0, 0.0);
                this.ForgColor = Colors.White;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// From here on, setters assign without comparing to the old value and raise
        /// PropertyChanged with an empty name, so each assignment, even of an unchanged value,
        /// refreshes all bindings on the item.
        /// </summary>
        public long id
        {
            get => 
                this._id;
            set
            {
                this._id = value;
                this.OnPropertyChanged("");
            }
        }

        public long PhotoID
        {
            get => 
                this._photoId;
            set
            {
                this._photoId = value;
                this.OnPropertyChanged("");
            }
        }

        public string FileName
        {
            get => 
                this._fileName;
            set
            {
                this._fileName = value;
                this.OnPropertyChanged("");
            }
        }

        public string OrginalFileName
        {
            get => 
                this._orginalFileName;
            set
            {
                this._orginalFileName = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Stored as double, although the long constructor passes a long byte count in.
        /// </summary>
        public double FileSize
        {
            get => 
                this._fileSize;
            set
            {
                this._fileSize = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Kept as one string beside the separate Height and Width strings. No code here splits it
        /// into those two or keeps them in step.
        /// </summary>
        public string HeigntWidth
        {
            get => 
                this._heigntWidth;
            set
            {
                this._heigntWidth = value;
                this.OnPropertyChanged("");
            }
        }

        public string Height
        {
            get => 
                this._height;
            set
            {
                this._height = value;
                this.OnPropertyChanged("");
            }
        }

        public string Width
        {
            get => 
                this._width;
            set
            {
                this._width = value;
                this.OnPropertyChanged("");
            }
        }

        public string FileExtension
        {
            get => 
                this._fileExtension;
            set
            {
                this._fileExtension = value;
                this.OnPropertyChanged("");
            }
        }

        public string ModifiedDate
        {
            get => 
                this._modifiedDate;
            set
            {
                this._modifiedDate = value;
                this.OnPropertyChanged("");
            }
        }

        public string CreatedDate
        {
            get => 
                this._createdDate;
            set
            {
                this._createdDate = value;
                this.OnPropertyChanged("");
            }
        }

        public string AccessedDate
        {
            get => 
                this._accessedDate;
            set
            {
                this._accessedDate = value;
                this.OnPropertyChanged("");
            }
        }

        public string Location
        {
            get => 
                this._location;
            set
            {
                this._location = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsSucess
        {
            get => 
                this._isSucess;
            set
            {
                this._isSucess = value;
                this.OnPropertyChanged("");
            }
        }

        public string CDate
        {
            get => 
                this._cDate;
            set
            {
                this._cDate = value;
                this.OnPropertyChanged("");
            }
        }

        public string PImageSize
        {
            get => 
                this._pImageSize;
            set
            {
                this._pImageSize = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The getter ignores the stored value and loads "RecoverTxt" on every read, so it always
        /// follows the current language. The setter writes the RecocerText field and never changes
        /// what this getter returns.
        /// </summary>
        public string Reover_TEXT
        {
            get => 
                cResourceManager.LoadString("RecoverTxt");
            set
            {
                this._recocerText = value;
                this.OnPropertyChanged("");
            }
        }

        public System.Drawing.Image ThumbImage
        {
            get => 
                this._thumbImage;
            set
            {
                this._thumbImage = value;
                this.OnPropertyChanged("");
            }
        }

        public System.Drawing.Image ImageData
        {
            get => 
                this._imageData;
            set
            {
                this._imageData = value;
                this.OnPropertyChanged("");
            }
        }

        public byte[] imageBytes
        {
            get => 
                this._imageBytes;
            set
            {
                this._imageBytes = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Reading Width is a probe: when no image has been set, the null reference throws and the
        /// getter falls back to a default picture instead of returning null.
        /// </summary>
        public ImageSource Images
        {
            get
            {
                try
                {
                    double width = this._images.Width;
                    return this._images;
                }
                catch (Exception)
                {
                    // A new BitmapImage is built on every read while _images is unset, since the
                    // fallback is not stored. The relative Uri resolves against the application's
                    // base location.
                    return new BitmapImage(new Uri("../../Resorces/Normal.png", UriKind.Relative));
                }
            }
            set
            {
                // OnPropertyChanged already swallows handler exceptions, so this catch only guards
                // the plain field assignment.
                try
                {
                    this._images = value;
                    this.OnPropertyChanged("");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unlike Images, this getter has no fallback and returns null when no thumbnail was set.
        /// </summary>
        public ImageSource Images_Thumb
        {
            get => 
                this._imagesThumb;
            set
            {
                this._imagesThumb = value;
                this.OnPropertyChanged("");
            }
        }

        public Thickness MarginSet
        {
            get => 
                this._marginSet;
            set
            {
                this._marginSet = value;
                this.OnPropertyChanged("");
            }
        }

        public System.Windows.Media.Color ForgColor
        {
            get => 
                this._forgColor;
            set
            {
                this._forgColor = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsChecked
        {
            get => 
                this._isChecked;
            set
            {
                this._isChecked = value;
                this.OnPropertyChanged("");
            }
        }

        // Cleared once ProcessRecoveredPhotos has built the item's preview again after a recovery.
        public bool isSelected { get; set; }

        // The Recover tab opens its page for a checked photo (IsFlagForVerify) that is not among the
        // photos already recovered (the trial's memory, cGlobal.RecoveredPhotoIds).
        public bool IsFlagForVerify { get { return this.IsChecked; } }
        /// <summary>
        /// Looks up PhotoID's decimal string form, so the stored ids must be written the same way;
        /// photo 42 must appear as "42".
        /// </summary>
        public bool IsAlreadyRecovered { get { return PhotoRecoveryWPF.DataClasses.Helper.cGlobal.RecoveredPhotoIds.Contains(this.PhotoID.ToString()); } }

        // Locks the item while a recovery runs (MainWindow's EnableControlsClosure).
        public bool IsEnabled { get; set; } = true;

        public bool IsExpired
        {
            get => 
                this._isExpired;
            set
            {
                this._isExpired = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsProcessPart
        {
            get => 
                this._isProcessPart;
            set
            {
                this._isProcessPart = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsRegister
        {
            get => 
                this._isRegister;
            set
            {
                this._isRegister = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsChkActive
        {
            get => 
                this._isChkActive;
            set
            {
                this._isChkActive = value;
                this.OnPropertyChanged("");
            }
        }

        public bool IsRecoverActive
        {
            get => 
                this._isRecoverActive;
            set
            {
                this._isRecoverActive = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// IsRecovered, IsProcessing, IsNoPreviewAvailable, IsRecoveryPossible and
        /// IsBackgroundProcess are strings, not flags. Each starts as an empty string so that bound
        /// text shows nothing until a caption is assigned.
        /// </summary>
        public string IsRecovered
        {
            get => 
                this._isRecovered;
            set
            {
                this._isRecovered = value;
                this.OnPropertyChanged("");
            }
        }

        public string IsProcessing
        {
            get => 
                this._isProcessing;
            set
            {
                this._isProcessing = value;
                this.OnPropertyChanged("");
            }
        }

        public string IsNoPreviewAvailable
        {
            get => 
                this._isNoPreviewAvailable;
            set
            {
                this._isNoPreviewAvailable = value;
                this.OnPropertyChanged("");
            }
        }

        public string IsRecoveryPossible
        {
            get => 
                this._isRecoveryPossible;
            set
            {
                this._isRecoveryPossible = value;
                this.OnPropertyChanged("");
            }
        }

        public string IsBackgroundProcess
        {
            get => 
                this._isBackgroundProcess;
            set
            {
                this._isBackgroundProcess = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The parameterless constructor leaves this string null, not empty like the other status
        /// strings.
        /// </summary>
        public string IsTimer
        {
            get => 
                this._isTimer;
            set
            {
                this._isTimer = value;
                this.OnPropertyChanged("");
            }
        }

        public string RecocerText
        {
            get => 
                this._recocerText;
            set
            {
                this._recocerText = value;
                this.OnPropertyChanged("");
            }
        }

        public int Win_Height
        {
            get => 
                this._winHeight;
            set
            {
                this._winHeight = value;
                this.OnPropertyChanged("");
            }
        }

        public int Win_Width
        {
            get => 
                this._winWidth;
            set
            {
                this._winWidth = value;
                this.OnPropertyChanged("");
            }
        }

        public int FileLength
        {
            get => 
                this._fileLength;
            set
            {
                this._fileLength = value;
                this.OnPropertyChanged("");
            }
        }

        public string ShowFileName
        {
            get => 
                this._showFileName;
            set
            {
                this._showFileName = value;
                this.OnPropertyChanged("");
            }
        }

        public string ShowFileNameView
        {
            get => 
                this._showFileNameView;
            set
            {
                this._showFileNameView = value;
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Forces a blocking collection of the whole managed heap, not just of this item, so
        /// calling it once per item in a long list runs one full collection per call.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
            // The class declares no finalizer, so this call has no effect on finalization of this
            // item.
            GC.SuppressFinalize(this);
        }
    }
}
