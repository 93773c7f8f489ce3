using System;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Helper.License;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class LicenceTests
    {
        const string Key = "ABCDE-FGHIJ-KLMNO-PQRST";

        // The licence library (phrecsys.dll) doesn't load here: every attempt must fail through the
        // helper's own error paths, and the reloaded state must be unlicensed.
        [Fact]
        public void ActivationWithoutTheLicenceLibraryLeavesTheCopyUnlicensedAndRecoverShut()
        {
            cArmadilloHelper helper = new cArmadilloHelper();
            cGlobal.cRegDetails.IsRegistered = true;
            Assert.False(helper.IsValidKey(string.Empty, Key, false));
            Assert.Equal(cArmadilloHelper.ACTIVATION_CHECK_FAILED, helper.ActivateOnline(Key, IntPtr.Zero, 33, cEnums.eVerificationTime.Register, out _, out _, out _));
            Assert.False(helper.InstallKey(string.Empty, Key, true, true));

            cProgramVariableMethods.CheckRegistration();

            Assert.False(cGlobal.cRegDetails.IsRegistered);
            Assert.False(cProgramVariableMethods.isRegister);
            // The recover and save gates (MainWindow.TrayButtonsAndRecover, MainWindow.WindowAndImageMenu) open only for this.
            Assert.False(cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired);
        }

        [Fact]
        public void NoKeyTheServerCallsBadOrWantsExpiredIsAllowedToRegister()
        {
            cArmadilloHelper helper = new cArmadilloHelper();
            foreach (cEnums.eKeyActionToTake action in Enum.GetValues(typeof(cEnums.eKeyActionToTake)))
            {
                if (action.ToString().StartsWith("KEY_BAD") || helper.IsKeyNeedToExpire(action))
                {
                    Assert.False(helper.IsKeyAllowedToRegister(action), action.ToString());
                }
            }
        }
    }
}
