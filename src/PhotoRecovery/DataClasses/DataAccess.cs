/*
 * DataAccess serves pages of recovered-photo entries out of the shared lists in cGlobal.
 * GetProducts first makes sure cGlobal.PRImageList holds the requested range. It does this either
 * by copying missing entries from cGlobal.PRImageFullyList (FillPRImageList) or by querying the
 * SQLite database through a fresh cData (the GetPhotosFromDatabase overloads). It then sorts and
 * slices the list. Progress events raised by cData come back through ExposeDelegateProperties and
 * are re-raised on oShowDeleteProgressEvent, reusing one cProgressArgs object. ResourceStrings
 * supplies the command names GetProducts compares against and the format used for the exception
 * log.
 */
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using System;
using System.Collections.Generic;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.Collections.ObjectModel;
using System.Linq;


namespace PhotoRecovery.DataClasses
{
    public class DataAccess
    {
        /// <summary>
        /// Created on the first ExposeDelegateProperties call and then reused, so every event
        /// handler receives the same object with its fields overwritten; a handler that keeps the
        /// reference sees later values.
        /// </summary>
        public Helper.cProgressArgs oProgressArgsClass = null;
        /// <summary>
        /// Each instance has its own lock, so it serializes FillPRImageList only among calls on the
        /// same DataAccess.
        /// </summary>
        private object syncPRImageListObject = null;

        public event delShowDeleteProgress oShowDeleteProgressEvent;

        public DataAccess()
        {
            syncPRImageListObject = new object();
        }


        /// <summary>
        /// Static, so all instances share it; GetProducts compares it with the request start and
        /// with PRImageList.Count to decide whether to query the database, and reports it back as
        /// totalItems.
        /// </summary>
        public static int TotalCountValue { get; set; }

        public delegate void delShowDeleteProgress(Helper.cProgressArgs oProgressArgs);

