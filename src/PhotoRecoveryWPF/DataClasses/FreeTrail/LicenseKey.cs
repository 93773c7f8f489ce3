using System.Web;
using System.Windows;
using PhotoRecovery.DataClasses.Helper.Utility;

namespace PhotoRecoveryWPF.DataClasses.FreeTrail
{
    /// <summary>
    /// Names the operation asked of the licence key service; each member picks one request type.
    /// </summary>
    public enum FreeKeyAction
    {
        /// <summary>
        /// Used to request a new licence key.
        /// </summary>
        RequestKey,
        /// <summary>
        /// Verifies if licence key passed in exists in server db.
        /// </summary>
        VerifyKey,
        /// <summary>
        /// Updates the clean status.
        /// </summary>
        UpdateCleanStatus,
    }

    /// <summary>
    /// Error codes used by the service
    /// </summary>
    public enum FreeTrialKeyStatus
    {
        /// <summary>
        /// Zero is the default for an unset value, so an unparsed or missing status reads as ERROR.
        /// The other codes come from the service and are not in sequence.
        /// </summary>
        ERROR = 0,
        /// <summary>
        /// Return string for success
        /// </summary>
        SUCCESS = 1008,

        /// <summary>
        /// Return string if customer emailID is not available
        /// </summary>
        EMAIL_ID_EMPTY = 2,

        /// <summary>
        /// Return string if licence key is invalid
        /// </summary>
        INVALID_KEY = 810,

        /// <summary>
        /// Return string if productId is invalid.
        /// </summary>
        PRODUCTID_INVALID = 4,

        /// <summary>
        /// Return string if email already sent for a key.
        /// </summary>
        EMAIL_ALREADY_SEND = 811,

        /// <summary>
        /// Return string if the key has already been used.
        /// </summary>
        KEY_ALREADY_USED = 808,

        /// <summary>
        /// Return string if email is not sent.
        /// </summary>
        EMAIL_CANNOT_BE_SENT = 809
    };
}
