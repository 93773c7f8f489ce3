using System;
using System.Runtime.CompilerServices;

namespace PhotoRecovery.DataClasses.Helper
{
    /// <summary>
    /// Progress event arguments
    /// </summary>
    public class cProgressArgs : EventArgs
    {
        #region Variables

        /// <summary>
        /// Current Scan Item
        /// </summary>
        public string ScanItem { get; set; }

        /// <summary>
        /// M_ custom message
        /// </summary>
        public string m_CustomMessage;

        /// <summary>
        /// Custom Message 
        /// </summary>
        public string CustomMessage
        {
            // Reads and writes the public m_CustomMessage field, so setting either the field or
            // the property changes both.
            get { return m_CustomMessage; }
            set { m_CustomMessage = value; }
        }

        /// <summary>
        /// M_ start time
        /// </summary>
        public DateTime m_StartTime;

        /// <summary>
        /// Start Time
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// M_ time elapsed
        /// </summary>
        public int m_TimeElapsed;

        /// <summary>
        /// Time Elapsed
        /// </summary>
        public int TimeElapsed
        {
            get { return m_TimeElapsed; }
            set { m_TimeElapsed = value; }
        }

        /// <summary>
        /// Print On New Line
        /// </summary>
        public bool PrintOnNewLine { get; set; }

        /// <summary>
        /// Progress
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Download Percentage
        /// </summary>
        public int DownloadPercentage { get; set; }

        /// <summary>
        /// M_ max count
        /// </summary>
		public int m_MaxCount;

        /// <summary>
        /// Max Count / or value in case of getting disk size
        /// </summary>
        public int MaxCount
        {
            // A disk size stored here has to fit in an int, so it can be at most 2,147,483,647.
            get { return m_MaxCount; }
            set { m_MaxCount = value; }
        }
        
        #endregion
    }
}
