namespace Localization.Strings
{
    /// <summary>
    /// cUtils' constants. The suffixes after the readable part of some names are the obfuscator's;
    /// the application-settings keys are the readable parts.
    /// </summary>
    public static class ConstStrings
    {
        // Log line: {0} the time stamp, {1} the message.
        public const string Sinme11e8433c__1sNever = "{0} {1}";
        public const string YearDateformatYYYY_MM_DD = "yyyy_MM_dd";
        public const string EventLogOfWriteTooFileFailedWithError = "Write to file failed with error: ";

        // Application-settings keys; the update-server addresses are that key followed by 1, 2, ...
        public const string Short_Product_Namebshd = "Short_Product_Name";
        public const string UpdateCheckShort_Url = "UpdateCheckShort_Url";
        public const string UpdateCheckShort_UrlcdVn = "UpdateCheckShort_Url";
        public const string UpdateCheckShort_Param_basic = "UpdateCheckShort_Param_basic";
        public const string UpdateCheckShort_Parameters_Server_Count = "UpdateCheckShort_Parameters_Server_Count";

        // Setup types reported to the update server; a temporary folder holding ZipSetup marks a zip setup.
        public const string Setup = "Setup";
        public const string ZipSetup = "ZipSetup";

        // Separator between the update folder and the setup file name.
        public const string _ = "\\";

        // Log formats: {0} the object that logs, {1} the exception's message.
        public const string InSCryptemd = "{0} GetUpdateUrlCollection >> {1}";
        public const string InGetUrlServerTypecdEVJ = "{0} GetUrlServerType >> {1}";
        public const string InEnvironmentGetOSVersionscssrUDE = "{0} GetOSVersion >> {1}";

        public const string PatternToFindEmail = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
    }
}
