/*
 * Reads and writes INI files through the Windows profile-string functions in kernel32, working on
 * the file named by path. Single values go through IniWriteValue and IniReadValue. Whole-section
 * reads allocate a large unmanaged buffer, let the native call fill it with null-separated
 * strings, turn it into a string array with PtrToKeysValues, and then free the buffer.
 * GetSectionValuesAsList splits each section line into a key and a value, and GetSectionValues and
 * GetSectionKeys build on it by dropping repeated keys. Failures in the buffer-based reads are
 * written to the shared logger and give empty results instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace PhotoRecoveryWPF.DataClasses.lang
{
    public class cIniFile
    {
        /// <summary>
        /// Buffer size in bytes for section reads: 2,097,152. Callers divide it by sizeof(char), so
        /// the native calls are told they have 1,048,576 UTF-16 characters.
        /// </summary>
        public const Int32 MaxSectionSize = 32768 * 64;
        /// <summary>
        /// Capacity in characters of the buffer IniReadValue uses for a single value.
        /// </summary>
        public const Int32 MaxValueSize = 16384; 

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern long WritePrivateProfileString(string Section,
                                                             string Key, string Value, string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string Section,
                                                          string Key,
                                                          string Default,
                                                          System.Text.StringBuilder RetVal,
                                                          int Size,
                                                          string FilePath);
        /// <summary>
        /// Overload that writes into an unmanaged buffer, so a result holding several
        /// null-separated strings can be read as a whole.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string lpAppName,
            string lpKeyName, string lpDefault,
            IntPtr lpReturnedString, uint nSize, string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer,
                                                               uint nSize, String lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileSection(string lpAppName, IntPtr lpReturnedString,
                                                          uint nSize, string lpFileName);

        /// <summary>
        /// File path passed to every native call; with the parameterless constructor it stays null
        /// until Path is set.
        /// </summary>
        public string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public cIniFile(string INIPath)
        {
            this.path = INIPath;
        }
        public cIniFile()
        {
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The native return value is ignored, so a failed write is not reported to the caller.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            var temp = new System.Text.StringBuilder(MaxValueSize);

            // The size passed is one less than the buffer capacity, which leaves room for the
            // terminator. A missing key gives the empty default, so callers get an empty string
            // rather than null, and the result is then trimmed of surrounding whitespace.
            GetPrivateProfileString(Section, Key, "", temp, MaxValueSize - 1, this.path);

            return temp.ToString().Trim();
        }

        /// <summary>
        /// Because the key is null, the native call fills the buffer with the names of all keys in
        /// sectionName. The returned array therefore holds key names, not section names, and an
        /// unknown or empty section gives an empty array.
        /// </summary>
        public string[] IniReadSections(string sectionName)
        {
            Int32 chars = 0;
            var values = new string[0];
            try
            {
                IntPtr pBuf = Marshal.AllocCoTaskMem(MaxSectionSize);
                try
                {
                    //The return value specifies the number of characters copied to the buffer, not counting the terminating null character. If lpAppName is NULL and lpReturnedString is not large enough to hold all of the section names associated with the specified initialization file, the return value is equal to nSize minus two.
                    //If the function cannot find the section name or key name, the return value is equal to the size of the default string, in characters, not counting the terminating null character.
                    //If lpAppName is not NULL and lpKeyName is NULL, the return value is zero if the function cannot find the specified section in the initialization file, or if the section has no keys.
                    chars = GetPrivateProfileString(sectionName, null, null, pBuf, Convert.ToUInt32(MaxSectionSize / sizeof(char) - 1), this.path);
                    values = PtrToKeysValues(pBuf, chars);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(pBuf);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the empty array set at the start is returned.
                cGlobalSettings.oLogger.WriteLogException("Error in cIniFile.GetSectionKeys - sectionName=" + sectionName, ex);
            }
            return values;
        }

        /// <summary>
        /// Converts a buffer of null-terminated strings into an array. chars counts the buffer up
        /// to but not including the final terminator, so one more character is dropped to remove
        /// the trailing separator before splitting. For "a\0b\0\0" the call reports 4, the string
        /// read is "a\0b", and the result is ["a","b"].
        /// </summary>
        static string[] PtrToKeysValues(IntPtr pBuf, Int32 chars)
        {
            if (chars == 0)
                return new string[0]; //there may be empty sections
            return Marshal.PtrToStringUni(pBuf, chars - 1).Split('\0');
        }

        /// <summary>
        /// Lists every section name in the file, in the order the native call returns them. On
        /// failure the exception is logged and an empty array is returned, and the buffer is freed
        /// either way.
        /// </summary>
        public string[] GetSectionNames()
        {
            var values = new string[0];
            IntPtr pBuf = Marshal.AllocCoTaskMem(MaxSectionSize);
            try
            {
                var chars = GetPrivateProfileSectionNames(pBuf, 
                                               MaxSectionSize / sizeof(char),
                                               this.path);
                values = PtrToKeysValues(pBuf, chars);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error in cIniFile.GetSectionNames ", ex);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pBuf);
            }
            return values;
        }       

        /// <summary>
        /// Reads the raw "key=value" lines of a section and splits each at its first '=', so
        /// "a=b=c" gives key "a" and value "b=c". One leading and one trailing double quote are
        /// removed independently, so name="abc" gives the value abc. A line with no '=' becomes a
        /// key with an empty value, and the order and duplicates of the lines are kept.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSectionValuesAsList(string sectionName)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            string[] buffer = new string[0];
            try
            {
                // The thrown exception is caught by the outer handler, which logs it and returns
                // the empty list.
                if (sectionName == null)
                    throw new ArgumentNullException("sectionName");
                IntPtr pBuf = Marshal.AllocCoTaskMem(MaxSectionSize);
                try
                {
                    int bytes_read = GetPrivateProfileSection(sectionName, pBuf,
                                               MaxSectionSize / sizeof(char),
                                               this.path);
                    buffer = PtrToKeysValues(pBuf, bytes_read);
                    // The buffer is freed on both the success path and the error path because
                    // there is no finally block here. A read error leaves buffer empty, so the
                    // loop below adds nothing.
                    Marshal.FreeCoTaskMem(pBuf);
                }
                catch (Exception ex)
                {
                    Marshal.FreeCoTaskMem(pBuf);
                    cGlobalSettings.oLogger.WriteLogException("Error in cIniFile.GetSectionValuesAsList - sectionName=" + sectionName, ex);
                }

                result = new List<KeyValuePair<string, string>>(buffer.Length);

                for (int i = 0; i < buffer.Length; i++)
                {
                    int iPos = buffer[i].IndexOf('=');

                    string strKey;
                    string strValue;
                    if (iPos != -1)
                    {
                        strKey = buffer[i].Substring(0, iPos);
                        strValue = buffer[i].Substring(iPos + 1, buffer[i].Length - iPos - 1);
                        if (strValue.StartsWith("\"")) strValue = strValue.Substring(1);
                        if (strValue.EndsWith("\"")) strValue = strValue.Substring(0, strValue.Length - 1);
                        result.Add(new KeyValuePair<string, string>(strKey, strValue));
                    }
                    else
                    {
                        strKey = (string)buffer[i];
                        strValue = "";
                        result.Add(new KeyValuePair<string, string>(strKey, strValue));
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error in cIniFile.GetSectionValuesAsList - sectionName=" + sectionName, ex);
            }
            return result;
        }

        /// <summary>
        /// When a key repeats, its first value wins. Keys are compared case-sensitively by the
        /// default comparer.
        /// </summary>
        public Dictionary<string, string> GetSectionValues(string sectionName)
        {
            var valuesRaw = GetSectionValuesAsList(sectionName);
            var result = new Dictionary<string, string>(valuesRaw.Count);
            foreach (var item in valuesRaw)
            {
                if (!result.ContainsKey(item.Key))
                    result.Add(item.Key, item.Value);
            }
            return result;
        }

        /// <summary>
        /// Returns the distinct keys of a section in the order they are first seen. The dictionary
        /// only tracks which keys were already added, so a key written twice in the file appears
        /// once.
        /// </summary>
        public List<string> GetSectionKeys(string sectionName)
        {
            List<string> outKeys = new List<string>();
            var valuesRaw = GetSectionValuesAsList(sectionName);
            var result = new Dictionary<string, string>(valuesRaw.Count);
            foreach (var item in valuesRaw)
            {
                if (!result.ContainsKey(item.Key))
                {
                    result.Add(item.Key, item.Value);
                    outKeys.Add(item.Key);
                }
            }
            result.Clear();
            return outKeys;
        }
    }
}
