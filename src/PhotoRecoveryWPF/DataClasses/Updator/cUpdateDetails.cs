/*
 * Plain settable record for one update entry, with no logic of its own, so any checks on its
 * values fall to the code that fills or reads it.
 */
namespace PhotoRecoveryWPF.DataClasses.Updator
{

    using System.Security.Cryptography;

    public class cUpdateDetails
    {
        #region Public Properties
        public string UpdateName { get; set; }
        public string UpdateUrl { get; set; }
        public string LocalDownloadPath { get; set; }
        /// <summary>
        /// Both sizes are int, which caps each at int.MaxValue.
        /// </summary>
        public int TotalSize { get; set; }
        public int DownloadedSize { get; set; }
        public int Secquence { get; set; }
        public int UpdateType { get; set; }
        public int OpenInBrowser { get; set; }
        public string UpdateSha1 { get; set; }
        public string UpdateVersion { get; set; }
        public int IsMandatoryUpdate { get; set; }

        /// <summary>
        /// There are three more URL strings beside UpdateUrl, and nothing here relates them to each
        /// other or to RandomURL.
        /// </summary>
        public string UpdateUrl1 { get; set; }

        public string UpdateUrl2 { get; set; }

        public string UpdateUrl3 { get; set; }
        public int RandomURL { get; set; }
        #endregion
    }
}
