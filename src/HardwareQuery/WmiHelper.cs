/*
 * Reads selected WMI properties as normalized strings and hashes text to lowercase SHA-1 hex.
 * QueryWmi runs a query and, for each returned object, pulls every requested property through
 * GetPropertyValue. It keeps only non-empty, lowercased, trimmed values, in object-then-property
 * order. Failures are swallowed at every level, so callers get partial or empty results instead of
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;

using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace HardwareQuery
{
    class WmiHelper
    {
        /// <summary>
        /// A property whose value is null comes back as null from GetPropertyValue, so ToLower
        /// throws and the inner catch skips just that property; a failed query or enumeration ends
        /// the loop and returns whatever was collected so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> QueryWmi(string query, List<string> sName)
        {
            List<string> NameValue = new List<string>();
            try
            {
                using (ManagementObjectSearcher search = new ManagementObjectSearcher(query))
                {
                    using (ManagementObjectCollection objCol = search.Get())
                    {
                        foreach (ManagementObject obj in objCol)
                        {
                            foreach (string sN in sName)
                            {
                                try
                                {
                                    string nameVal = GetPropertyValue<string>(obj, sN, string.Empty).ToLower().Trim();
                                    if (!string.IsNullOrEmpty(nameVal))
                                    {
                                        NameValue.Add(nameVal);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return NameValue;
        }

        /// <summary>
        /// Returns defaultValue when obj is null, when the property name does not exist, or when
        /// the value cannot be converted to T. A null property value converted to a reference type
        /// yields null, not defaultValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetPropertyValue<T>(ManagementObject obj, string name, T defaultValue)
        {
            T result = defaultValue;
            try
            {
                if (obj == null) { return defaultValue; }
                result = (T)Convert.ChangeType(obj.Properties[name].Value, typeof(T));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Hashes the UTF-16 little-endian bytes of the input; BitConverter.ToString gives pairs
        /// like 3F-A0-..., and removing the dashes and lowercasing yields 40 hex characters. Null
        /// or empty input, or any failure, returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeSha1Hex(string strInput)
        {
            string strHashString = string.Empty;
            try
            {
                if (!String.IsNullOrEmpty(strInput))
                {
                    byte[] bytes = Encoding.Unicode.GetBytes(strInput);
                    using (SHA1CryptoServiceProvider oCSP = new SHA1CryptoServiceProvider())
                    {
                        oCSP.TransformFinalBlock(bytes, 0, bytes.Length);
                        strHashString = BitConverter.ToString(oCSP.Hash);
                        strHashString = strHashString.Replace("-", string.Empty);
                        if (!String.IsNullOrEmpty(strHashString))
                        {
                            strHashString = strHashString.ToLower();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return strHashString;
        }
    }
}
