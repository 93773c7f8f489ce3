/*
 * Reads identity values from the entry assembly's attributes, its GUID and its title, and falls
 * back to a default when an attribute is absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public static class ProgramInfo
    {
        public static string AssemblyGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
                // If the entry assembly has no GuidAttribute, the result is an empty string rather
                // than an exception.
                if (attributes is not { Length: > 0 })
                {
                    return string.Empty;
                }

                return ((GuidAttribute)attributes[0]).Value;
            }
        }

        public static string AssemblyTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object[] objArray = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (objArray is { Length: > 0 })
                {
                    var assemblyTitleAttribute = (AssemblyTitleAttribute)objArray[0];
                    // An empty title counts as missing, so the code falls through to the file-name
                    // fallback.
                    if (assemblyTitleAttribute.Title != "")
                       return assemblyTitleAttribute.Title;
                }
                
                // CodeBase is a file URI, and taking its name without extension turns one ending
                // in App.exe into App.
                return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase);
            }
        }
    
    }
}
