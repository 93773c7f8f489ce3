using System;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace PhotoRecoveryWPF.Forms
{
    public static class Extension
    {
       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetTwelveCycleHour(this DateTime dateTime)
        {
            try
            {
                // Hours 13 to 23 map to 1 to 11, for example 15 becomes 3. Hours 0 to 12 are
                // returned unchanged, so 12 stays 12.
                if (dateTime.Hour > 12)
                {
                    return dateTime.Hour - 12;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(StringProtection.StringDecoder.Decode(55280) + ex.Message);
            }

            return dateTime.Hour;
        }
    }
}
