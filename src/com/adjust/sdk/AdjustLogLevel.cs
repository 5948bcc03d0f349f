using UnityEngine;
namespace com.adjust.sdk
{
    /// <summary>
    /// Log level indicates which messages should be shown in device log
    /// </summary>
    public enum AdjustLogLevel
    {
        /// <summary>
        /// Most detailed level showing all messages
        /// </summary>
        Verbose = 1,
        /// <summary>
        /// Adjust debug messages and from level above
        /// </summary>
        Debug = 2,
        /// <summary>
        /// Important event messages and from level above
        /// </summary>
        Info = 3,
        /// <summary>
        /// Warning messages and from level above
        /// </summary>
        Warn = 4,
        /// <summary>
        /// Error messages and from level above
        /// </summary>
        Error = 5,
        /// <summary>
        /// Disables Adjust logging in device
        /// </summary>
        Assert = 6
    }
}
