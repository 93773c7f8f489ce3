namespace PhotoRecoveryWPF.ChoicManufacturer
{
    // Window message ids handed to CommandLineHelper.WndProcHook (the obfuscated name is kept).
    internal static class X6vZfhjQIURFmDvx2I
    {
        public enum vUnnwTOlKgRqvSMbMk : uint
        {
        }
    }
}
