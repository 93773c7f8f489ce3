/*
 * Builds a real SQLite results file with the scan's own table statement, then reads it back
 * through cData to pin down column order, totals, the missing-table case and the movie check. Each
 * test writes into a fresh lower-case folder that Dispose removes.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using PhotoRecoveryWPF.DataClasses;
using Xunit;

namespace PhotosRecovery.Tests
{
    /// <summary>
    /// The results database as the scan writes it (cData.ResultsTableSql) and as cData reads it.
    /// </summary>
    public class ResultsTests : IDisposable
    {
        // Lower case: doesTableExist lowercases the path it checks.
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h7results" + Guid.NewGuid().ToString("N"));

        public ResultsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep the database file open after their using blocks
            // end; clearing the pools releases them so the recursive delete can succeed.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Runs cData.ResultsTableSql on a new photorecovery.db and inserts one row per name. Row i
        /// gets PhotoID 10 + i, ImageSize 1000 × (i + 1), the extension without its dot and a
        /// location under C:\DCIM. For example, "b.png" at index 1 becomes PhotoID 11, size 2000.0,
        /// extension "png".
        /// </summary>
        private string WriteRows(params string[] names)
        {
            string file = Path.Combine(dir, "photorecovery.db");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + file + ";Version=3;"))
            {
                connection.Open();
                new SQLiteCommand(cData.ResultsTableSql, connection).ExecuteNonQuery();
                for (int i = 0; i < names.Length; i++)
                {
                    SQLiteCommand insert = new SQLiteCommand("INSERT INTO PhotoRecovery (PhotoID, FileName, ImageSize, ImageExtension, ModifiedDate, CreatedDate, AccessedDate, ImageData, Location) VALUES (@p, @n, @s, @e, 0, 0, 0, NULL, @l)", connection);
                    insert.Parameters.AddWithValue("@p", 10 + i);
                    insert.Parameters.AddWithValue("@n", names[i]);
                    insert.Parameters.AddWithValue("@s", 1000.0 * (i + 1));
                    insert.Parameters.AddWithValue("@e", Path.GetExtension(names[i]).TrimStart('.'));
                    insert.Parameters.AddWithValue("@l", "C:\\DCIM\\" + names[i]);
                    insert.ExecuteNonQuery();
                }
            }
            return file;
        }

        /// <summary>
        /// DatabaseName holds the full file path here, and DatabasePath is the test folder that
        /// IsExitsDBPath checks.
        /// </summary>
        private cData Results(string file)
        {
            // InitializeConnection's app-data folder is Windows-only, so the test names the file
            // and the connection suffix InitializeConnection sets.
            return new cData { DatabasePath = dir, DatabaseName = file, ConnectionString = ";Version=3;" };
        }

        private cData OpenResults(string file)
        {
            cData data = Results(file);
            // Because of the &&, OpenDatabase runs only when the path check passes, and the test
            // stops at once if either step fails.
            Assert.True(data.IsExitsDBPath() && data.OpenDatabase());
            return data;
        }

        [Fact]
        public void ResultsQueryReturnsTheRowsTheScanWroteInTheReadersColumnOrder()
        {
            cData data = OpenResults(WriteRows("a.jpg", "b.png", "c.mov"));
            DataTable dt = new DataTable();
            // Ordering by id keeps the rows in insert order. The table has a column before
            // PhotoID, so PhotoID is at index 1 and Location at index 9. For "b.png" that gives
            // 11L, 2000.0, "png" and "C:\DCIM\b.png".
            data.SelectData("select * from PhotoRecovery order by id", ref dt);
            data.Dispose();

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(11L, dt.Rows[1][1]);
            Assert.Equal("b.png", dt.Rows[1][2]);
            Assert.Equal(2000.0, dt.Rows[1][3]);
            Assert.Equal("png", dt.Rows[1][4]);
            Assert.Equal("ImageData", dt.Columns[8].ColumnName);
            Assert.Equal("C:\\DCIM\\b.png", dt.Rows[1][9]);
        }

        [Fact]
        public void TotalSizeQueryOfTheFirstCommitSumsTheScansRows()
        {
            // cGlobal.GetFilterSizeQuery's query without a filter (MainWindow.GB is a gigabyte).
            string file = WriteRows("a.jpg", "b.png", "c.mov");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + file + ";Version=3;"))
            {
                connection.Open();
                // This query targets Image_Tb, Drive_Tb and ScanRecord_tb, so the test relies on
                // the results statement setting these up as well. It asserts that all three rows
                // count: 1000 + 2000 + 3000 = 6000.0.
                object total = new SQLiteCommand("SELECT SUM(ImageSize) FROM Image_Tb WHERE DriveId IN (SELECT DriveId FROM Drive_Tb WHERE DriveId IN (SELECT DriveId FROM ScanRecord_tb WHERE ScanPath LIKE 'Manually%') OR TrackSize > 1073741824)", connection).ExecuteScalar();
                Assert.Equal(6000.0, total);
                // No image may be linked in ScanImage_Tb after the first commit.
                Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM Image_Tb LEFT JOIN ScanImage_Tb ON Image_Tb.ImageId = ScanImage_Tb.ImageId WHERE ScanImage_Tb.ImageId IS NOT NULL", connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// Other holds one row, yet the test expects SelectData to return none, because the
        /// database has no PhotoRecovery table.
        /// </summary>
        [Fact]
        public void NoRowsWhileTheResultsTableIsMissing()
        {
            string file = Path.Combine(dir, "photorecovery.db");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + file + ";Version=3;"))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE Other (id INTEGER)", connection).ExecuteNonQuery();
                new SQLiteCommand("INSERT INTO Other VALUES (1)", connection).ExecuteNonQuery();
            }
            cData data = OpenResults(file);
            DataTable dt = new DataTable();
            data.SelectData("select * from Other", ref dt);
            data.Dispose();

            Assert.Equal(0, dt.Rows.Count);
        }

        [Fact]
        public void MoviesAreToldByTheirExtension()
        {
            // The database is never opened here, so IsMovie must find the rows on its own. Id 10
            // is a.jpg, so it is not a movie. Id 11 is c.mov and counts as one with a second
            // argument of 2 but not with 1.
            cData data = Results(WriteRows("a.jpg", "c.mov"));
            Assert.False(data.IsMovie(10, 1));
            Assert.True(data.IsMovie(11, 2));
            Assert.False(data.IsMovie(11, 1));
            data.Dispose();
        }

        [Fact]
        public void DisplayDateOfAnItemIsBuiltWithoutThrowing()
        {
            // GetDisplayDate is private and static, so it is reached by reflection. The expected
            // text uses the current culture's short time format, upper-cased.
            MethodInfo displayDate = typeof(cData).GetMethod("GetDisplayDate", BindingFlags.NonPublic | BindingFlags.Static);
            string text = (string)displayDate.Invoke(null, new object[] { new DateTime(2024, 5, 6, 7, 8, 0) });
            Assert.Contains(new DateTime(2024, 5, 6, 7, 8, 0).ToShortTimeString().ToUpper(), text);
        }
    }
}
