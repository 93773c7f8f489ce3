using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecovery.DataClasses
{
    public static class GlobalAccess
    {
        /// <summary>
        /// The language strings, looked up by key as cResourceManager.LoadString does.
        /// </summary>
        public static readonly LanguageStrings ObjResourceManager = new LanguageStrings();

        /// <summary>
        /// Joins a file name without its extension to the extension.
        /// </summary>
        public const string RENRENIX_DOTNoImageWithoutExt = ".";

        public sealed class LanguageStrings
        {
            public string GetString(string sKey)
            {
                return cResourceManager.LoadString(sKey);
            }
        }
    }
}
