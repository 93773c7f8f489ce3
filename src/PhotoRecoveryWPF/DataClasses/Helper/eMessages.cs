namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// Log formats: {0} is the object that logs, {1} the exception's message (the callers pass
    /// those two, in the form MainWindow's own log lines have).
    /// </summary>
    public static class eMessages
    {
        public const string ExceptionInXAMLFile = "{0} ExceptionInXAMLFile >> {1}";

        public const string ExceptionInNotificationTray = "{0} ExceptionInNotificationTray >> {1}";
    }
}
