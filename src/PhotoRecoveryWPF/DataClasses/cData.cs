/*
 * Reads a SQLite database of found files and turns each row into a PhotoRecoveryImageList item
 * held in the shared cGlobal lists. A caller sets or accepts the default folder and file name,
 * opens the instance connection, then runs one of the select methods. Each select method reads
 * rows by column ordinal, pulls the ImageData blob in chunks, and hands the row to a builder that
 * decodes a preview or falls back to a placeholder. SelectData with two queries fills
 * PRImageTempList, reruns through the static isdb flag when the read loop fails, then copies the
 * items into PRImageList; SelectFullData and SelectDataLast fill PRImageFullyList and
 * PRImageListLast. Progress goes out through oShowDeleteProgressEvent, and Dispose releases the
 * instance's connection objects.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
namespace PhotoRecoveryWPF.DataClasses
{
    /// <summary>
    /// Summary description for Data.
    /// </summary>
    public class cData : IDisposable
    {
        /// <summary>
        /// Signature of the per-row progress callback. ExposeDelegateProperties raises it once per
        /// row from SelectTempData and SelectDataLast.
        /// </summary>
        public delegate void delShowDeleteProgress(PhotoRecovery.DataClasses.Helper.cProgressArgs oProgressArgs);
        public event delShowDeleteProgress oShowDeleteProgressEvent;
        /// <summary>
        /// A single args object, created lazily and reused for every event. A handler that keeps
        /// the reference will see it overwritten by later rows.
        /// </summary>
        public PhotoRecovery.DataClasses.Helper.cProgressArgs oProgressArgsClass;

        /// <summary>
        /// The results table the scan writes, one row per found file, in the column order the
        /// readers below use by ordinal (0 id ... 9 Location). cGlobal's filter and size queries
        /// read it as Image_Tb; a scan is of one drive the user picked (DriveId 0, ScanPath
        /// "Manually") and keeps no rows of its own in ScanImage_Tb.
        /// </summary>
        public const string ResultsTableSql = "CREATE TABLE IF NOT EXISTS PhotoRecovery (id INTEGER PRIMARY KEY AUTOINCREMENT, PhotoID INTEGER, FileName TEXT, ImageSize REAL, ImageExtension TEXT, ModifiedDate INTEGER, CreatedDate INTEGER, AccessedDate INTEGER, ImageData BLOB, Location TEXT, ImageWidth INTEGER, ImageHeight INTEGER);"
            + "CREATE VIEW IF NOT EXISTS Image_Tb AS SELECT *, id AS ImageId, 0 AS DriveId FROM PhotoRecovery;"
            + "CREATE VIEW IF NOT EXISTS ScanImage_Tb AS SELECT * FROM Image_Tb WHERE 0;"
            + "CREATE VIEW IF NOT EXISTS Drive_Tb AS SELECT 0 AS DriveId, 0 AS TrackSize;"
            + "CREATE VIEW IF NOT EXISTS ScanRecord_tb AS SELECT 0 AS DriveId, 'Manually' AS ScanPath;";

        /// <summary>
        /// Defaults filled by InitializeConnection. The constructor copies them into the working
        /// fields, which the ConnectionString, DatabasePath and DatabaseName properties can then
        /// override.
        /// </summary>
        String _sDefaultConnectionString;
        String _sDefaultDatabaseName;
        String _sDefaultDatabasePath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeConnection()
        {
            // This suffix is appended after the data source by OpenDatabase. For a folder C:\Data\
            // and the name below, the result is "Data Source=C:\Data\PhotoRecovery.db;Version=3;".
            _sDefaultConnectionString = @";Version=3;";
            _sDefaultDatabaseName = "PhotoRecovery.db";
            // The common application data folder. SelectTempData builds the same full path on its
            // own instead of reading these fields.
            _sDefaultDatabasePath = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.getCommonAppDataApplicationPath();
        }
        String _sConnectionString;
        public string ConnectionString
        {
            get { return _sConnectionString; }
            set { _sConnectionString = value; }
        }

        /// <summary>
        /// Stored for the parameterless OpenDatabase, which passes it, together with Password, to
        /// the three-argument overload.
        /// </summary>
        String _sUserName;
        public string UserName
        {
            get { return _sUserName; }
            set { _sUserName = value; }
        }

        String _sPassword;
        public string Password
        {
            get { return _sPassword; }
            set { _sPassword = value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public cData()
        {
            _sDefaultConnectionString = string.Empty;
            _sDefaultDatabaseName = string.Empty;
            _sDefaultDatabasePath = string.Empty;
            // Any failure here is swallowed. The working fields and the connection may then stay
            // unset, but OpenDatabase creates a new connection if the property is still null.
            try
            {
                InitializeConnection();
                _sConnectionString = _sDefaultConnectionString;
                _sDatabaseFileName = _sDefaultDatabaseName;
                _sDatabaseFilePath = _sDefaultDatabasePath;
                // The connection starts without a connection string and cannot be opened until
                // OpenDatabase assigns one.
                oSQLiteConnection = new SQLiteConnection();
                oSQLitecommand = oSQLiteConnection.CreateCommand();
            }catch (Exception ex) { }
        }

        #region Properties
        /// <summary>
        /// Database Connection String
        /// </summary>
        public System.Data.SQLite.SQLiteConnection oSQLiteConnection { get; set; }
        public string DatabasePath
        {
            get
            {
                return _sDatabaseFilePath;
            }
            set
            {
                _sDatabaseFilePath = value;
                // Ensures a trailing backslash: "C:\Data" becomes "C:\Data\", and "C:\Data\" is
                // kept as is. An empty value throws here, because the index read is -1.
                if(_sDatabaseFilePath[_sDatabaseFilePath.Length -1].ToString() != "\\") { _sDatabaseFilePath = _sDatabaseFilePath + "\\"; }
                
            }
        }

        /// <summary>
        /// Database Name
        /// </summary>
        public string DatabaseName
        {
            get { return _sDatabaseFileName; }
            set { _sDatabaseFileName = value; }
        }

        /// <summary>
        /// Folder and file name that IsExitsDBPath, OpenDatabase and IsMovie join with
        /// Path.Combine.
        /// </summary>
        private string _sDatabaseFilePath;
        private string _sDatabaseFileName;
        public DataSet oDsUpdate;

        public SQLiteCommand oCommand;
        public SQLiteCommandBuilder oCommandBuilder;
        /// <summary>
        /// Released by Dispose, like the adapter and builder below, whenever it is set.
        /// </summary>
        public SQLiteTransaction oSQLiteTransaction { get; set; }
        public SQLiteCommandBuilder oSQLiteCommandBuilder { get; set; }
        public SQLiteDataAdapter oSQLiteDataAdapter { get; set; }
        /// <summary>
        /// The command on the instance connection. The constructor creates it, and
        /// SelectData(string, ref DataTable) replaces it and disposes it after each query.
        /// </summary>
        public SQLiteCommand oSQLitecommand { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Is Exits Database in SQLite?
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExitsDBPath()
        {
            // True only when a file exists at the folder joined with the name. Any exception, such
            // as one from an unset path, gives false instead of propagating.
            bool bResult = true;
            try
            {
                if (File.Exists(Path.Combine(_sDatabaseFilePath, _sDatabaseFileName)))
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                bResult = false;
            }

            return bResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean OpenDatabase()
        {
            Boolean bResult = true;

            try
            {
                // Joins folder and name, then opens with the stored credentials. A throw before
                // the overload runs, for example from a null path, is turned into false.
                string sDataSource = Path.Combine(_sDatabaseFilePath, _sDatabaseFileName);
                bResult = OpenDatabase(sDataSource, _sUserName, _sPassword);
            }
            catch (Exception ex)
            {
                // Close connection
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// Open SQLite Database connection passing datasource,username and password as inputs
        /// </summary>
        /// <param name="sDataSource"></param>
        /// <param name="sUserName"></param>
        /// <param name="sPassword"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean OpenDatabase(String sDataSource, String sUserName, String sPassword)
        {
            Boolean bResult = true;

            try
            {
                // For example, "Data Source=" plus "C:\Data\PhotoRecovery.db" plus ";Version=3;".
                string sMyConnection = @"Data Source=" + sDataSource + _sConnectionString;
                // Dispose sets the connection to null, so the connection and its command are
                // recreated here and the instance can be opened again after disposal.
                if (oSQLiteConnection == null)
                {
                    oSQLiteConnection = new SQLiteConnection();
                    oSQLitecommand = oSQLiteConnection.CreateCommand();
                }
                oSQLiteConnection.ConnectionString = sMyConnection;
                // Any failure, such as a bad path or an open that fails, returns false rather than
                // throwing.
                oSQLiteConnection.Open();

            }
            catch (Exception ex)
            {
                // Close connection
                bResult = false;
            }
            return bResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool doesTableExist(string tableName)
        {
            // Without a "data source=" part in the connection string, the file check is skipped
            // and the query below decides the result.
            bool rs = false;
            try
            {
                string connectionString = oSQLiteConnection.ConnectionString.ToLower();
                if (connectionString.IndexOf("data source=") != -1)
                {
                    // Cuts the file path out of the lowercased string. For "data
                    // source=c:\data\photorecovery.db;version=3;" it keeps
                    // "c:\data\photorecovery.db", which ends at the first "db;".
                    connectionString = connectionString.Substring(connectionString.IndexOf("data source=") + "data source=".Length);
                    connectionString = connectionString.Substring(0, connectionString.IndexOf("db;") + "db".Length);
                    // SQLite by default creates a missing database file on open. Returning early
                    // avoids leaving a new empty file behind just to answer this question.
                    if (!System.IO.File.Exists(connectionString))
                    {
                        return false;
                    }
                }
                SQLiteCommand command = new SQLiteCommand(oSQLiteConnection.ConnectionString);
                command.Connection = oSQLiteConnection;
                // The connection is closed and reopened whatever its state, then closed again
                // after the query. Callers get it back closed even if they opened it themselves.
                if (oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                   oSQLiteConnection.Close();
                }
                oSQLiteConnection.Open();
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@tableName;";
                // The table name is bound as a parameter, not concatenated.
                command.Parameters.AddWithValue("@tableName", tableName);
                SQLiteDataReader reader = command.ExecuteReader();
                // A row means a real table of exactly that name exists. Views such as Image_Tb do
                // not count, because the query filters on type 'table'.
                if (reader.HasRows)
                    rs = true;
                else
                    rs = false;
                reader.Dispose();
                oSQLiteConnection.Close();
                command.Dispose();
            }
            catch (System.Exception ex)
            {
                // Errors are logged with the table name, and the table is then reported as absent.
                cUtils.WriteToFile(string.Format("'{0}' - {1}", tableName, ex.Message));
                rs = false;
            }
            return rs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectData(String sSqlQuery, ref DataTable Dt)
        {

            try
            {
                SQLiteDataAdapter oDbDataAdapter = new SQLiteDataAdapter();
                // Rows are added to Dt only if the PhotoRecovery table exists; otherwise Dt is
                // left as passed. The check returns with the connection closed, and Fill opens and
                // closes it around the query.
                if (doesTableExist("PhotoRecovery"))
                {
                    oSQLitecommand = new SQLiteCommand(sSqlQuery, oSQLiteConnection);
                    new SQLiteDataAdapter(this.oSQLitecommand).Fill(Dt);
                    this.oSQLitecommand.Dispose();
                }
            }
            catch (Exception sqlEx)
            {

                // Errors are logged with the query text and not rethrown, so a caller cannot tell
                // a failed query from an empty result.
                cUtils.WriteToFile(string.Format("'{0}' - {1}", sSqlQuery, sqlEx.Message));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExposeDelegateProperties(String CustomMessage, Boolean PrintOnNewLine, String sFileName, int Progress, int MaxCount)
        {
            // The args object is created even when no handler is attached, but its fields are set
            // and the event raised only when one is.
            if (this.oProgressArgsClass == null)
            {
                this.oProgressArgsClass = new PhotoRecovery.DataClasses.Helper.cProgressArgs();
            }
            if (this.oShowDeleteProgressEvent != null)
            {
                this.oProgressArgsClass.CustomMessage = CustomMessage;
                this.oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                this.oProgressArgsClass.ScanItem = sFileName;
                this.oProgressArgsClass.MaxCount = MaxCount;
                this.oProgressArgsClass.Progress = Progress;
                this.oShowDeleteProgressEvent(this.oProgressArgsClass);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDisplayDate(DateTime dtDate)
        {
            // Joins two formatted forms of the date around the short time string, then upper-cases
            // the whole text for display.
            return (dtDate.ToString("") + "" + dtDate.ToShortTimeString() + "" + dtDate.ToString("")).ToUpper();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillImageListItem(PhotoRecoveryImageList oItem, SQLiteDataReader oReader, byte[] bImageData, DateTime createdDt, bool bChkActive, bool bRecoverActive)
        {
            // Reads by ordinal in PhotoRecovery column order, here 0 to 6 and 9. The typed getters
            // throw if a column holds another SQLite type, and every caller catches that.
            string sFileName = oReader.GetString(2);
            // The stored extension has no dot, so one is added ("jpg" becomes ".jpg"). It is
            // appended after each shortened name below.
            string sExtension = "." + oReader.GetString(4);
            oItem.IsChecked = false;
            oItem.IsRecovered = "";
            oItem.IsRegister = cGlobal.cRegDetails.IsRegistered;
            oItem.IsChkActive = bChkActive;
            oItem.IsRecoverActive = bRecoverActive;
            oItem.imageBytes = bImageData;
            // Three shortened forms of the name without extension are built for different views;
            // the third is limited by the 10 passed to AutoEllipsisStringValue.
            oItem.ShowFileName = cGlobal.AutoEllipsisStringValueView(Path.GetFileNameWithoutExtension(sFileName)) + sExtension;
            oItem.ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(Path.GetFileNameWithoutExtension(sFileName)) + sExtension;
            oItem.FileName = sFileName;
            oItem.OrginalFileName = cGlobal.AutoEllipsisStringValue(Path.GetFileNameWithoutExtension(sFileName), 10) + sExtension;
            oItem.CreatedDate = oReader.GetInt64(6).ToString();
            oItem.PhotoID = Convert.ToInt32(oReader.GetInt64(1));
            oItem.id = Convert.ToInt32(oReader.GetInt64(0));
            oItem.FileExtension = sExtension;
            oItem.ModifiedDate = oReader.GetInt64(5).ToString();
            oItem.AccessedDate = oReader.GetInt64(6).ToString();
            // Fixed size of the preview window, 750 by 500, the same in every builder.
            oItem.Win_Width = 750;
            oItem.Win_Height = 500;
            // FileLength holds the number of characters in the file name, not a byte count. The
            // byte count comes from column 3.
            oItem.FileLength = sFileName.Length;
            oItem.IsExpired = cGlobal.cRegDetails.IsExpired;
            oItem.CDate = GetDisplayDate(createdDt);
            // Column 3 is a REAL. Convert.ToInt64 rounds it before formatting, so 2048.6 becomes
            // 2049.
            oItem.PImageSize = cImageHelper.FormatFileSize(Convert.ToInt64(oReader.GetDouble(3)));
            oItem.Location = oReader.GetString(9);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SQlOption_Select_1(SQLiteDataReader oReader, byte[] bImageData, DateTime createdDt)
        {
            bool bChkActive = false;
            bool bRecoverActive = true;
            try
            {
                // Registered, unexpired copies get an active checkbox and an inactive recover
                // action. All other states get the reverse.
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    bChkActive = true;
                    bRecoverActive = false;
                }
                // The bytes are decoded twice. This decode gives the Image kept on the item, and
                // the stream below gives the preview and the bitmap for the thumbnail.
                Image oImage = cImageHelper.ByteArrayToImage(bImageData);
                Bitmap oBitmap = null;
                ImageSource oImageSource = null;
                try
                {
                    MemoryStream ms = new MemoryStream(bImageData);
                    // The preview is made from the decoded bitmap, which still carries the EXIF
                    // orientation; its copy outlives the stream and serves the thumbnail below.
                    using (Bitmap oDecoded = new Bitmap(ms))
                    {
                        oBitmap = new Bitmap(oDecoded);
                        oImageSource = cImageHelper.BitmapToImageSource(oDecoded, oReader.GetString(2));
                    }
                    ms.Close();
                    ms.Dispose();
                    // Memory is cleaned after the decode whether it worked or not. A failed decode
                    // only leaves the preview null.
                    MainWindow.CleanMemory();
                }
                catch (Exception ex)
                {
                    MainWindow.CleanMemory();
                }
                // When the stream decode gave no preview, a direct conversion of the bytes is
                // tried before the row falls back to a placeholder.
                if (oImageSource == null)
                {
                    oImageSource = cImageHelper.ByteArrayToImageSource(bImageData);
                }
                try
                {
                    // A full item needs both the Image and a preview. Otherwise SQlOption_Select_2
                    // adds a placeholder, so a row whose data cannot be decoded still appears.
                    if (oImage != null && oImageSource != null)
                    {
                        try
                        {
                            PhotoRecoveryImageList oItem = new PhotoRecoveryImageList();
                            FillImageListItem(oItem, oReader, bImageData, createdDt, bChkActive, bRecoverActive);
                            oItem.FileSize = Convert.ToInt64(oReader.GetDouble(3));
                            oItem.ImageData = oImage;
                            oItem.Images = oImageSource;
                            oItem.HeigntWidth = string.Concat(oImage.Width, "", oImage.Height);
                            oItem.Width = oImage.Width.ToString();
                            oItem.Height = oImage.Height.ToString();
                            oItem.Images_Thumb = cImageHelper.GetThumbnail(oBitmap);
                            oItem.ThumbImage = oImage;
                            oItem.IsSucess = true;
                            // Items go to the shared PRImageFullyList. Add is the last step of the
                            // try, so a throw before it never leaves a half-added item.
                            cGlobal.PRImageFullyList.Add(oItem);
                        }
                        catch
                        {
                            // A throw while building the item is replaced by a placeholder item
                            // for the same row.
                            SQlOption_Select_2(oReader, bImageData, createdDt);
                        }
                        // The bitmap copy is released once GetThumbnail has used it. The item
                        // keeps only the thumbnail and the decoded Image.
                        if (oBitmap != null)
                        {
                            oBitmap.Dispose();
                            oBitmap = null;
                        }
                        oImageSource = null;
                    }
                    else
                    {
                        SQlOption_Select_2(oReader, bImageData, createdDt);
                    }
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SQlOption_Select_2(SQLiteDataReader oReader, byte[] bImageData, DateTime createdDt)
        {
            bool bChkActive = false;
            bool bRecoverActive = true;
            try
            {
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    bChkActive = true;
                    bRecoverActive = false;
                }
                // The placeholder comes from an application resource; without it a blank 1x1 image
                // stands in, so the row still gives an item.
                object oResource = System.Windows.Application.Current.TryFindResource("");
                // The placeholder is encoded to PNG in memory and decoded again as a GDI+ Bitmap.
                // That Bitmap supplies the dimensions and the ImageData copy.
                PngBitmapEncoder oEncoder = new PngBitmapEncoder();
                oEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)oResource ?? BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4)));
                MemoryStream ms = new MemoryStream();
                oEncoder.Save(ms);
                ms.Flush();
                ms.Position = 0;
                Bitmap oBitmap = new Bitmap(ms);
                if (oBitmap != null)
                {
                    PhotoRecoveryImageList oItem = new PhotoRecoveryImageList();
                    FillImageListItem(oItem, oReader, bImageData, createdDt, bChkActive, bRecoverActive);
                    oItem.FileSize = Convert.ToInt64(oReader.GetDouble(3));
                    // A copy is stored because the decoded bitmap is disposed at the end of this
                    // method.
                    oItem.ImageData = new Bitmap(oBitmap);
                    // A missing resource casts to null, so the item then has no WPF preview image.
                    oItem.Images = (BitmapImage)oResource;
                    oItem.HeigntWidth = string.Concat(oBitmap.Width, "", oBitmap.Height);
                    oItem.Width = oBitmap.Width.ToString();
                    oItem.Height = oBitmap.Height.ToString();
                    oItem.ThumbImage = null;
                    // IsSucess false tells these placeholder items apart from the decoded ones
                    // built by SQlOption_Select_1.
                    oItem.IsSucess = false;
                    cGlobal.PRImageFullyList.Add(oItem);
                }
                ms.Close();
                ms.Dispose();
                if (oBitmap != null)
                {
                    oBitmap.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A throw before Add means this row gives no item at all; only a memory cleanup
                // follows.
                MainWindow.CleanMemory();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SQlOption_Select_Temp(ref SQLiteDataReader oReader, byte[] bImageData, DateTime createdDt)
        {
            bool bChkActive = false;
            bool bRecoverActive = true;
            try
            {
                MainWindow.CleanMemory();
                GC.Collect();
                try
                {
                    // Every item built here uses the placeholder. No preview is decoded, and
                    // Width, Height and HeigntWidth stay empty.
                    object oResource = System.Windows.Application.Current.TryFindResource("");
                    PngBitmapEncoder oEncoder = new PngBitmapEncoder();
                    oEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)oResource ?? BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4)));
                    MemoryStream ms = new MemoryStream();
                    oEncoder.Save(ms);
                    ms.Flush();
                    ms.Position = 0;
                    // Values are read with GetValue and converted instead of typed getters, so a
                    // column stored as another SQLite type still loads. Backslashes are removed
                    // from the name before it is escaped.
                    string sFileName = cGlobal.unicodeEscape(oReader.GetValue(2).ToString().Replace("\\", ""));
                    string sImageSize = string.Empty;
                    try
                    {
                        // A size that cannot be converted leaves PImageSize empty instead of
                        // dropping the row.
                        sImageSize = cImageHelper.FormatFileSize(Convert.ToInt64(oReader.GetValue(3)));
                    }
                    catch (Exception ex)
                    {
                    }
                    Bitmap oBitmap = new Bitmap(ms);
                    if (oBitmap != null)
                    {
                        string sExtension = "." + oReader.GetValue(4).ToString();
                        PhotoRecoveryImageList oItem = new PhotoRecoveryImageList();
                        oItem.IsChecked = false;
                        oItem.IsRecovered = "";
                        // Unlike the other builders, this one also sets the margin, foreground
                        // color, processing label and the preview and recovery text fields.
                        oItem.MarginSet = new Thickness(40, 50, 0, 0);
                        oItem.ForgColor = Colors.White;
                        oItem.IsProcessing = cResourceManager.LoadString("");
                        oItem.IsNoPreviewAvailable = "";
                        oItem.IsRecoveryPossible = "";
                        oItem.IsRegister = cGlobal.cRegDetails.IsRegistered;
                        oItem.IsChkActive = bChkActive;
                        oItem.IsRecoverActive = bRecoverActive;
                        // The raw bytes, which may be null, are kept on the item unchanged.
                        oItem.imageBytes = bImageData;
                        oItem.ShowFileName = cGlobal.AutoEllipsisStringValueView(Path.GetFileNameWithoutExtension(sFileName)) + sExtension;
                        oItem.ShowFileNameView = cGlobal.AutoEllipsisStringValueView_One(Path.GetFileNameWithoutExtension(sFileName)) + sExtension;
                        oItem.FileName = sFileName;
                        // FileSize here is the converted double without rounding, whereas
                        // SQlOption_Select_1 and _2 round it to a long.
                        oItem.FileSize = Convert.ToDouble(oReader.GetValue(3));
                        oItem.OrginalFileName = cGlobal.AutoEllipsisStringValue(Path.GetFileNameWithoutExtension(sFileName), 10) + sExtension;
                        oItem.CreatedDate = Convert.ToInt64(oReader.GetValue(6)).ToString();
                        oItem.PhotoID = Convert.ToInt32(oReader.GetValue(1));
                        oItem.id = Convert.ToInt32(oReader.GetValue(0));
                        oItem.FileExtension = sExtension;
                        oItem.ModifiedDate = oReader.GetValue(5).ToString();
                        oItem.AccessedDate = oReader.GetValue(6).ToString();
                        oItem.ImageData = oBitmap;
                        oItem.Images = (BitmapImage)oResource;
                        oItem.HeigntWidth = "";
                        oItem.Width = "";
                        oItem.Height = "";
                        oItem.Win_Width = 750;
                        oItem.Win_Height = 500;
                        oItem.IsProcessPart = false;
                        // FileLength counts the escaped name with its backslashes still in it, so
                        // it can differ from the length of FileName, which had them removed.
                        oItem.FileLength = cGlobal.unicodeEscape(oReader.GetValue(2).ToString()).Length;
                        oItem.IsSucess = false;
                        oItem.IsExpired = cGlobal.cRegDetails.IsExpired;
                        oItem.CDate = GetDisplayDate(createdDt);
                        oItem.PImageSize = sImageSize;
                        oItem.Location = oReader.GetValue(9).ToString();
                        // Items collect in PRImageTempList. SelectData copies them into
                        // PRImageList only after the whole query has been read.
                        cGlobal.PRImageTempList.Add(oItem);
                    }
                    ms.Dispose();
                }
                catch (Exception ex)
                {
                    // Failures are logged by message only, and the row then gives no item.
                    cUtils.WriteToFile(ex.Message);
                }
                GC.Collect();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(ex.Message);
            }
            GC.Collect();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SQlOption_Select_3(SQLiteDataReader oReader, byte[] bImageData, DateTime createdDt)
        {
            // Builds the same kind of placeholder item as SQlOption_Select_Temp, but fills it
            // through FillImageListItem and adds it to PRImageListLast. No registration check is
            // made, so the checkbox and recover flags keep these defaults. Failures drop the row
            // without logging.
            bool bChkActive = false;
            bool bRecoverActive = true;
            try
            {
                MainWindow.CleanMemory();
                GC.Collect();
                try
                {
                    object oResource = System.Windows.Application.Current.TryFindResource("");
                    PngBitmapEncoder oEncoder = new PngBitmapEncoder();
                    oEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)oResource ?? BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4)));
                    MemoryStream ms = new MemoryStream();
                    oEncoder.Save(ms);
                    ms.Flush();
                    ms.Position = 0;
                    Bitmap oBitmap = new Bitmap(ms);
                    if (oBitmap != null)
                    {
                        PhotoRecoveryImageList oItem = new PhotoRecoveryImageList();
                        FillImageListItem(oItem, oReader, bImageData, createdDt, bChkActive, bRecoverActive);
                        // FileSize is the unrounded double from column 3.
                        oItem.FileSize = Convert.ToDouble(oReader.GetDouble(3));
                        oItem.ImageData = oBitmap;
                        oItem.Images = (BitmapImage)oResource;
                        oItem.HeigntWidth = "";
                        oItem.Width = "";
                        oItem.Height = "";
                        oItem.IsSucess = false;
                        cGlobal.PRImageListLast.Add(oItem);
                    }
                    ms.Dispose();
                }
                catch (Exception ex)
                {
                }
                GC.Collect();
            }
            catch (Exception ex)
            {
            }
            GC.Collect();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectFullData(string sSqlQuery)
        {

            try
            {
                string sEnquiry = sSqlQuery;
                // Runs on its own connection built from the instance connection string, which
                // OpenDatabase must have set first. The instance connection's state is not
                // changed.
                using (SQLiteConnection SQLiteconn = new SQLiteConnection(this.oSQLiteConnection.ConnectionString.ToString()))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sEnquiry, SQLiteconn))
                    {
                        SQLiteconn.Open();
                        int iCount = 0;


                        using (SQLiteDataReader oReader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                        {
              
                        while (oReader.Read())
                        {



                            byte[] BImageData = null;
                            DateTime CreatedDt = new DateTime();
                            try
                            {
                                CreatedDt = DateTime.FromFileTime(Convert.ToInt64(oReader.GetOrdinal("CreatedDate")));
                                // Column 5, ModifiedDate, is read as a Windows file time and kept
                                // as UTC; the last assignment replaces the local-time value. Any
                                // failure falls back to the current local time.
                                var rate = Convert.ToDecimal(oReader.GetDecimal(5));
                                CreatedDt = DateTime.FromFileTime(Convert.ToInt64(rate));
                                CreatedDt =  DateTimeOffset.FromFileTime(Convert.ToInt64(rate)).UtcDateTime;
                            }
                            catch
                            {
                                CreatedDt = DateTime.Now;
                            }

                            try
                            {
                                // The blob is read by column name. A NULL column is DBNull, which
                                // cannot be cast to byte[], so the row goes to the placeholder
                                // builder.
                                BImageData = (Byte[])oReader["ImageData"];
                            }
                            catch (Exception ex)
                            {
                                BImageData = null;
                            }

                            // Rows whose blob was read go to the decoding builder, and all others
                            // to the placeholder one. Each row therefore yields at most one item
                            // in PRImageFullyList.
                            if (BImageData != null)
                            {
                                SQlOption_Select_1(oReader, BImageData, CreatedDt);
                            }
                            else
                            {
                                SQlOption_Select_2(oReader, BImageData, CreatedDt);
                            }
                            
                            GC.Collect();
                            iCount++;
                        }
                        SQLiteconn.Close();
                       }
                    }
                }
            }
            catch (Exception sqlEx)
            {
                // A failure, such as an instance connection that is null, ends the read. Items
                // already added stay in PRImageFullyList.
                MainWindow.CleanMemory();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetRecoverPhotoDB()
        {
            // A fresh instance is used, so only the default folder and name apply. This instance's
            // path, name and credentials are ignored.
            cData oscDbData = new cData();
            try
            {
                string sEnquiry = string.Empty;
                if (oscDbData.IsExitsDBPath())
                {
                    if (oscDbData.OpenDatabase())
                    {
                        // Rows with the newest ModifiedDate come first, so PRImageFullyList is
                        // filled in that order.
                        sEnquiry = "select * from [PhotoRecovery] ORDER BY[ModifiedDate] DESC";
                        oscDbData.SelectFullData(sEnquiry);
                        GC.Collect(GC.MaxGeneration);
                    }
                }

                return;
            }

            catch (Exception ex)
            {
                // Both the catch and the finally release the helper only while its connection is
                // open. OpenDatabase leaves it open, while SelectFullData reads on its own
                // separate connection.
                if (oscDbData != null && oscDbData.oSQLiteConnection != null)
                {
                    if (oscDbData.oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oscDbData.oSQLiteConnection.Close();
                        oscDbData.oSQLiteConnection.Dispose();
                        oscDbData.Dispose();
                        oscDbData = null;
                    }
                }
                cUtils.WriteToFile(string.Format("'{0}' - {1}", "sSqlQuery", ex.Message));
            }
            finally
            {
                if (oscDbData != null && oscDbData.oSQLiteConnection != null)
                {
                    if (oscDbData.oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oscDbData.oSQLiteConnection.Close();
                        oscDbData.oSQLiteConnection.Dispose();
                        oscDbData.Dispose();
                        oscDbData = null;
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyTempListToImageList()
        {
            try
            {
                // Each temp item is copied field by field into a new item in PRImageList.
                // References such as imageBytes, ImageData and Images are shared, not cloned, and
                // Reover_TEXT takes the value of RecocerText.
                foreach (CustomizedControl.PhotoRecoveryImageList oPhotoRecoveryImageList in cGlobal.PRImageTempList)
                {
                    cGlobal.PRImageList.Add(new CustomizedControl.PhotoRecoveryImageList() { AccessedDate =oPhotoRecoveryImageList.AccessedDate, CDate=oPhotoRecoveryImageList.CDate, CreatedDate =oPhotoRecoveryImageList.CreatedDate, FileExtension=oPhotoRecoveryImageList.FileExtension , FileLength =oPhotoRecoveryImageList.FileLength, FileName=oPhotoRecoveryImageList.FileName , FileSize=oPhotoRecoveryImageList.FileSize, ForgColor =oPhotoRecoveryImageList.ForgColor , Height =oPhotoRecoveryImageList.Height, HeigntWidth =oPhotoRecoveryImageList.HeigntWidth , id =oPhotoRecoveryImageList.id , imageBytes =oPhotoRecoveryImageList.imageBytes, ImageData =oPhotoRecoveryImageList.ImageData , Images =oPhotoRecoveryImageList.Images, Images_Thumb =oPhotoRecoveryImageList.Images_Thumb , IsBackgroundProcess =oPhotoRecoveryImageList.IsBackgroundProcess , IsChecked =oPhotoRecoveryImageList.IsChecked, IsChkActive =oPhotoRecoveryImageList.IsChkActive, IsExpired =oPhotoRecoveryImageList.IsExpired, IsMatch =oPhotoRecoveryImageList.IsMatch, IsNoPreviewAvailable =oPhotoRecoveryImageList.IsNoPreviewAvailable, IsParentMatch =oPhotoRecoveryImageList.IsParentMatch, IsProcessing =oPhotoRecoveryImageList.IsProcessing, IsProcessPart =oPhotoRecoveryImageList.IsProcessPart, IsRecoverActive =oPhotoRecoveryImageList.IsRecoverActive, IsRecovered =oPhotoRecoveryImageList.IsRecovered, IsRecoveryPossible =oPhotoRecoveryImageList.IsRecoveryPossible, IsRegister =oPhotoRecoveryImageList.IsRegister, IsSucess =oPhotoRecoveryImageList.IsSucess, IsTimer =oPhotoRecoveryImageList.IsTimer, Location =oPhotoRecoveryImageList.Location, MarginSet =oPhotoRecoveryImageList.MarginSet, ModifiedDate =oPhotoRecoveryImageList.ModifiedDate , OrginalFileName =oPhotoRecoveryImageList.OrginalFileName, PhotoID =oPhotoRecoveryImageList.PhotoID, RecocerText =oPhotoRecoveryImageList.RecocerText, Reover_TEXT =oPhotoRecoveryImageList.RecocerText, ShowFileName =oPhotoRecoveryImageList.ShowFileName , ShowFileNameView =oPhotoRecoveryImageList.ShowFileNameView , PImageSize =oPhotoRecoveryImageList.PImageSize , TemplateType =oPhotoRecoveryImageList.TemplateType , ThumbImage =oPhotoRecoveryImageList.ThumbImage , Width =oPhotoRecoveryImageList.Width , Win_Height =oPhotoRecoveryImageList.Win_Height , Win_Width =oPhotoRecoveryImageList.Win_Width  });
                }
            }
            catch (Exception ex)
            {
                // A throw stops the copy partway through, and items already copied stay in
                // PRImageList.
                cUtils.WriteToFile(string.Format("'{0}' - {1}", "sSqlQuery", ex.Message));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ObjectToByteArray(object ObjData)
        {
            // Null, or any value that is not a byte[] (such as DBNull from an empty column), gives
            // null. Otherwise a new array that does not depend on the reader's buffer is returned.
            if (ObjData == null)
                return null;
            byte[] bData = ObjData as byte[];
            if (bData == null)
                return null;
            return (byte[])bData.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectTempData(string sSqlQuery, ref SQLiteConnection oSQLiteConnection, ref SQLiteCommand oSQLitecommand, ref SQLiteDataReader oReader)
        {
            try
            {
                // The static isdb flag is reset on each call and set only when the row loop
                // throws. SelectData reads it to decide whether to run the second query.
                isdb = false;

                string SQLQueryString = sSqlQuery;
                // The path is built here from the common app data folder, so DatabasePath and
                // DatabaseName have no effect on this method.
                String strCommonAppData = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.getCommonAppDataApplicationPath();
                strCommonAppData = Path.Combine(strCommonAppData, "PhotoRecovery.db");
                string connectionString = "Data Source=" + strCommonAppData + ";Version=3;";
                // The ref connection is created and disposed by this using. The table check below
                // runs on the instance connection set by OpenDatabase, not on this one.
                using (oSQLiteConnection = new SQLiteConnection(connectionString))
                {
                if (this.doesTableExist("PhotoRecovery"))
                {
                    try
                    {
                        using (oSQLitecommand = new SQLiteCommand(SQLQueryString, oSQLiteConnection))
                        {

                            // Each command may run for up to 3000 seconds.
                            oSQLitecommand.CommandTimeout = 3000;
                            oSQLiteConnection.Open();
                            int iCount = 0;

                            // The reader is stored in the ref argument so that the catch and
                            // finally below can close it.
                            oReader = oSQLitecommand.ExecuteReader();
                            GC.Collect();

                            try
                            {
                                while (oReader.Read())
                                {
                                    byte[] bImageData = null;
                                    DateTime createdDt = new DateTime();


                                    try
                                    {
                                        GC.SuppressFinalize(this);
                                        try

                                        {
                                            int iXValue = 0;
                                            // Progress percent: with 200 items in total and 50
                                            // done, 50 × 0.5 = 25, and 33.33 rounds to 33. With a
                                            // total of zero the product is infinite or NaN,
                                            // Convert.ToInt32 throws, and no event is raised.
                                            iXValue = Convert.ToInt32(Math.Round((iCount * (100D / cGlobal.TotalShowItemCount)), 1));
                                            ExposeDelegateProperties(string.Empty, false, oReader.GetValue(2).ToString(), iXValue, cGlobal.TotalShowItemCount);
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                        try
                                        {
                                            // Rows above a fixed size threshold trigger a
                                            // collection before they are processed. A size that
                                            // cannot be parsed skips this step.
                                            if (Convert.ToDecimal(oReader.GetValue(3).ToString()) > 9861619M)
                                            {
                                                GC.Collect();
                                                GC.WaitForPendingFinalizers();
                                                MainWindow.CleanMemory();
                                                GC.SuppressFinalize(this);

                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                        // As in SelectFullData, column 5 becomes a UTC file time,
                                        // or the current time on failure; here it is parsed from
                                        // its text form.
                                        var rate = Convert.ToDecimal(oReader.GetValue(5).ToString());
                                            createdDt = DateTime.FromFileTime(Convert.ToInt64(rate));
                                            createdDt = System.DateTimeOffset.FromFileTime(Convert.ToInt64(rate)).UtcDateTime;
                              
                                        }
                                        catch
                                        {
                                            createdDt = DateTime.Now;
                                        }
                                        try
                                        {
                                            try
                                            {
                                                // GetBytes with a null buffer returns the blob
                                                // length. The array sized from it is replaced by the
                                                // chunked read just below. An empty blob asks for
                                                // length -1, and that throw is ignored.
                                                bImageData = new byte[oReader.GetBytes(8, 0, null, 0, Int32.MaxValue) - 1];
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            try
                                            {
                                                // GetMyComputerImageData catches its own exceptions
                                                // and returns null, so a failed read reaches
                                                // SQlOption_Select_Temp as a null array.
                                                bImageData = GetMyComputerImageData(oReader);
                                            }
                                            catch (Exception ex)
                                            { try
                                                {
                                                    bImageData = GetMyComputerImageData(oReader);
                                                }
                                                catch(Exception ex1) { bImageData = null; }
                                            }
                                            // Both branches call SQlOption_Select_Temp, so a row
                                            // yields an item whether or not its blob was read.
                                            if (bImageData != null)
                                            {
                                                SQlOption_Select_Temp(ref oReader, bImageData, createdDt);
                                            }
                                            else
                                            {
                                                SQlOption_Select_Temp(ref oReader, bImageData, createdDt);
                                            }
                                            bImageData = null;
                                        }
                                        catch (OutOfMemoryException ofe)
                                        {
                                            // After an OutOfMemoryException, memory is collected
                                            // and the blob is fetched again as a copied value,
                                            // with up to three attempts, before the item is built.
                                            GC.Collect();
                                            GC.WaitForPendingFinalizers();
                                            GC.Collect();
                                            try
                                            {
                                                bImageData = ObjectToByteArray(oReader.GetValue(8));
                                            }
                                            catch (Exception ex)
                                            {

                                                try
                                                {
                                                    bImageData = ObjectToByteArray(oReader.GetValue(8));
                                                }
                                                catch (Exception exInner)
                                                { 
                                                    try
                                                    {
                                                        bImageData = ObjectToByteArray(oReader.GetValue(8));
                                                    }
                                                    catch (Exception exInner2)
                                                    {
                                                        bImageData = null;
                                                    }
                                                }
                                            }
                                            try
                                            {
                                            if (bImageData != null)
                                            {
                                                SQlOption_Select_Temp(ref oReader, bImageData, createdDt);
                                            }
                                            else
                                            {
                                                SQlOption_Select_Temp(ref oReader, bImageData, createdDt);
                                            }
                                            }
                                            catch (Exception exIInner3)
                                            {
                                                GC.Collect();
                                                GC.WaitForPendingFinalizers();
                                                GC.Collect();
                                            }
                                            bImageData = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any other failure in the row is logged, and the loop
                                            // moves on to the next row.
                                            cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                                    }
                                    if (bImageData != null)
                                    {
                                        bImageData = null;
                                    }
                                    iCount++;
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();
                                    GC.Collect();


                                }
                            }
                            catch (Exception ex)
                            {
                                cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                                cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.StackTrace));
                                // A throw from the read loop itself sets isdb, so SelectData
                                // reruns with its fallback query. Items already added stay in
                                // PRImageTempList until SelectData clears it.
                                isdb = true;
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                GC.Collect();
                            }
                        }


                    }
                    catch (Exception ex)
                    {
                        cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                    }
                }
                }
            }
            catch (Exception ex)
            {
                // Both the catch and the finally close and null all three ref arguments. When this
                // method returns they are null, and the caller's own cleanup finds nothing to
                // release.
                if (oReader != null)
                {
                    oReader.Close();
                    oReader = null;
                }
                if (oSQLitecommand != null)
                {
                    oSQLitecommand.Dispose();
                    oSQLitecommand = null;
                }
                if (oSQLiteConnection != null)
                {
                    if (oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oSQLiteConnection.Close();
                        oSQLiteConnection.Dispose();

                        oSQLiteConnection.Dispose();
                        oSQLiteConnection = null;
                    }
                    else
                    {
                        oSQLiteConnection.Dispose();
                        oSQLiteConnection = null;
                    }
                }
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                    oReader = null;
                }
                if (oSQLitecommand != null)
                {
                    oSQLitecommand.Dispose();
                    oSQLitecommand = null;
                }
                if (oSQLiteConnection != null)
                {
                    if (oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oSQLiteConnection.Close();
                        oSQLiteConnection.Dispose();
                        oSQLiteConnection = null;
                    }
                    else
                    {
                        oSQLiteConnection.Dispose();
                        oSQLiteConnection = null;
                    }
                }
            }
        }
        /// <summary>
        /// Static, so one value is shared by every cData instance. Each SelectTempData call resets
        /// it.
        /// </summary>
        private static bool isdb;
        /// <summary>
        /// Select Query
        /// </summary>
        /// <param name="sSqlQuery"></param>
        /// <param name="sTempQuery"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectData(String sSqlQuery, String sTempQuery)
        {
            SQLiteDataReader oReader = null;
            SQLiteConnection oSQLiteConnection = null;
            SQLiteCommand oSQLitecommand = null;
            try
            {
                // PRImageTempList is cleared first. PRImageList is only appended to below and is
                // not cleared in this method, so it keeps items from earlier calls.
                PhotoRecoveryWPF.DataClasses.Helper.cGlobal.PRImageTempList.Clear();
                SelectTempData(sSqlQuery, ref oSQLiteConnection, ref oSQLitecommand, ref oReader);
                // When the first query's row loop failed, the temp list is emptied and the second
                // query runs the same way.
                if (isdb)
                {
                    if (oReader != null)
                    {
                        oReader.Close();
                    }
                    if (oSQLitecommand != null)
                    {
                        oSQLitecommand.Dispose();
                        oSQLitecommand = null;
                    }
                    if (oSQLiteConnection != null)
                    {
                        if (oSQLiteConnection.State == ConnectionState.Open)
                        {
                            oSQLiteConnection.Close();
                            oSQLiteConnection.Dispose();

                            oSQLiteConnection.Dispose();
                            oSQLiteConnection = null;
                        }
                    }
                    cGlobal.PRImageTempList.Clear();
                    SelectTempData(sTempQuery, ref oSQLiteConnection, ref oSQLitecommand, ref oReader);
                }
                // Items reach PRImageList only after the reading is done. PRImageFullyList then
                // refers to that same list object, so a change to either one shows in both.
                CopyTempListToImageList();
                cGlobal.PRImageFullyList = cGlobal.PRImageList;

                return;
            }

            catch (Exception ex)
            {
                // Errors are logged and memory is cleaned. Items copied before the throw stay in
                // PRImageList.
                cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                MainWindow.CleanMemory();
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                }
                if (oSQLitecommand != null)
                {
                    oSQLitecommand.Dispose();
                    oSQLitecommand = null;
                }
                if (oSQLiteConnection != null)
                {
                    if (oSQLiteConnection.State == ConnectionState.Open)
                    {
                        oSQLiteConnection.Close();
                        oSQLiteConnection.Dispose();

                        oSQLiteConnection.Dispose();
                        oSQLiteConnection = null;
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectDataLast(String sSqlQuery)
        {

            try
            {
                string sEnquiry = sSqlQuery;
                // Reads on its own connection made from the instance connection string. The table
                // check still opens and then closes the instance connection.
                using (SQLiteConnection SQLiteconn = new SQLiteConnection(this.oSQLiteConnection.ConnectionString.ToString()))
                {

                    if (this.doesTableExist("PhotoRecovery"))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sEnquiry, SQLiteconn))
                        {
                            SQLiteconn.Open();
                            int iCount = 0;

                            using (SQLiteDataReader oReader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                            {
                                while (oReader.Read())
                                {
                                    byte[] bImageData = null;
                                    DateTime createdDt = new DateTime();


                                    try
                                    {
                                        GC.SuppressFinalize(this);
                                        try

                                        {
                                            int iXValue = 0;
                                            // Same progress formula as in SelectTempData, so a
                                            // total of zero again skips the event.
                                            iXValue = Convert.ToInt32(Math.Round((iCount * (100D / cGlobal.TotalShowItemCount)), 1));
                                            ExposeDelegateProperties(string.Empty, false, oReader.GetString(2), iXValue, cGlobal.TotalShowItemCount);
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                        try
                                        {
                                            // Same size threshold as in SelectTempData, with the
                                            // size read here as a typed double.
                                            if (Convert.ToDecimal(oReader.GetDouble(3)) > 9861619M)
                                            {
                                                GC.Collect();
                                                GC.WaitForPendingFinalizers();
                                                MainWindow.CleanMemory();
                                                GC.SuppressFinalize(this);

                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                        // Column 5 is read as a decimal and used as a Windows file
                                        // time in UTC. Any failure falls back to the current time.
                                        decimal ratex = Convert.ToDecimal(oReader.GetDecimal(5));
                                            createdDt = DateTime.FromFileTime(Convert.ToInt64(ratex));
                                            createdDt = System.DateTimeOffset.FromFileTime(Convert.ToInt64(ratex)).UtcDateTime;

                                        }
                                        catch
                                        {
                                            createdDt = DateTime.Now;
                                        }
                                        try
                                        {
                                            try
                                            {
                                                // Length probe as in SelectTempData; the chunked
                                                // read below replaces this array.
                                                bImageData = new byte[oReader.GetBytes(8, 0, null, 0, Int32.MaxValue) - 1];
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            try
                                            {
                                                bImageData = GetMyComputerImageData(oReader);
                                            }
                                            catch (Exception ex)
                                            {
                                                try
                                                {
                                                    bImageData = GetMyComputerImageData(oReader);
                                                }
                                                catch (Exception ex1) { bImageData = null; }
                                            }
                                            if (bImageData != null)
                                            {
                                                // Every row that is read goes to SQlOption_Select_3,
                                                // with or without a blob.
                                                SQlOption_Select_3(oReader, bImageData, createdDt);
                                            }
                                            else
                                            {
                                                SQlOption_Select_3(oReader, bImageData, createdDt);
                                            }
                                            bImageData = null;
                                        }
                                        catch (OutOfMemoryException ofe)
                                        {
                                            // After an OutOfMemoryException, memory is collected
                                            // and the data is fetched again through the fallbacks
                                            // below before the row is built.
                                            GC.Collect();
                                            GC.WaitForPendingFinalizers();
                                            GC.Collect();
                                            try
                                            {
                                                bImageData = new byte[oReader.GetBytes(8, 0, null, 0, Int32.MaxValue) - 1];
                                            }
                                            catch (Exception ex)
                                            {

                                                try
                                                {
                                                    bImageData = GetMyComputerImageData(oReader);
                                                }
                                                catch (Exception exInner)
                                                {
                                                    try
                                                    {
                                                        bImageData = GetMyComputerImageData(oReader);
                                                    }
                                                    catch (Exception exInner2)
                                                    {
                                                        bImageData = null;
                                                    }
                                                }
                                            }
                                            try
                                            {
                                                if (bImageData != null)
                                                {
                                                    SQlOption_Select_3(oReader, bImageData, createdDt);
                                                }
                                                else
                                                {
                                                    SQlOption_Select_3(oReader, bImageData, createdDt);
                                                }
                                            }
                                            catch (Exception exIInner3)
                                            {
                                                GC.Collect();
                                                GC.WaitForPendingFinalizers();
                                                GC.Collect();
                                            }
                                            bImageData = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cUtils.WriteToFile(string.Format("'{0}' - {1}", "SQLQueryString", ex.Message));
                                    }
                                    if (bImageData != null)
                                    {
                                        bImageData = null;
                                    }
                                    iCount++;
                                }
                                // PRImageFullyList is pointed at PRImageList only after the loop.
                                // This method's own items are in PRImageListLast, not in that
                                // list.
                                cGlobal.PRImageFullyList = cGlobal.PRImageList;
                                SQLiteconn.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception sqlEx)
            {
                // A failure ends the read without logging. Rows already added stay in
                // PRImageListLast.
                MainWindow.CleanMemory();
            }
        }

        /// <summary>
        /// Get Image From Databse
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetImageFromDB(int ID)
        {
            // Returns the blob of the row with this id. It returns null if no row matches or
            // anything fails.
            byte[] bImage = null;
            try
            {
                SQLiteCommand oCommand;
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                // The new connection takes its settings from the instance connection, so this
                // works whether that connection is open or closed.
                SQLiteConnection oSQLiteConnection = new SQLiteConnection(this.oSQLiteConnection);
                if (oSQLiteConnection.State == ConnectionState.Closed)
                {
                    oSQLiteConnection.Open();
                }
                oCommand = oSQLiteConnection.CreateCommand();
                // ID is an int, so concatenating it puts a plain number into the SQL text.
                string CommandText = "select * from PhotoRecovery where id=" + ID;
                oCommand.CommandText = CommandText;
                adapter.SelectCommand = oCommand;
                oCommand.ExecuteNonQuery();
                using (SQLiteDataReader oReader = oCommand.ExecuteReader())
                {
                    // id is the primary key, so at most one row is read. The chunked reader
                    // returns null if its read fails.
                    while (oReader.Read())
                    {
                        bImage = GetMyComputerImageData(oReader);
                    }
                    oSQLiteConnection.Close();
                    adapter.Dispose();
                    adapter = null;
                }
            }
            catch (Exception sqlE)
            {
                bImage = null;
            }
            return bImage;
        }
        /// <summary>
        /// Whether the found file of the row (PhotoID, id) is a movie (asf, mov or mp4), by its
        /// extension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMovie(long PhotoID, long id)
        {
            bool bMovie = false;
            // A missing file gives false without opening anything. Otherwise the instance
            // connection is opened with its stored path and name.
            if (IsExitsDBPath() && OpenDatabase())
            {
                using (SQLiteCommand command = new SQLiteCommand("SELECT ImageExtension FROM PhotoRecovery WHERE PhotoID = @PhotoID AND id = @id", oSQLiteConnection))
                {
                    command.Parameters.AddWithValue("@PhotoID", PhotoID);
                    command.Parameters.AddWithValue("@id", id);
                    // No matching row gives a null scalar, which Convert.ToString turns into an
                    // empty string, and so false. "MP4" matches after lowercasing.
                    string sExtension = Convert.ToString(command.ExecuteScalar()).ToLower();
                    bMovie = sExtension == "asf" || sExtension == "mov" || sExtension == "mp4";
                }
                // Query errors are not caught here and reach the caller, in which case this close
                // does not run.
                oSQLiteConnection.Close();
            }
            return bMovie;
        }

        /// <summary>
        /// Remembers a photo the trial has recovered, with the scanned drive, in the table
        /// RecoveredPhotos that MainViewModel.checkRecoverDB reads back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecoverSelectedASFPhotoNew(PhotoRecoveryImageList oItem)
        {
            // Nothing is stored when the database cannot be opened.
            if (OpenDatabase())
            {
                // Both column names come from the same lookup call and are put in brackets so they
                // act as quoted identifiers. Only the values are bound as parameters.
                string sPhotoID = "[" + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(21910) + "]";
                string sDrive = "[" + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(38410) + "]";
                // The table is created on first use, and each call adds one row, so recovering the
                // same photo twice stores two rows.
                using (SQLiteCommand command = new SQLiteCommand("CREATE TABLE IF NOT EXISTS RecoveredPhotos (" + sPhotoID + " INTEGER, " + sDrive + " TEXT); INSERT INTO RecoveredPhotos (" + sPhotoID + ", " + sDrive + ") VALUES (@PhotoID, @Drive)", oSQLiteConnection))
                {
                    command.Parameters.AddWithValue("@PhotoID", oItem.PhotoID);
                    // The drive value is read from a per-user registry entry named by the lookup.
                    // A missing entry yields the supplied default, converted to text.
                    command.Parameters.AddWithValue("@Drive", Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(20562), "")));
                    command.ExecuteNonQuery();
                }
                oSQLiteConnection.Close();
            }
        }
        #endregion
        #region Dispose Block

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Finalization is suppressed first. The command, connection, adapter, builder and
            // transaction are then released in that order, and each is set to null, so a second
            // Dispose does nothing and OpenDatabase can later recreate the connection.
            GC.SuppressFinalize(this);
            Dispose(true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(Boolean bDispose)
        {
            if (this.oSQLitecommand != null)
            {
                this.oSQLitecommand.Dispose();
                this.oSQLitecommand = null;
            }

            if (this.oSQLiteConnection != null)
            {
                this.oSQLiteConnection.Close();
                this.oSQLiteConnection.Dispose();
                this.oSQLiteConnection = null;

            }
            if (this.oSQLiteDataAdapter != null)
            {
                this.oSQLiteDataAdapter.Dispose();
                this.oSQLiteDataAdapter = null;
            }

            if (this.oSQLiteCommandBuilder != null)
            {
                this.oSQLiteCommandBuilder.Dispose();
                this.oSQLiteCommandBuilder = null;
            }

            if (this.oSQLiteTransaction != null)
            {
                this.oSQLiteTransaction.Dispose();
                this.oSQLiteTransaction = null;
            }

        }
        #endregion
        #region Image Object

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetMyComputerImageData(SQLiteDataReader oReader)
        {
            // Reads column 8 in 2 KB chunks until GetBytes returns 0. A 5000-byte blob arrives as
            // 2048, 2048 and 904 bytes, then 0. Any exception gives null.
            byte[] imageData = null;
            try
            {
                byte[] buffer = new byte[2048];    // a 2-KB buffer
                long bytesRead;
                long currentPos = 0;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                try
                {
                    while ((bytesRead = oReader.GetBytes(8, currentPos, buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, (int)bytesRead);
                        currentPos += bytesRead;
                    }
                    // A zero-length blob gives an empty array, not null.
                    imageData = ms.ToArray();
                }
                finally
                {
                    if (ms != null)
                    {
                        ms.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return imageData;
        }
        #endregion
    }
}
