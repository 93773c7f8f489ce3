/*
 * Plain settable holder for one phone number string and a string-to-string map.
 */
using System.Collections.Generic;

namespace PhotoRecoveryWPF.DataClasses.Updator
{
    public class cPhoneNoDetails
    {
        #region Public Properties
        public string DefaultPhoneNo { get; set; }

        /// <summary>
        /// Null until assigned, because no dictionary is created here.
        /// </summary>
        public Dictionary<string, string> PhoneListForUpdate { get; set; }
        #endregion
    }
}
