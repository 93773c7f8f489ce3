using System;
using System.IO;
using System.Security.Principal;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public class cGlobalSettings
    {
        public static cLogger oLogger = new cLogger();
        // The switch App_Startup starts a scan for; the logon entry passes it when auto-scan is on.
        public const string AUTOSCAN_COMMAND = "/customizedscan";

        public static bool IsUserAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
        #region Properties
        private static bool _isPhotoLoDeved = true;
        internal static bool IsPhotoLoaded
        {
            // The stored flag alone is not enough: photos count as loaded only while PhotoRec.exe
            // is also present, so this is re-checked on every read.
            get { return _isPhotoLoDeved && DoesPRExists(); }
            set { _isPhotoLoDeved = value; }
        }
        /// <summary>
        /// Checks weather Photo Rec software in installed on machine
        /// </summary>
        /// <returns>true if PhotoRec exist else false</returns>
        public static bool DoesPRExists()
        {
            try
            {
                // Looks only directly under the Program Files folder; any failure to resolve or
                // probe the path is logged and reported as not installed.
                return File.Exists(Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), "PhotoRec.exe"));
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(String.Format("{0}: Unable to Check PhotoRec.exe : {1}", "DoesPRExists", ex.Message));
                return false;
            }
        }
        private static bool _ismarkunmarkclicked = false;
        public static bool isMarkUnMarkClicked { get { return _ismarkunmarkclicked; } set { _ismarkunmarkclicked = value; } }
        #endregion
    }
}
