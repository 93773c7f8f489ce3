using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources.Extensions;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class ResourceTests
    {
        // Resources.Designer.cs reads each of these by name; without the set every read threw
        // (no tray icon, no balloon), and a name missing from it gives null.
        [Fact]
        public void TheResourcesTheCodeNamesInPlainTextAreInTheAssemblysSet()
        {
            var names = new List<string>();
            using (Stream stream = typeof(PhotoRecoveryWPF.DataClasses.cData).Assembly.GetManifestResourceStream("PhotoRecovery.Properties.Resources.resources"))
            using (DeserializingResourceReader reader = new DeserializingResourceReader(stream))
            {
                IDictionaryEnumerator entries = reader.GetEnumerator();
                while (entries.MoveNext())
                {
                    names.Add((string)entries.Key);
                }
            }
            Assert.Subset(new HashSet<string>(names), new HashSet<string> { "RecoverLogoSquareIcon_32", "USBNotify", "pTab1Disable", "pTab2", "pTabEnable", "pTab2Disable", "GB", "RU" });
        }
    }
}
