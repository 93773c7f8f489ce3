namespace PhotoRecoveryWPF
{
    public static class Strings
    {
        /// <summary>
        /// Title of the message that a chosen save folder's drive does not exist.
        /// </summary>
        public const string FOLDER_NOT_FOUND_TITLE = "Folder not found";
    }
}
