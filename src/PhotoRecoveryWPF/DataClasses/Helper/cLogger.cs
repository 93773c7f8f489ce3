/*
 * Appends timestamped, pipe-separated debug entries to a text log file under a per-user
 * application-data folder. A logger is built with a folder, and its Area, ClassName and
 * FunctionName values are copied into every entry it writes. WriteLog opens the file, appends one
 * entry and closes it on each call, so no file stays open between calls. Every write path catches
 * its own exceptions and reports failure as false instead of throwing.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// Class for writing the debug logs
    /// </summary>
    public class cLogger : IDisposable
    {
        #region methods

        #region Property

        private string m_LogPath;
        /// <summary>
        /// it tells us that where to create a log file
        /// </summary>
        public string LogPath
        {
            get { return m_LogPath; }
            set
            {
                m_LogPath = value;
                // An empty value throws here because index -1 is out of range; a value such as
                // C:\Logs becomes C:\Logs\.
                if (m_LogPath[m_LogPath.Length - 1].ToString() != "\\")
                {
                    m_LogPath = m_LogPath + "\\";
                }
            }
        }

        private bool m_Logging;
        /// <summary>
        /// it tells us if we want to create a log file or not
        /// </summary>
        public bool Logging
        {
            get { return m_Logging; }
            set { m_Logging = value; }
        }

        private string m_Filename;
        private string m_Area;
        /// <summary>
        /// Assembly 
        /// </summary>
        public string Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }

        private string m_ClassName;
        /// <summary>
        /// class name of the context
        /// </summary>
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        private string m_FunctionName;

        /// <summary>
        /// method name 
        /// </summary>
        public string FunctionName
        {
            get { return m_FunctionName; }
            set { m_FunctionName = value; }
        }
        private string m_LogFileName;

        /// <summary>
        /// log file path
        /// </summary>
        private string LogFileName
        {
            get { return m_LogFileName; }
            set
            {
                m_LogFileName = value;
                // m_Filename ends up holding the directory part of the full path, not a file name.
                m_Filename = System.IO.Path.GetDirectoryName(m_LogFileName);
            }
        }

        /// <summary>
        /// it will include the name of the log file
        /// ex. Error_Log, Debug_Log
        /// </summary>
        private string m_LogFileNameWithOutExtension
        {
            get { return _m_FileName; }
            set { _m_FileName = value; }
        }

        #endregion

        /// <summary>
        /// Not read by any method in this class, so it does not change what WriteLog writes.
        /// </summary>
        public bool bVerboseLoggingEnabled = true;

        #region CONSTRUCTOR

        public cLogger()
        {
            try
            {
                m_Logging = true;
                // The field is set directly, so the LogPath setter's trailing-backslash step is
                // skipped; the folder itself is only created on the first WriteLog.
                m_LogPath = SPCLogPath;
            }
            catch { }            
        }
        public cLogger(string LogPath, string LogFileName, string LogFileNameWithOutExtension)
        {
            try
            {
                m_Logging = true;
                m_LogPath = LogPath;
                // The named file is created empty below, but WriteLog always appends to
                // SPCLogFileName inside m_LogPath, not to this name.
                this.LogFileName = PathEx.Combine(m_LogPath, LogFileName);
                m_LogFileNameWithOutExtension = LogFileNameWithOutExtension;

                if (!Directory.Exists(m_LogPath))
                {
                    System.IO.Directory.CreateDirectory(m_LogPath);
                }
                if (!File.Exists(this.LogFileName))
                {
                    // Creating and closing the stream leaves an empty file, so the file exists
                    // before the first entry is written.
                    FileStream objFS = new FileStream(this.LogFileName, FileMode.Create, FileAccess.ReadWrite);
                    objFS.Close();
                    objFS.Dispose();
                }
            }
            catch (System.Exception) { }
        }
        ~cLogger()
        {
            // Passes false because only the finalizer runs here; it still releases _sw if a write
            // failed before closing it.
            Dispose(false);
        }
        #endregion

        #region METHODS

        public string getCommonAppDataApplicationPath()
        {
            // Unlike SPCLogPath, this resolves to the machine-wide CommonApplicationData folder
            // rather than the per-user roaming one.
            string sAppPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), System.IO.Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATA_DIR_APP_NAME));
            if (!System.IO.Directory.Exists(sAppPath))
            {
                System.IO.Directory.CreateDirectory(sAppPath);
            }
            return sAppPath;
        }

        /// <summary>
        /// write the log message to the error log
        /// </summary>
        public bool WriteLog(string sFunctionName, string sMessage)
        {
            bool bLogged = true;
            try
            {
                if (m_Logging)
                {
                    // The function name is kept in the field, so later single-argument WriteLog
                    // calls reuse it until it is changed.
                    m_FunctionName = sFunctionName;
                    // When Logging is false nothing is written and the method still returns true.
                    bLogged = WriteLog(sMessage);
                }


            }
            catch
            {
                bLogged = false;
            }
            return bLogged;
        }
        /// <summary>
        /// write the message in the log file
        /// </summary>
        /// <param name="sMessage">message to be written in the log file</param>
        public bool WriteLog(string sMessage)
        {
            bool bLogged = true;
            try
            {
                string sNewPath;
                if (m_Logging)
                {
                    // The folder is checked on every call, so a log folder deleted while running
                    // is recreated on the next entry.
                    sNewPath = System.IO.Path.Combine(m_LogPath, SPCLogFileName);

                    if (!System.IO.Directory.Exists(m_LogPath))
                    {
                        System.IO.Directory.CreateDirectory(m_LogPath);
                    }
                    string sLogFormat;
                    // With Area "App", ClassName "Main" and FunctionName "Load", an entry reads
                    // "<timestamp> | App | Main | Load | msg"; WriteLine adds a second newline, so
                    // entries are separated by a blank line.
                    sLogFormat = DateTime.Now + " | " + m_Area + " | " + m_ClassName + " | " + m_FunctionName + " | " + sMessage + Environment.NewLine;
                    //Writing the method Name , date and time , summary into the Log file
                    _sw = File.AppendText(sNewPath);
                    _sw.WriteLine(sLogFormat);
                    // Closing right after each entry releases the file, so other loggers sharing
                    // this path can append between calls.
                    _sw.Close();
                }

            }
            catch
            {
                bLogged = false;
            }
            return bLogged;
        }
        public bool WriteLogException(string message, Exception ex)
        {
            try
            {
                // ex.ToString() includes the stack trace and inner exceptions, so the whole chain
                // is logged under the message.
                return WriteLog(string.Format("{0} :\n {1}", message, ex.ToString()));
            }
            catch (Exception ex1)
            {
                Trace.WriteLine(ex1.Message);
                return false;
            }
        }

        /// <summary>
        /// Evaluated once when the type is first used, so a company name returned later by
        /// cGlobal.GetCompanyName does not change it.
        /// </summary>
        public static string SPCLogPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), System.IO.Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATA_DIR_APP_NAME));
        public static string SPCLogFileName = "Photorec.log";

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after disposing ensures the finalizer does not run Dispose
            // again.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {

            if (_sw != null)
            {
                _sw.Dispose();
                _sw = null;
            }
        }
        #endregion

        #endregion
        #region privates

        private string _m_FileName;
        private StreamWriter _sw;
        #endregion
        #endregion
    }
}
