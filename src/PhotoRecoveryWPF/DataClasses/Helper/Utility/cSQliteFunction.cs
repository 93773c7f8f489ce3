using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;

namespace PhotoRecoveryWPF.DataClasses.Helper.Utility
{
    /// <summary>
    /// Access to the settings (Preferences.db) and log (log.db) databases. It is cData under the
    /// names those callers use: the connection is cData's oSQLiteConnection, and doesTableExist is
    /// cData's.
    /// </summary>
    public class cSQliteFunction : cData
    {
        public SQLiteConnection DatabaseConnection
        {
            get { return oSQLiteConnection; }
        }

        public SQLiteConnection oConnection
        {
            get { return oSQLiteConnection; }
            set { oSQLiteConnection = value; }
        }

        public string DatabaseConnectionString
        {
            get { return oSQLiteConnection.ConnectionString; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateConnection(string sDbPath)
        {
            oSQLiteConnection = new SQLiteConnection("Data Source=" + sDbPath + ";Version=3;");
        }

        /// <summary>
        /// With bFailIfMissing, opening fails instead of creating an empty database file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateConnection(string sFolder, string sFileName, bool bCreateFile, bool bFailIfMissing)
        {
            string sDbPath = Path.Combine(sFolder, sFileName);
            if (bCreateFile && !File.Exists(sDbPath))
            {
                SQLiteConnection.CreateFile(sDbPath);
            }
            oSQLiteConnection = new SQLiteConnection("Data Source=" + sDbPath + ";Version=3;" + (bFailIfMissing ? "FailIfMissing=True;" : ""));
        }

        /// <summary>
        /// Runs a statement that returns no rows (the callers use it for CREATE, UPDATE and DELETE).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void deleteData(string sSqlQuery)
        {
            OpenIfClosed();
            using (SQLiteCommand command = new SQLiteCommand(sSqlQuery, oSQLiteConnection))
            {
                command.ExecuteNonQuery();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet SelectData(string sSqlQuery)
        {
            DataSet ds = new DataSet();
            OpenIfClosed();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sSqlQuery, oSQLiteConnection))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// The highest value of the column, 0 when the table is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint getMax(string sTableName, string sColumnName)
        {
            OpenIfClosed();
            using (SQLiteCommand command = new SQLiteCommand("SELECT MAX(" + sColumnName + ") FROM " + sTableName, oSQLiteConnection))
            {
                object max = command.ExecuteScalar();
                return max == null || max == DBNull.Value ? 0 : Convert.ToUInt32(max);
            }
        }

        /// <summary>
        /// Inserts one row; the values are bound as parameters. SQLite stores each by its column's
        /// type, so the type codes the callers pass are not needed to convert them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void insertData(string sTableName, string[] sColumns, byte[] bTypes, string[] sValues)
        {
            OpenIfClosed();
            using (SQLiteCommand command = new SQLiteCommand(oSQLiteConnection))
            {
                string[] names = new string[sColumns.Length];
                for (int i = 0; i < sColumns.Length; i++)
                {
                    names[i] = "@p" + i;
                    command.Parameters.AddWithValue(names[i], sValues[i]);
                }
                command.CommandText = "INSERT INTO " + sTableName + " (" + string.Join(", ", sColumns) + ") VALUES (" + string.Join(", ", names) + ")";
                command.ExecuteNonQuery();
            }
        }

        private void OpenIfClosed()
        {
            if (oSQLiteConnection.State == ConnectionState.Closed)
            {
                oSQLiteConnection.Open();
            }
        }
    }
}
