/*
 * Converts an Image into an 8-bit grayscale, uncompressed BMP, either written to a file or
 * returned as a byte array. Both public entry points call BuildHeaders. It first converts the
 * pixels and then fills the 14-byte file header and 40-byte info header using those lengths. The
 * caller then emits the file header, info header, 1024-byte palette and pixel rows in that order.
 * The four buffers are static fields shared by every call, so each conversion overwrites the
 * previous one's headers and pixels.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;

namespace GrayscaleBmp
{
    static class BmpWriter
    {

        /// <summary>
        /// BMP file header holding the signature, total size, reserved bytes and the offset where
        /// pixel rows begin; it is rewritten in place by each BuildHeaders call.
        /// </summary>
        static byte[] fileHeader;

        /// <summary>
        /// The info header's first field holds the header's own length, 40.
        /// </summary>
        static byte[] infoHeader;

        /// <summary>
        /// 256 palette entries of four bytes each; its length of 1024 is counted into both the file
        /// size and the pixel offset before BuildHeaders replaces the array.
        /// </summary>
        static byte[] palette;


        /// <summary>
        /// Bottom-up rows of one gray byte per pixel, each padded to a multiple of four bytes; null
        /// until the first BuildHeaders call.
        /// </summary>
        static byte[] pixelData;

        /// <summary>
        /// Entry i sets blue, green and red all to i, plus a zero byte, so pixel value i maps
        /// straight to gray level i; for example entry 128 is the bytes 128,128,128,0 at offsets
        /// 512 to 515.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static byte[] CreateGrayscalePalette()
        {

            byte[] tempPalette = new byte[1024];
            for (int i = 0; i < 256; i++)
            {
                tempPalette[i * 4] = (byte)i;
                tempPalette[i * 4 + 1] = (byte)i;
                tempPalette[i * 4 + 2] = (byte)i;
                tempPalette[i * 4 + 3] = 0;
            }
            return tempPalette;
        }

        /// <summary>
        /// Pixels are converted first because the size fields depend on pixelData.Length. For a
        /// 10×3 image rows are padded to 12 bytes, so pixelData is 36 bytes, the pixel offset at
        /// byte 10 is 14+40+1024 = 1078 and the file size at byte 2 is 1114.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static void BuildHeaders(Image image)
        {

            pixelData = GetGrayscalePixels(image);
            // The bytes 66 and 77 are the ASCII letters B and M, the BMP signature.
            CopyBytes(fileHeader, new byte[] { 66, 77 }, 0);
            CopyBytes(fileHeader, BitConverter.GetBytes(fileHeader.Length + infoHeader.Length + palette.Length + pixelData.Length), 2);
            // Offsets 6 to 9 are the header's reserved fields; they get a fixed four-byte value.
            CopyBytes(fileHeader, new byte[] { 77, 67, 65, 84 }, 6);
            CopyBytes(fileHeader, BitConverter.GetBytes(fileHeader.Length + infoHeader.Length + palette.Length), 10);
            CopyBytes(infoHeader, BitConverter.GetBytes(infoHeader.Length), 0);
            CopyBytes(infoHeader, BitConverter.GetBytes(image.Width), 4);
            // A positive height tells readers the rows are stored bottom-up, which
            // GetGrayscalePixels matches.
            CopyBytes(infoHeader, BitConverter.GetBytes(image.Height), 8);
            // One color plane and 8 bits per pixel, so readers look up each pixel byte in the
            // 256-entry palette.
            CopyBytes(infoHeader, new byte[] { 1, 0 }, 12);
            CopyBytes(infoHeader, new byte[] { 8, 0 }, 14);
            // Compression 0 means uncompressed rows; offset 20 then holds the padded pixel data
            // size.
            CopyBytes(infoHeader, BitConverter.GetBytes(0), 16);
            CopyBytes(infoHeader, BitConverter.GetBytes(pixelData.Length), 20);
            // Horizontal and vertical resolution, written as 1000 pixels per meter.
            CopyBytes(infoHeader, BitConverter.GetBytes(1000), 24);
            CopyBytes(infoHeader, BitConverter.GetBytes(1000), 28);
            // 256 palette colors used, and 0 at offset 36 for the important-color count, meaning
            // all of them.
            CopyBytes(infoHeader, BitConverter.GetBytes(256), 32);
            CopyBytes(infoHeader, BitConverter.GetBytes(0), 36);
            palette = CreateGrayscalePalette();
        }


        /// <summary>
        /// Requires a Bitmap; any other Image subtype throws InvalidCastException, which the public
        /// callers catch. Each row takes Width bytes plus fillBytes zeros so its length is a
        /// multiple of four: width 10 gives 10 % 4 = 2, so 2 fill bytes and a 12-byte row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static byte[] GetGrayscalePixels(Image image)
        {

            Bitmap img = (Bitmap)image;
            int fillBytes = (img.Width % 4) != 0 ? (4 - img.Width % 4) : 0;
            byte[] data = new byte[img.Width * img.Height + fillBytes * img.Height];
            for (int y = 0; y < img.Height; y++)
            {
                for (int x = 0; x < img.Width; x++)
                {
                    Color c = img.GetPixel(x, y);
                    // Weighted luma whose weights sum to 1.0, so white (255,255,255) gives 255 and
                    // the result stays within 0 to 255; Convert.ToInt32 rounds to the nearest
                    // integer.
                    int gray = Convert.ToInt32(0.30 * c.R + 0.59 * c.G + 0.11 * c.B);
                    // Source row y lands in stored row Height-1-y, so the top image row is written
                    // last; with Height 3, width 10 and 2 fill bytes, y = 0 starts at byte 2*10 +
                    // 2*2 = 24.
                    data[(img.Height - 1 - y) * img.Width + (img.Height - 1 - y) * fillBytes + x] = (byte)gray;
                }
                for (int i = 0; i < fillBytes; i++)
                {
                    // (Height - y) * Width equals the stored row's start plus Width, so fill byte
                    // i lands right after the row's last pixel; for y = 0 in the 10×3 case that is
                    // 30 + 4 + i = byte 34 + i.
                    data[(img.Height - y) * img.Width + (img.Height - 1 - y) * fillBytes + i] = 0;
                }
            }
            return data;
        }


        /// <summary>
        /// Writes the four buffers in header, info, palette, pixel order. Any exception from
        /// conversion, header building or file I/O makes it return false, and FileMode.Create
        /// replaces an existing file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public static bool SaveAsBmp(Image image, string dest)
        {

            try
            {
                BuildHeaders(image);
                FileStream fs = new FileStream(dest, FileMode.Create);
                fs.Write(fileHeader, 0, fileHeader.Length);
                fs.Write(infoHeader, 0, infoHeader.Length);
                fs.Write(palette, 0, palette.Length);
                fs.Write(pixelData, 0, pixelData.Length);
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Builds the same layout in memory by copying each buffer at the running offsets 0, 14, 54
        /// and 1078. On any exception it returns a one-byte array rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public static byte[] ToBmpBytes(Image image)
        {

            try
            {
                BuildHeaders(image);
                byte[] file = new byte[fileHeader.Length + infoHeader.Length + palette.Length + pixelData.Length];
                CopyBytes(file, fileHeader, 0);
                CopyBytes(file, infoHeader, fileHeader.Length);
                CopyBytes(file, palette, fileHeader.Length + infoHeader.Length);
                CopyBytes(file, pixelData, fileHeader.Length + infoHeader.Length + palette.Length);
                return file;
            }
            catch
            {
                return new byte[1];
            }
        }


        /// <summary>
        /// Copies src into dest starting at index start; returns false instead of throwing when
        /// dest is too short or either array is null, leaving any bytes already copied in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static bool CopyBytes(byte[] dest, byte[] src, int start)
        {

            try
            {
                for (int i = 0; i < src.Length; i++)
                {
                    dest[i + start] = src[i];
                }
                return true;

            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Allocates the fixed-size header and palette buffers once; their lengths feed the size
        /// fields in BuildHeaders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BmpWriter()
        {
            fileHeader = new byte[14];
            infoHeader = new byte[40];
            palette = new byte[1024];
            pixelData = null;
        }
    }
}
