/*
 * Bundles a flag, an unsigned 64-bit value and a string as public fields, which start as false, 0
 * and null.
 */
using System;

namespace PhotoRecoveryWPF.Forms
{
    public class cSettingsKey
    {
        public Boolean bChecked;
        public UInt64 bCheckedVal;
        public String strMeasurment;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public cSettingsKey()
        {
            RuntimeSupport.Initializer.Initialize();
        }
    }
}
