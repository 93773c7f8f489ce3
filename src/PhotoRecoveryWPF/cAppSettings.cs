namespace PhotoRecoveryWPF
{
    public static class cAppSettings
    {
        // The product's web page; the address is kept, empty, in cAppLinks.
        public static string RecoverFormatedWebUrl { get { return DataClasses.Helper.cAppLinks.strLinkWebsite; } }
    }
}
