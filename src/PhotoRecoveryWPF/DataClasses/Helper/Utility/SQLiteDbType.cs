/*
 * String constants for SQLite column types, each padded with spaces so it can be joined straight
 * into SQL text; NUMERIC maps to REAL.
 */
using PhotoRecovery.DataClasses.Helper.Utility;
using System.Security.Cryptography;

namespace PhotoRecoveryWPF.DataClasses.Helper.Utility
{
    public struct SQLiteDbType
    {
        public const string INTEGER = " INTEGER ";
        public const string NUMERIC = " REAL ";
        public const string BOOLEAN = " BOOLEAN ";
        public const string DATE = " DATE ";
        public const string TEXT = " TEXT ";
    }
}