        /// <summary>
        /// Appends to PRImageList a new copy of every PRImageFullyList entry whose id is not yet in
        /// PRImageList; e.g. PRImageList ids {1,2} and full ids {1,2,3,4} add copies of 3 and 4, so
        /// repeated calls add nothing new.
        /// </summary>
        private void FillPRImageList()
        {
            try
            {
                lock (syncPRImageListObject)
                {
                    // The id set is built once before the loop, so two full-list entries that
                    // share an id not yet present are both added.
                    var diffids = new HashSet<long>(cGlobal.PRImageList.Select(m => m.id));
                    List<PhotoRecoveryImageList> imageresult = cGlobal.PRImageFullyList.Where(m => !diffids.Contains(m.id)).ToList<PhotoRecoveryImageList>();
                    // Set before copying; an exception later in the block is swallowed and the
                    // flag stays true.
                    cGlobal.bInSetPRImageList = true;
                    foreach (PhotoRecoveryImageList value in imageresult.ToList())
                    {
                        // A new object per entry, so the PRImageList item is a distinct instance
                        // from the one in PRImageFullyList even though its properties are assigned
                        // from it.
                        PhotoRecoveryImageList imageData = new PhotoRecoveryImageList();
                        imageData.id = value.id;
                        imageData.PhotoID = value.PhotoID;
                        imageData.IsSucess = value.IsSucess;
                        imageData.IsExpired = value.IsExpired;
                        imageData.IsTimer = value.IsTimer;
                        imageData.ModifiedDate = value.ModifiedDate;
                        imageData.IsRecovered = value.IsRecovered;
                        imageData.IsRegister = value.IsRegister;
                        imageData.IsRecoverActive = value.IsRecoverActive;
                        imageData.IsParentMatch = value.IsParentMatch;
                        imageData.IsChecked = value.IsChecked;
                        imageData.FileSize = value.FileSize;
                        imageData.FileExtension = value.FileExtension;
                        imageData.CDate = value.CDate;
                        imageData.CreatedDate = value.CreatedDate;
                        imageData.AccessedDate = value.AccessedDate;
                        imageData.FileLength = value.FileLength;
                        imageData.FileName = value.FileName;
                        imageData.FileSize = value.FileSize;
                        imageData.HeigntWidth = value.HeigntWidth;
                        imageData.Width = value.Width.ToString();
                        imageData.Height = value.Height.ToString();
                        imageData.imageBytes = value.imageBytes;
                        imageData.ImageData = value.ImageData;
                        imageData.Images = value.Images;
                        imageData.Images_Thumb = value.Images_Thumb;
                        imageData.IsMatch = value.IsMatch;
                        imageData.OrginalFileName = value.OrginalFileName;
                        imageData.RecocerText = value.RecocerText;
                        imageData.ShowFileName = value.ShowFileName;
                        imageData.ShowFileNameView = value.ShowFileNameView;
                        imageData.PImageSize = value.PImageSize;
                        imageData.TemplateType = value.TemplateType;
                        imageData.ThumbImage = value.ThumbImage;
                        imageData.Win_Height = value.Win_Height;
                        imageData.Win_Width = value.Win_Width;

                        cGlobal.PRImageList.Add(imageData);
                    }
                }

            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Loads data if needed, then returns itemCount entries starting at index start. The
        /// show-more command instead returns the newest entries of PRImageListLast. Example: start
        /// 20, itemCount 10 and a full list of 50 (50 &gt; 30) copy from memory, then return sorted
        /// indices 20 to 29.
        /// </summary>
        public ObservableCollection<PhotoRecoveryImageList> GetProducts(int start, int itemCount, string sortColumn, bool ascending, out int totalItems, string Command)
        {
            // A start beyond TotalCountValue skips all loading and only slices what PRImageList
            // already holds.
            if (start <= TotalCountValue)
            {
                // The in-memory full list reaches past the end of the requested page, so no
                // database access is needed.
                if (cGlobal.PRImageFullyList.Count() > itemCount + start)
                {
                    FillPRImageList();
                }
                else
                {
                    // PRImageList already holds TotalNoofRecoverImage entries; the flag is cleared
                    // before the copy.
                    if (cGlobal.TotalNoofRecoverImage == cGlobal.PRImageList.Count)
                    {
                        cGlobal.bInSetPRImageList = false;
                        FillPRImageList();
                    }
                    if (Command.ToString() != ResourceStrings.StrChange)
                    {
                        bool isfetched = false;
                        // Enough entries are already present for this page, so neither database
                        // branch below runs.
                        if (cGlobal.PRImageList != null && cGlobal.PRImageList.Count >= (itemCount + start))
                        {
                            cGlobal.bInSetPRImageList = true;
                            isfetched = true;
                        }
                        if (!isfetched)
                        {

                            if (Command.ToString() != ResourceStrings.StrLoadShowMoreClick)
                            {
                                if (TotalCountValue != cGlobal.PRImageList.Count)
                                {
                                    cGlobal.bInSetPRImageList = false;
                                    // The start is passed one-based: start 0 and itemCount 10
                                    // request (1, 10), and start 10 requests (11, 20).
                                    GetPhotosFromDatabase(start + 1, (itemCount + start));
                                }
                                // When both counts are zero the check above is false because they
                                // are equal, so this line issues the first query.
                                if (TotalCountValue == 0 && cGlobal.PRImageList.Count == 0)
                                    GetPhotosFromDatabase(start + 1, (itemCount + start));
                            }
                            if (Command.ToString() == ResourceStrings.StrLoadShowMoreClick)
                            {
                                // Show-more reads the database only while PRImageListLast is
                                // empty; later clicks reuse what it holds.
                                if (cGlobal.PRImageListLast.Count == 0)
                                {
                                    GetPhotosFromDatabase();
                                }
                            }
                        }
                    }
                }
            }
            // Read after any loading above, so it reflects updates to TotalCountValue made during
            // that loading.
            totalItems = TotalCountValue;
            ObservableCollection<PhotoRecoveryImageList> allProducts = new ObservableCollection<PhotoRecoveryImageList>();
            try
            {
                // "file_type" sorts by file name; any other column sorts by id.
                switch (sortColumn)
                {
                    default:
                    case "":
                        allProducts = new ObservableCollection<PhotoRecoveryImageList>(cGlobal.PRImageList.OrderBy(p => p.id));
                        break;
                    case "file_type":
                        allProducts = new ObservableCollection<PhotoRecoveryImageList>(cGlobal.PRImageList.OrderBy(p => p.FileName));
                        break;
                }
            }
            catch (Exception ex)
            {

            }
            // Descending order is the reverse of the ascending sort; ids 1 to 5 become 5 to 1.
            allProducts = ascending ? allProducts : new ObservableCollection<PhotoRecoveryImageList>(allProducts.Reverse());
            ObservableCollection<PhotoRecoveryImageList> products = new ObservableCollection<PhotoRecoveryImageList>();
            try
            {
                if (Command.ToString() != ResourceStrings.StrLoadShowMoreClick)
                {
                    // Bounded by totalItems and by PRImageList.Count; with 25 entries, start 20
                    // and itemCount 10, only indices 20 to 24 are added.
                    for (int i = start; i < start + itemCount; i++)
                    {
                        // Stop if we get to the end
                        if (i >= totalItems || i == totalItems || i >= cGlobal.PRImageList.Count)
                            break;
                        products.Add(allProducts[i]);
                    }
                }

                else
                {
                    // Ignores start, sortColumn and ascending: it returns at most
                    // TotalShowItemCount entries of PRImageListLast, highest id first.
                    foreach (var value in new ObservableCollection<PhotoRecoveryImageList>(cGlobal.PRImageListLast.OrderByDescending(p => p.id)).Take(cGlobal.TotalShowItemCount).ToList())
                    {
                        products.Add(value);
                    }

                }
            }
            catch (Exception ex)
            {

            }
            return products;
        }

        private static void ShowProgressMessage(Helper.cProgressArgs oProgressArgs)
        {
            try
            {
                string CustomMessage = oProgressArgs.CustomMessage;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies the arguments into the shared oProgressArgsClass and raises
        /// oShowDeleteProgressEvent. If no handler is attached, the object is still created but its
        /// fields are left unchanged.
        /// </summary>
        public void ExposeDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName, int Progress, int MaxCount)
        {
            if (oProgressArgsClass == null)
            {
                oProgressArgsClass = new Helper.cProgressArgs();
            }
            if (this.oShowDeleteProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage;
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowDeleteProgressEvent(oProgressArgsClass);
            }
        }

        private static void ShowGetPhotosFromDatabaseProgress(string CustomMessage, bool PrintOnNewLine)
        {
            ShowProgressMessage(new Helper.cProgressArgs { CustomMessage = CustomMessage, PrintOnNewLine = PrintOnNewLine });
        }

        /// <summary>
        /// Handler for cData's progress event; it forwards message, item, progress and maximum,
        /// always with PrintOnNewLine false.
        /// </summary>
        private void ShowGetPhotosFromDatabaseProgress(Helper.cProgressArgs oProgressArgs)
        {
            ExposeDelegateProperties(oProgressArgs.CustomMessage, false, oProgressArgs.ScanItem, oProgressArgs.Progress, oProgressArgs.MaxCount);
        }

        /// <summary>
        /// Opens the database through a new cData and runs the page and count queries built by
        /// cGlobal for StartIndex and Count. It then recomputes TotalOpenPages. Failures are logged
        /// rather than thrown, and the connection is closed on every path.
        /// </summary>
        public void GetPhotosFromDatabase(int StartIndex, int Count)
        {
            cData oMyFileVaultData = new cData();
            oMyFileVaultData.oShowDeleteProgressEvent += new cData.delShowDeleteProgress(ShowGetPhotosFromDatabaseProgress);
            try
            {
                string query = string.Empty;
                string query1 = string.Empty;

                // Short-circuits, so OpenDatabase runs only when IsExitsDBPath returns true;
                // otherwise nothing is queried.
                if (oMyFileVaultData.IsExitsDBPath() && oMyFileVaultData.OpenDatabase())
                {
                    query = string.Format("Select * From PhotoRecovery_Addon  Order by id Desc Limit {0}, {1}", StartIndex, Count);
                    query1 = string.Format("Select Count(*) as RecordCount  From PhotoRecovery_Addon  Order by id Desc Limit {0}, {1}", StartIndex, Count);
                    query = cGlobal.SGetArchiveFiles(StartIndex, Count);
                    query1 = cGlobal.SGetArchiveFilesCount(StartIndex, Count);
                    oMyFileVaultData.SelectData(query, query1);
                    query = null;
                    // Collect, wait for finalizers, then collect again so objects released by
                    // those finalizers are reclaimed as well.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    // Integer division happens before the conversion: 45 entries with
                    // TotalShowItemCount 10 give 4. A zero TotalShowItemCount throws, which the
                    // catch below logs.
                    cGlobal.TotalOpenPages = Convert.ToInt32(Math.Round(Convert.ToDouble(cGlobal.PRImageList.Count() / cGlobal.TotalShowItemCount)));
                }

            }
            catch (Exception ex)
            {
                // Closes and disposes the connection and cData, then nulls the reference so the
                // finally block does not repeat the cleanup; the log line is built as "{0}: {1}"
                // from the product name and the exception message.
                if (oMyFileVaultData != null && oMyFileVaultData.oSQLiteConnection != null && oMyFileVaultData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oMyFileVaultData.oSQLiteConnection.Close();
                    oMyFileVaultData.oSQLiteConnection.Dispose();
                    oMyFileVaultData.Dispose();
                    oMyFileVaultData = null;
                }
                cUtils.WriteToFile(string.Format(ResourceStrings.StrExceptionFormat, ResourceStrings.strProductName, ex.Message));
            }
            finally
            {
                // Runs on success too; cleanup happens only while the connection reports Open, so
                // a connection that never opened is left to cData.
                if (oMyFileVaultData != null && oMyFileVaultData.oSQLiteConnection != null && oMyFileVaultData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oMyFileVaultData.oSQLiteConnection.Close();
                    oMyFileVaultData.oSQLiteConnection.Dispose();
                    oMyFileVaultData.Dispose();
                    oMyFileVaultData = null;
                }
            }
        }


        /// <summary>
        /// Fills the data behind the show-more path through cData.SelectDataLast with the query
        /// from cGlobal.SGetArchiveFilesLast; GetProducts calls it only while PRImageListLast is
        /// empty.
        /// </summary>
        public void GetPhotosFromDatabase()
        {
            cData oMyFileVaultData = new cData();
            oMyFileVaultData.oShowDeleteProgressEvent += new cData.delShowDeleteProgress(ShowGetPhotosFromDatabaseProgress);
            try
            {
                string query = string.Empty;

                if (oMyFileVaultData.IsExitsDBPath() && oMyFileVaultData.OpenDatabase())
                {

                    query = "Select * from PhotoRecovery";
                    query = cGlobal.SGetArchiveFilesLast();
                    oMyFileVaultData.SelectDataLast(query);
                    query = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                if (oMyFileVaultData != null && oMyFileVaultData.oSQLiteConnection != null && oMyFileVaultData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oMyFileVaultData.oSQLiteConnection.Close();
                    oMyFileVaultData.oSQLiteConnection.Dispose();
                    oMyFileVaultData.Dispose();
                    oMyFileVaultData = null;
                }
                cUtils.WriteToFile(string.Format(ResourceStrings.StrExceptionFormat, ResourceStrings.strProductName, ex.Message));
            }
            finally
            {
                if (oMyFileVaultData != null && oMyFileVaultData.oSQLiteConnection != null && oMyFileVaultData.oSQLiteConnection.State == System.Data.ConnectionState.Open)
                {
                    oMyFileVaultData.oSQLiteConnection.Close();
                    oMyFileVaultData.oSQLiteConnection.Dispose();
                    oMyFileVaultData.Dispose();
                    oMyFileVaultData = null;
                }
            }

            // Outside the try, so it runs even when the database is missing or the query failed,
            // and a zero TotalShowItemCount throws to the caller here.
            cGlobal.TotalOpenPages = Convert.ToInt32(Math.Round(Convert.ToDouble(cGlobal.PRImageList.Count() / cGlobal.TotalShowItemCount)));
        }
    }

    /// <summary>
    /// Texts DataAccess compares its load command with and logs with.
    /// </summary>
    public static class ResourceStrings
    {
        // The names of the change and show-more commands are not in the source; no caller passes them.
        public const string StrChange = "";
        /// <summary>
        /// GetProducts tests Command for equality with this value to choose the show-more path.
        /// </summary>
        public const string StrLoadShowMoreClick = "";
        /// <summary>
        /// Filled with the product name and the exception message when GetPhotosFromDatabase logs a
        /// failure.
        /// </summary>
        public const string StrExceptionFormat = "{0}: {1}";
        public static string strProductName
        {
            // Evaluated on every read, so each log line asks cGlobal for the product name again.
            get { return cGlobal.GetProductNameFromDesc(); }
        }
    }
}
