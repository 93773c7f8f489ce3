/*
 * Serves photo-recovery items by index from the DriveEvaluations SQLite table, loading them a page
 * at a time into a cache array. Count reads the row count, sizes the array and copies in the
 * current page. GetAt loads the page holding a requested index when its slot is still empty. Pages
 * arrive in the shared cGlobal.PRImageList, which DoLoadPage clears before each query. Database
 * errors are logged and not rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace WPFApp.Virtuallization
{
    public class PagedPhotoRecoveryRepository
    {
        /// <summary>
        /// Static, so every repository instance shares one cache; a slot stays null until its page
        /// has been copied in.
        /// </summary>
        private static PhotoRecoveryImageList[] PhotoRecoveryImageLists;
        /// <summary>
        /// Total row count: Count sizes the cache with it, and GetAt treats it as the exclusive
        /// upper bound for indexes.
        /// </summary>
        public int NumberOfEmployees;
        private int _PageCursor;
        private int _PageSize;

        public int PageCursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._PageCursor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._PageCursor = value; }
        }

        public int PageSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._PageSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._PageSize = value; }
        }

        /// <summary>
        /// Cache index of the current page's first item, e.g. PageCursor 3 with PageSize 40 gives
        /// 120.
        /// </summary>
        private int Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PageCursor * PageSize; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            PhotoRecoveryImageLists = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Count()
        {
            // The page is loaded before the array is replaced, and CopyList runs only after the
            // new array exists, so all earlier cached pages are discarded and only the current
            // page remains.
            NumberOfEmployees = System.Convert.ToInt32(NoofRowCount());
            ObservableCollection<PhotoRecoveryImageList> loadedPage = this.DoLoadPage();
            PhotoRecoveryImageLists = new PhotoRecoveryImageList[this.NumberOfEmployees];

            this.CopyList(loadedPage);

            return this.NumberOfEmployees;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long NoofRowCount()
        {
            long TotalCount = 0;
            try
            {
                cData objData = new cData();
                try
                {
                    string strSQLi = string.Empty;
                    // If the database path is missing or opening fails, the count stays 0.
                    if (objData.IsExitsDBPath() && objData.OpenDatabase())
                    {
                        strSQLi = "select count(*)  from DriveEvaluations";

                        DataTable Datas = new DataTable();
                        objData.SelectData(strSQLi, ref Datas);
                        TotalCount = System.Convert.ToInt64(Datas.Rows[0][0].ToString());
                        if (Datas != null)
                        {
                            Datas.Dispose();
                            Datas = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (objData.oSQLiteConnection != null && objData.oSQLiteConnection.State == ConnectionState.Open)
                    {
                        objData.oSQLiteConnection.Close();
                        objData.oSQLiteConnection.Dispose();
                        objData.Dispose();
                        objData = null;
                    }
                    // Logs under the GetPhotosFromDatabase label; the outer catch swallows
                    // anything else, so any failure yields 0.
                    cUtils.WriteToFile(string.Format("{0} : {1}", "GetPhotosFromDatabase", ex.Message));
                }
                finally
                {
                    // cData.Dispose closes and releases the connection, which SelectData's table
                    // check has already closed on the success path.
                    if (objData != null)
                    {
                        objData.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            return TotalCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ObservableCollection<PhotoRecoveryImageList> LoadPage()
        {
            ObservableCollection<PhotoRecoveryImageList> loadedPage = this.DoLoadPage();
            this.CopyList(loadedPage);
            return loadedPage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual ObservableCollection<PhotoRecoveryImageList> DoLoadPage()
        {
            ObservableCollection<PhotoRecoveryImageList> ListPhotoRecovery = new ObservableCollection<PhotoRecoveryImageList>();
            // The page returned is this same shared collection, so the caller has to copy it
            // before the next load clears it.
            cGlobal.PRImageList.Clear();
            // Passes the page's start index and Position + PageSize; for cursor 1 and size 40 that
            // is 40 and 80.
            GetPhotosFromDatabase(Position, Position + PageSize);
            return cGlobal.PRImageList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetPhotosFromDatabase(int StartIndex, int Count)
        {
            cData objData = new cData();
            try
            {
                string strSQLi = string.Empty;
                if (objData.IsExitsDBPath() && objData.OpenDatabase())
                {
                    // SQLite reads LIMIT a,b as skip a rows and return at most b, here newest id
                    // first; with 40 and 80 it skips 40 rows and returns up to 80.
                    strSQLi = "select * from DriveEvaluations ORDER by id DESC LIMIT " + StartIndex + "," + Count + "";

                    DataTable Datas = new DataTable();
                    GC.Collect(GC.MaxGeneration);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; an open connection is closed and the cData
                // released first.
                if (objData.oSQLiteConnection != null && objData.oSQLiteConnection.State == ConnectionState.Open)
                {
                    objData.oSQLiteConnection.Close();
                    objData.oSQLiteConnection.Dispose();
                    objData.Dispose();
                    objData = null;
                }
                cUtils.WriteToFile(string.Format("{0} : {1}", "GetPhotosFromDatabase", ex.Message));
            }
            finally
            {
                // On success the connection may still be open here, so it is closed and released
                // before returning.
                if (objData != null)
                {
                    if (objData.oSQLiteConnection != null && objData.oSQLiteConnection.State == ConnectionState.Open)
                    {
                        objData.oSQLiteConnection.Close();
                        objData.oSQLiteConnection.Dispose();
                        objData.Dispose();
                        objData = null;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyList(ObservableCollection<PhotoRecoveryImageList> loadedPage)
        {
            // Writes the page into slots Position through Position + Count - 1, e.g. Position 80
            // with 40 items fills 80 to 119; the array must already be allocated and long enough.
            for (int i = Position; i < Position + loadedPage.Count; i++)
            {
                PhotoRecoveryImageLists[i] = loadedPage[i - Position];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoRecoveryImageList GetAt(int index)
        {
            // An empty slot below the bound loads the page that contains it: index 95 with
            // PageSize 40 sets PageCursor 2 and loads from position 80.
            if (index < NumberOfEmployees && PhotoRecoveryImageLists[index] == null)
            {
                PageCursor = index / PageSize;
                this.LoadPage();
            }

            // This bound check runs after the load attempt; an index at or past NumberOfEmployees
            // skips loading and then throws.
            if (index >= NumberOfEmployees)
            {
                throw new ArgumentException(string.Format("value {0} must be less than {1}", index, NumberOfEmployees));
            }

            return PhotoRecoveryImageLists[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(PhotoRecoveryImageList employee)
        {
            // Linear scan that matches by id and skips null slots, so an item whose page was never
            // loaded gives -1.
            var found = PhotoRecoveryImageLists.Select((each, index) => new { Position = index, Employee = each })
                .Where(each => each.Employee != null && each.Employee.id == employee.id).FirstOrDefault();

            if (found == null)
                return -1;

            return found.Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PagedPhotoRecoveryRepository()
        {
            // PageCursor starts at 0, so the first load covers the first 40 rows.
            this._PageSize = 40;
        }
    }
}
