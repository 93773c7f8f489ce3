using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PhotoRecoveryWPF.DataClasses
{
    /// <summary>
    /// The scan's arithmetic, apart from the window: the drive letter's index (f_GetDriveIndex)
    /// and the progress figures (ScanProgressState, UpdateElapsedTime).
    /// </summary>
    public static class ScanMath
    {
        /// <summary>
        /// Index of the drive letter left after the markers are removed. A null argument throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int DriveIndex(string chr, string[] markers)
        {
            int index = 0;
            foreach (string Str in markers) { chr = chr.Replace(Str, string.Empty); }
            // This holds "A" to "Z" with indexes 0 to 25. "C" gives 2. Input that is unknown,
            // lowercase, or empty gives 0, the same as "A".
            List<string> letters = (Enumerable.Range(65, 26).Select(x => (char)x).ToList()).Select(x => x.ToString()).ToList();

            int indx = 0;
            var objList = letters.Select(x => new { DisplayMember = x, Index = indx++ }).ToList();
            foreach (var item in objList)
            {
                if (chr == item.DisplayMember)
                {
                    index = item.Index;
                }
            }
            return index;
        }

        /// <summary>
        /// Percent is held in tenths of a percent, rounded to nearest: adding Max / 2 before
        /// dividing rounds instead of truncating. For example, Progress = 3 and Max = 8 gives
        /// (3000 + 4) / 8 = 375, which is 37.5%. If Max is 0 the division throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint PercentTenths(ref uint Progress, uint Max)
        {
            uint Percent = (Progress * 1000 + (Max >> 1)) / Max;
            // This runs after Percent is computed, so it affects only the later Progress > 0
            // check, not this tick's displayed percentage. It pulls Progress back to 80% of Max
            // when a tick overshoots.
            if (Progress > Max)
            {
                Progress = Convert.ToUInt32(0.8d * Max);
            }
            return Percent;
        }

        /// <summary>
        /// TimeSpan.ToString() yields "hh:mm:ss" plus ".fffffff" when there are fractional
        /// seconds. Splitting on '.' gives the whole-second part at index 0, and any fraction at
        /// index 1, as arguments for the elapsed-time format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] ElapsedParts(TimeSpan elapsed)
        {
            return elapsed.ToString().Split(new char[1] { '.' });
        }
    }
}
