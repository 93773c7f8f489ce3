/*
 * Drives the general options store in Preferences.db through cSQliteFunction, once with the
 * Settings_General table and once without it. Settings are saved and reloaded through separate
 * cScanSettings instances, so each value read back must come from the database and not from the
 * object that saved it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Helper.Utility;
using Xunit;

namespace PhotosRecovery.Tests
{
    /// <summary>
    /// The general options' SQLite store (Preferences.db). cScanSettings' constructor reads cGlobal,
    /// whose static initialiser needs the registry, so the tests hand the store to an instance
    /// made without it, as the constructor would.
    /// </summary>
    public class SettingsStoreTests
    {
        /// <summary>
        /// Each store gets a new folder under the temp path. deleteData is used here to run the
        /// create statement, either the real settings schema or a table unrelated to the settings.
        /// </summary>
        static cSQliteFunction NewStore(bool withSchema)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var db = new cSQliteFunction();
            db.CreateConnection(Path.Combine(dir, "preferences.db"));
            if (withSchema)
            {
                db.deleteData(cGlobal.SQLQueryCreateTable_Settings_General);
            }
            else
            {
                db.deleteData("create table Other(id INTEGER)");
            }
            return db;
        }

        /// <summary>
        /// Puts the store into the private ODatabaseFunctions field, which is where the methods
        /// under test look for it.
        /// </summary>
        static cScanSettings SettingsOn(cSQliteFunction db)
        {
            var settings = (cScanSettings)RuntimeHelpers.GetUninitializedObject(typeof(cScanSettings));
            typeof(cScanSettings).GetField("ODatabaseFunctions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, db);
            return settings;
        }

        [Fact]
        public void GeneralOptionsSavedOnApplyAreReadBackAndUpdatedInOneRow()
        {
            var db = NewStore(true);
            Assert.True(db.doesTableExist("Settings_General"));

            // The assertions below show how the arguments map: ExitOnClose follows the fifth
            // argument (true here, false in the second save), AutoTrayNags follows the seventh,
            // and LanguagePref follows the sixth (33, then 7).
            Assert.True(SettingsOn(db).SaveGeneralSettings(true, false, true, false, true, 33, false));
            var read = SettingsOn(db);
            read.ShowGeneralSettings();
            Assert.True(read.AutoScan);
            Assert.False(read.AutoUpdate);
            Assert.True(read.AutoLaunch);
            Assert.True(read.ExitOnClose);
            Assert.False(read.AutoTrayNags);
            Assert.Equal(33, read.LanguagePref);

            Assert.True(SettingsOn(db).SaveGeneralSettings(false, true, false, false, false, 7, true));
            read = SettingsOn(db);
            read.ShowGeneralSettings();
            Assert.False(read.AutoScan);
            Assert.False(read.ExitOnClose);
            Assert.True(read.AutoTrayNags);
            Assert.Equal(7, read.LanguagePref);
            // A maximum id of 1 after two saves shows that the second save updated the existing
            // row and did not add a new one.
            Assert.Equal(1u, db.getMax("Settings_General", "id"));
        }

        [Fact]
        public void SavingWithoutTheSettingsTableReportsFailureAndLoadingKeepsTheValues()
        {
            var db = NewStore(false);
            Assert.False(db.doesTableExist("Settings_General"));

            Assert.False(SettingsOn(db).SaveGeneralSettings(true, true, true, true, true, 5, true));
            var read = SettingsOn(db);
            // ExitOnClose is set before loading so the test can show that a load without the table
            // leaves it at true. AutoScan keeps its default of false.
            read.ExitOnClose = true;
            read.ShowGeneralSettings();
            Assert.True(read.ExitOnClose);
            Assert.False(read.AutoScan);
        }
    }
}
