/*
 * Gathers scan options into one object of public fields: five cSettingsKey entries, four boolean
 * flags, and an unsigned 64-bit Height and Width.
 */
using System;

namespace PhotoRecoveryWPF.Forms
{
    public class cSettings
    {
        public cSettingsKey cMinSize;
        public cSettingsKey cMinWH;
        public cSettingsKey cMaxSize;
        public cSettingsKey cMinMeasurment;
        public cSettingsKey cMaxMeasurment;
        public Boolean bScanCommon;
        public Boolean bScanRaw;
        public Boolean bScanModern;
        public Boolean bScanRare;

        public UInt64 Height;
        public UInt64 Width;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public cSettings()
        {
            RuntimeSupport.Initializer.Initialize();
            this.cMinSize = new cSettingsKey();
            this.cMinWH = new cSettingsKey();
            this.cMaxSize = new cSettingsKey();
            this.cMinMeasurment = new cSettingsKey();
            this.cMaxMeasurment = new cSettingsKey();
        }
    }
}
