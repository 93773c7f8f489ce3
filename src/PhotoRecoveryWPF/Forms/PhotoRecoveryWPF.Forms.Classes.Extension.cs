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

        /// <summary>
        /// The size in bytes of the image encoded in its own format.
        /// </summary>
        public static long GetSizeOfImage(this System.Drawing.Image img)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                img.Save(ms, img.RawFormat);
                return ms.Length;
            }
        }

        /// <summary>
        /// The MIME type of the image's own format, for example "image/jpeg"; empty when no codec
        /// knows the format.
        /// </summary>
        public static string GetMimeType(this System.Drawing.Image img)
        {
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == img.RawFormat.Guid)
                {
                    return codec.MimeType;
                }
            }
            return string.Empty;
        }
    }
}
