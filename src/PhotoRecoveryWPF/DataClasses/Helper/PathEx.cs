/*
 * Small helpers over System.IO.Path: one gets a directory name that is never null, and one
 * combines paths after making sure the left part ends in the directory separator.
 */
using System.Runtime.CompilerServices;
using System.IO;


namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public static class PathEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path) ?? "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1.AddBackSlash(), path2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AddBackSlash(this string path)
        {
            // For example "C:\data" becomes "C:\data\", while "C:\data\" is returned unchanged.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            return path;
        }
    }
}
