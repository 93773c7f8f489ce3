using System;
using System.IO;
using PhotoRecoveryWPF.DataClasses.Helper;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class RecoveryTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "recovery-" + Guid.NewGuid().ToString("N"));

        public RecoveryTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void StoredBytesAreWrittenWhenTheEngineCannotBeCalled()
        {
            string path = Path.Combine(dir, "a.jpg");
            Func<string, int> notLoaded = p => { throw new DllNotFoundException(); };
            Assert.True(cRecoverFile.Recover(notLoaded, path, new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            Assert.False(cRecoverFile.Recover(p => 0, Path.Combine(dir, "b.jpg"), null));
        }

        [Fact]
        public void EngineRecoveryLeavesTheStoredBytesUnused()
        {
            string path = Path.Combine(dir, "a.jpg");
            string asked = null;
            Assert.True(cRecoverFile.Recover(p => { asked = p; return 1; }, path, new byte[] { 1 }));
            Assert.Equal(path, asked);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void ATakenNameGetsATimeStampAndTheOldFileStays()
        {
            Assert.Equal("a.jpg", cRecoverFile.GetTargetName(dir, "a.jpg", ".jpg"));
            File.WriteAllBytes(Path.Combine(dir, "a.jpg"), new byte[] { 9 });
            string name = cRecoverFile.GetTargetName(dir, "a.jpg", ".jpg");
            Assert.Matches(@"^a_\d\d_\d\d_\d{4}_\d+_\d\d_\d\d_\d\d\.jpg$", name);
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(dir, "a.jpg")));
        }

        [Fact]
        public void SameDriveComparesTheDriveLetterOfBothSides()
        {
            Assert.True(cRecoverFile.IsSameDrive(@"E:\Photos", @"E:\"));
            Assert.True(cRecoverFile.IsSameDrive(@"E:\Photos", "E:"));
            Assert.False(cRecoverFile.IsSameDrive(@"D:\Photos", @"E:\"));
            Assert.False(cRecoverFile.IsSameDrive("E:", @"E:\"));
            Assert.False(cRecoverFile.IsSameDrive(@"E:\Photos", ""));
            Assert.False(cRecoverFile.IsSameDrive(@"E:\Photos", @"E:\Scanned"));
        }
    }
}
