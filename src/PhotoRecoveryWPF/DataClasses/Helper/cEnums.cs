namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// Every enum here except CSIDL takes its numbers from member position, starting at 0.
    /// Inserting a member renumbers all the ones after it.
    /// </summary>
    public static class cEnums
    {
        public enum ScanType
        {
            Quick,
            Deep,
            Drive
        }

        public enum DeviceType
        {
            NONE,
            HardDisk,
            REMOVABLE,
            CDROM
        }

        public enum AllDriveType
        {
            HardDrive,
            Removable,
            CDRom,
            Partitions
        }

        public enum eSetupType
        {
            Normal,
            NL_ONE_TIME_EMAIL_REGISTER
        }

        public enum ACTIVATION_STATUS
        {
            ONLINE_ACTIVATION_NEEDED
        }

        public enum SCHEDULE_OPTIONS
        {
        }

        public enum eOS
        {
            XP,
            XP64,
            Vista,
            Win7,
            Win8,
            Win10
        }

        public enum eVerificationTime
        {
            Register
        }

        // The licence server sends these by name (cArmadilloHelper); UC_RegisterNew maps one onto
        // ACTIVATION_MESSAGES through the numeric value, so the first three stay aligned with it.
        public enum eKeyActionToTake
        {
            /// <summary>
            /// The members are matched by name, so renaming one breaks the match with what the
            /// server sends.
            /// </summary>
            KEY_RESERVED,
            KEY_EVERYTHING_OK,
            KEY_GOOD_CONTINUE,
            KEY_BAD_DO_NOTHING,
            KEY_BAD_ONLY_SHOW_MSG,
            KEY_BAD_ONLY_OPEN_BROWSER,
            KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT,
            KEY_BAD_EXPIRE_IT,
            KEY_BAD_EXPIRE_IT_SHOW_MSG,
            KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER,
            KEY_BAD_EXPIRE_IT_OPEN_BROWSER,
            KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT,
            INSTALL_A_NEW_KEY,
            SET_DEFAULT_KEY,
            GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY,
            EXTEND_KEY_EXPIRY_DAYS,
            KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION
        }

        public enum ACTIVATION_MESSAGES
        {
            /// <summary>
            /// The numbers 0, 1 and 2 here equal KEY_RESERVED, KEY_EVERYTHING_OK and
            /// KEY_GOOD_CONTINUE.
            /// </summary>
            MSG_KEY_RESERVED,
            MSG_KEY_EVERYTHING_OK,
            MSG_KEY_GOOD_CONTINUE,
            MSG_KEY_PIRATED,
            MSG_KEY_FALSE,
            MSG_KEY_BLOCKED,
            MSG_KEY_REFUND,
            MSG_KEY_EXPIRED,
            MSG_KEY_LIMIT_EXCEEDED,
            MSG_KEY_ALREADY_NOT_IN_DB,
            MSG_KEY_FOUND_FOR_OTHER_PRODUCT,
            MSG_AUTO_EXPIRE_AFTER_TIME,
            MSG_REFUND,
            MSG_CHARGEBACK,
            MSG_EXCEED_DOWNLOAD,
            MSG_MISUSED
        }

        public enum eUpdateStatus
        {
            None,
            UptoDate,
            ConnectionError,
            NewUpdateAvailable,
            NewMandatoryUpdateAvailable,
            NewUpdateInBrowserUpdatesAvailable,
            NewMandatoryUpdateInBrowserUpdatesAvailable,
            NewAppUpdateAvailable,
            NewAppUpdateAvailableMandatory
        }

        public enum eUpdateType
        {
            DataUpdate,
            ApplicationUpgrade,
            OutOfBand
        }

        public enum eDownloadStatus
        {
            DownloadSucessFull,
            DownloadError,
            PartialDownload,
            DownloadAborted,
            InstallError,
            DownloadFailed_LowDiskSpace
        }

        public enum eBuildType
        {
            NORMAL,
            IPBUILD,
            CMPBUILD
        }

        public enum eREG_STATUS
        {
            TRIAL_VERSION,
            REGISTERED,
            EXPIRED
        }

        public enum SelectMenu
        {
            Setting,
            ScanMethod,
            ScanOption,
            RegMethod,
            ChkForUpdateMethod,
            TechSupportMethod,
            FAQMethod,
            webMethod,
            aboutMethod,
            TutorialMethod
        }

        // Win32 shell folder id (shlobj.h).
        public enum CSIDL
        {
            /// <summary>
            /// 0x26 is 38, the same number as Environment.SpecialFolder.ProgramFiles, which
            /// GetShFolderPath relies on.
            /// </summary>
            CSIDL_PROGRAM_FILES = 0x26
        }

        public enum eFlag
        {
            /// <summary>
            /// FALSE is 0 and TRUE is 1, so a cast to int gives the usual flag value.
            /// </summary>
            FALSE,
            TRUE
        }

        public static class COMPANY_URL
        {
            // The code does not tell this address.
            public static readonly string BUY_NOW = string.Empty;
        }
    }
}
