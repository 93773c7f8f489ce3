using System;
using PhotoRecovery.DataClasses.Helper.Utility;
using PhotoRecoveryWPF.DataClasses;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class ScanTests
    {
        [Fact]
        public void DriveNameGivesTheLetterIndexOnceTheMarkersAreGone()
        {
            string[] markers = { ":", "\\" };
            Assert.Equal(2, ScanMath.DriveIndex("C:\\", markers));
            Assert.Equal(25, ScanMath.DriveIndex("Z:", markers));
            Assert.Equal(0, ScanMath.DriveIndex("c:\\", markers));
            Assert.Equal(0, ScanMath.DriveIndex("PARTITION", markers));
        }

        [Fact]
        public void ProgressIsInRoundedTenthsAndAnOvershootIsPulledBackToEightyPercent()
        {
            uint progress = 3;
            Assert.Equal(375u, ScanMath.PercentTenths(ref progress, 8));
            Assert.Equal(3u, progress);

            progress = 10;
            Assert.Equal(1250u, ScanMath.PercentTenths(ref progress, 8));
            Assert.Equal(6u, progress);

            Assert.Throws<DivideByZeroException>(() => ScanMath.PercentTenths(ref progress, 0));
        }

        [Fact]
        public void ElapsedTimeSplitsIntoWholeSecondsAndFraction()
        {
            Assert.Equal(new[] { "00:01:05", "5000000" }, ScanMath.ElapsedParts(TimeSpan.FromSeconds(65.5)));
            Assert.Equal(new[] { "01:00:00" }, ScanMath.ElapsedParts(TimeSpan.FromHours(1)));
        }

        [Fact]
        public void MachineIdIsTheCrc64OfTheLowercaseHashInUtf16()
        {
            // CRC-64/ECMA-182 of "da39...0709" (the SHA-1 of nothing) as UTF-16LE bytes.
            Assert.Equal(0x3e80be80d669ef44L, HHash.MachineId("da39a3ee5e6b4b0d3255bfef95601890afd80709"));
            Assert.Equal(0x3e80be80d669ef44L, HHash.MachineId("DA39A3EE5E6B4B0D3255BFEF95601890AFD80709"));
            Assert.Equal(0L, HHash.MachineId(string.Empty));
        }
    }
}
