using System.Runtime.InteropServices;

namespace PhotoRecoveryWPF.DataClasses.Helper.Utility
{
    /// <summary>
    /// The running system's name, for captions (the USB notice).
    /// </summary>
    public static class cOSVersionInfo
    {
        public static string Name
        {
            get { return RuntimeInformation.OSDescription; }
        }
    }
}
