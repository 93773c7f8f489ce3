namespace PhotoRecoveryWPF.ChoicManufacturer
{
    // Window message ids handed to CommandLineHelper.WndProcHook.
    internal static class WindowMessages
    {
        public enum WindowMessage : uint
        {
        }
    }
}
