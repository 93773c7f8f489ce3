namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// The program's web links. The code names none of these addresses (the installer writes the
    /// shop links to the BuyNowURL / RenewNowURL registry values), so they are empty here;
    /// the buy link is the one the 25 % nag opens (cEnums.COMPANY_URL.BUY_NOW).
    /// </summary>
    public static class cAppLinks
    {
        public static string strLinkSupport = string.Empty;
        public static string strLinkBuyNow = cEnums.COMPANY_URL.BUY_NOW;
        public static string strLinkRenewNow = string.Empty;
        public static string strLinkProductPage = string.Empty;
        public static string strLinkSmx = string.Empty;
        // The help menu's and the About page's links (tech support is strLinkSupport).
        public static string strLinkFaq = string.Empty;
        public static string strLinkWebsite = string.Empty;
        public static string strLinkTutorial = string.Empty;
        public static string strLinkEula = string.Empty;
        public static string strLinkPrivacy = string.Empty;
        public static string strLinkUninstall = string.Empty;
        public static string strLinkInstallInstructions = string.Empty;
    }
}
