/*
 * Reads and writes INI values through the ANSI kernel32 profile functions, decoding the returned
 * bytes with an encoding chosen when FileName is set. ReadFromIni does the lookups. Given a key,
 * it first lists the section's keys and reads the value only when a case-insensitive match exists;
 * given no key, it returns the raw list the native call yields. GetSectionNames and GetValue wrap
 * it and SetValue writes, and all of them swallow exceptions and report failure only through their
 * return values.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace PhotoRecoveryWPF.DataClasses.lang
{
    public class cReadINI
    {
        string m_FileName;
        Encoding enc;

        #region DllImport

        /// <summary>
        /// No CharSet is given, so strings are marshalled as ANSI and the buffer receives bytes,
        /// which ReadFromIni decodes itself.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static extern Int32 GetPrivateProfileString(string strSection,
            string strKey, string strDefault, Byte[] buffer, Int32 iSize,
            string strFilename);
        [DllImport("kernel32.dll", SetLastError = true)]
        private extern static bool WritePrivateProfileString(
            string AppName, // point to section name
            string KeyName, // point to key name
            string str, // 要写入的字符串
            string InitFileName); // point to initialization file name
        #endregion

        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                // The encoding is recorded only when the file exists. Otherwise enc keeps its
                // previous value, which is null at first and makes ReadFromIni fall back to
                // Encoding.Default.
                if (File.Exists(m_FileName))
                {
                    StreamReader rSR = new StreamReader(m_FileName);
                    enc = rSR.CurrentEncoding;
                    rSR.Close();
                    rSR.Dispose(); rSR = null;
                }
            }
        }

        /// <summary>
        /// With null for both section and key, the native call lists all section names. The result
        /// is one string with the names separated by '\0', and only the trailing nulls are trimmed.
        /// </summary>
        public string GetSectionNames()
        {
            string result = string.Empty;
            try
            {
                this.ReadFromIni(null, null, ref result);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Returns true only when the key exists in the section. sValue stays empty when the key is
        /// missing or the read fails.
        /// </summary>
        public bool GetValue(string sSection, string sKeyName, out string sValue)
        {
            bool result = false;
            sValue = string.Empty;
            try
            {
                result = this.ReadFromIni(sSection, sKeyName, ref sValue);
            }
            catch { }
            return result;
        }

        public bool ReadFromIni(string sSection, string sKeyName, ref string sValue)
        {
            Byte[] buffer = new Byte[32767];
            Boolean exist = false;
            Int32 bufLen = -1;

            try
            {
                if (null == enc)
                { enc = Encoding.Default; }

                if (null != sKeyName)
                {
                    bufLen = GetPrivateProfileString(sSection, null, string.Empty, buffer, buffer.Length, this.m_FileName);
                    if (0 < bufLen)
                    {
                        // Trailing nulls are trimmed before splitting, so no empty name is
                        // produced from the final terminators.
                        var tmp1 = enc.GetString(buffer, 0, bufLen).TrimEnd('\0').Split('\0');
                        foreach (string itm in tmp1)
                        {
                            if (itm.ToLower() == sKeyName.ToLower())
                            {
                                exist = true;
                            }
                        }
                    }
                }
                else exist = true;

                if (exist)
                {
                    bufLen = GetPrivateProfileString(sSection, sKeyName, string.Empty, buffer, buffer.Length, this.m_FileName);
                    if (0 < bufLen) sValue = enc.GetString(buffer, 0, bufLen).TrimEnd('\0');
                }
            }
            catch { }
            return exist;
        }

        public bool SetValue(string sSection, string sKeyName, string sValue)
        {
            bool result = false;
            try
            {
                // Returns the native success flag; an exception leaves the result false.
                result = WritePrivateProfileString(sSection, sKeyName, sValue, this.m_FileName);
            }
            catch (Exception Err) { Err.GetType(); }
            return result;
        }

        public cReadINI()
        {
            m_FileName = string.Empty;
        }
    }
}
