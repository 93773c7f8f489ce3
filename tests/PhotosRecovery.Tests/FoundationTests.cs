using System;
using System.Data;
using System.IO;
using PhotoRecoveryWPF.DataClasses.Helper.Utility;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class FoundationTests : IDisposable
    {
        // Lower case: cData.doesTableExist looks for the database file by its lower-cased name.
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h3" + Guid.NewGuid().ToString("n"))).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavingFoundBytesWritesThemAndReportsWhatCantBeWritten()
        {
            string path = Path.Combine(dir, "a.jpg");
            byte[] bytes = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            Assert.True(PRImageListManager.PRImageListData.mSavePhotoFilefromByteArray(path, bytes));
            Assert.Equal(bytes, File.ReadAllBytes(path));
            Assert.False(FileWriter.WriteAllBytes(Path.Combine(dir, "none", "b.jpg"), bytes));
            Assert.False(FileWriter.WriteAllBytes(Path.Combine(dir, "c.jpg"), new byte[0]));
            Assert.False(File.Exists(Path.Combine(dir, "c.jpg")));
        }

        [Fact]
        public void SettingsRowIsInsertedOnceThenFoundByItsId()
        {
            var db = new cSQliteFunction();
            db.CreateConnection(Path.Combine(dir, "preferences.db"));
            db.deleteData("create table Settings_General(id INTEGER PRIMARY KEY AUTOINCREMENT, AutoScan INTEGER, language_pref INTEGER)");
            Assert.True(db.doesTableExist("Settings_General"));
            Assert.Equal(0u, db.getMax("Settings_General", "id"));

            db.insertData("Settings_General", new[] { "AutoScan", "language_pref" }, new byte[] { 2, 2 }, new[] { "True", "33" });
            uint id = db.getMax("Settings_General", "id");
            Assert.Equal(1u, id);
            db.deleteData("UPDATE Settings_General SET AutoScan = 0 where ID = " + id);

            DataSet ds = db.SelectData("select * from Settings_General");
            Assert.Single(ds.Tables[0].Rows);
            Assert.False(Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoScan"]));
            Assert.Equal(33, Convert.ToInt32(ds.Tables[0].Rows[0]["language_pref"]));
        }

        [Fact]
        public void LogDatabaseThatIsMissingIsNotCreated()
        {
            var db = new cSQliteFunction();
            db.CreateConnection(dir, "log.db", false, true);
            Assert.ThrowsAny<Exception>(() => db.DatabaseConnection.Open());
            Assert.False(File.Exists(Path.Combine(dir, "log.db")));
            Assert.False(db.doesTableExist("PhotoIDTrace"));
        }
    }
}
