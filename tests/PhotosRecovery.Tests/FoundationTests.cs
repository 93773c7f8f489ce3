/*
 * Checks that found bytes saved through the image list's helper reach disk unchanged, and that
 * FileWriter.WriteAllBytes returns false instead of throwing. Each test instance gets its own
 * temporary folder, removed on Dispose.
 */
using System;
using System.IO;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class FoundationTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "found-bytes-" + Guid.NewGuid().ToString("n"))).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavingFoundBytesWritesThemAndReportsWhatCantBeWritten()
        {
            string path = Path.Combine(dir, "a.jpg");
            byte[] bytes = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            Assert.True(PRImageListManager.PRImageListData.mSavePhotoFilefromByteArray(path, bytes));
            Assert.Equal(bytes, File.ReadAllBytes(path));
            // The folder "none" is never created, so the write has nowhere to go; an empty array
            // also fails and must leave no file behind.
            Assert.False(FileWriter.WriteAllBytes(Path.Combine(dir, "none", "b.jpg"), bytes));
            Assert.False(FileWriter.WriteAllBytes(Path.Combine(dir, "c.jpg"), new byte[0]));
            Assert.False(File.Exists(Path.Combine(dir, "c.jpg")));
        }
    }
}
