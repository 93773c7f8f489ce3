/*
 * Checks cUpdator.GetDownloadServer by feeding each result back in, starting from
 * Check_All_Servers. Four calls give primary, alternate 1, alternate 2, then primary again. The
 * instance is created without running its constructor, so the rotation must work without any state
 * the constructor sets.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.Updator;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class SettingsLanguageUpdateTests
    {
        [Fact]
        public void DownloadServerMovesFromPrimaryThroughTheAlternatesAndBack()
        {
            // The constructor reads App.config and creates the update folder (Windows only); the
            // server rotation needs none of that.
            var updator = (cUpdator)RuntimeHelpers.GetUninitializedObject(typeof(cUpdator));
            var order = new List<cGlobal.eCheckForUpdateType>();
            var server = cGlobal.eCheckForUpdateType.Check_All_Servers;
            for (int i = 0; i < 4; i++)
            {
                // The loop feeds the previous result back in, so a wrong step would show up in
                // every later entry.
                server = updator.GetDownloadServer(server);
                order.Add(server);
            }

            Assert.Equal(new[]
            {
                cGlobal.eCheckForUpdateType.Check_Primary_Server,
                cGlobal.eCheckForUpdateType.Check_Alternate_Server_1,
                cGlobal.eCheckForUpdateType.Check_Alternate_Server_2,
                cGlobal.eCheckForUpdateType.Check_Primary_Server,
            }, order);
        }
    }
}
