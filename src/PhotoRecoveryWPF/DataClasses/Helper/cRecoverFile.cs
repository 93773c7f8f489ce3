using System;
using System.IO;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// The file rules of a recovery run, taken out of MainWindow so they hold no window state: the
    /// name a recovered photo takes in the chosen folder, the engine first with the stored bytes as
    /// the fallback, and whether the chosen folder lies on the scanned drive.
    /// </summary>
    public static class cRecoverFile
    {
        /// <summary>
        /// A name already taken in the folder gets "_" and the local time added before its
        /// extension, so the file already there is kept.
        /// </summary>
        public static string GetTargetName(string sDir, string sFileName, string sExtension)
        {
            if (File.Exists(Path.Combine(sDir, sFileName)))
            {
                return Path.GetFileNameWithoutExtension(sFileName) + "_" + DateTime.Now.ToString("MM_dd_yyyy_h_hh_mm_ss") + sExtension;
            }
            return sFileName;
        }

        /// <summary>
        /// The engine recovers the photo when it returns 1. Otherwise, and also when the engine
        /// can't be called (not loaded), the stored bytes are written to the same path.
        /// </summary>
        public static bool Recover(Func<string, int> fEngine, string sPath, byte[] imageBytes)
        {
            int iResult = 0;
            try
            {
                iResult = fEngine(sPath);
            }
            catch (Exception)
            {
                iResult = 0;
            }
            return iResult == 1 || FileWriter.WriteAllBytes(sPath, imageBytes);
        }

        /// <summary>
        /// Compares the drive letter of the chosen path with the scanned drive. A scanned drive
        /// given as "E:\" or "E:" counts by its letter; a longer value is compared as it stands.
        /// </summary>
        public static bool IsSameDrive(string strPath, string strScanned)
        {
            if (strPath.Length < 3 || strScanned == "")
            {
                return false;
            }
            string sScannedLetter = (strScanned.Length <= 3 && strScanned.IndexOf(":") > 0) ? strScanned.Substring(0, 1) : strScanned;
            return strPath.Substring(0, 1) == sScannedLetter;
        }
    }
}
