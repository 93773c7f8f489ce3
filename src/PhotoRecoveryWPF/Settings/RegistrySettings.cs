/*
 * Stores the program's settings as named values under a subkey of HKEY_LOCAL_MACHINE, whose path
 * is built by formatting the string from QcESjueEjB(78062) with the company name and
 * DATA_DIR_APP_NAME. Each property casts a number to RegistrySettingName and uses that enum name
 * as the value name. Every getter goes through ReadValue, which writes the property's default when
 * the value is missing or empty and then reads it back. Flags are stored as DWORDs and compared as
 * text, while sizes, counters and measurements are stored as strings and parsed on each read.
 */
using Microsoft.Win32;
using System;

namespace PhotoRecoveryWPF.Settings
{
    internal static partial class RegistrySettings
    {
        public static bool Flag1Enabled
        {
            get
            {
                // Returns true only when the text read back equals the string from
                // QcESjueEjB(7642); a null result from ReadValue, such as when the subkey does not
                // exist, makes the flag false. The default 1 is written as a DWORD the first time
                // the value is found empty.
                if (ReadValue(((RegistrySettingName)1).ToString(), 1,
                    RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                // SetValue with DWord kind converts the bool to an integer, so true is stored as 1
                // and false as 0.
                WriteValue(((RegistrySettingName)1).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag3Enabled
        {
            get
            {
                // Same comparison as Flag1Enabled, applied to setting 3.
                if (ReadValue(((RegistrySettingName)3).ToString(), 1, RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)3).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag5Enabled
        {
            get
            {
                if (ReadValue(((RegistrySettingName)5).ToString(), 1, RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)5).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag7Enabled
        {
            get
            {
                if (ReadValue(((RegistrySettingName)7).ToString(), 1, RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)7).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag8Enabled
        {
            get
            {
                if (ReadValue(((RegistrySettingName)8).ToString(), 1, RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)8).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag9Enabled
        {
            get
            {
                if (ReadValue(((RegistrySettingName)9).ToString(), 1, RegistryValueKind.DWord) == taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)9).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static bool Flag10Enabled
        {
            get
            {
                if (ReadValue(((RegistrySettingName)10).ToString(), 1, RegistryValueKind.DWord) ==
                    taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7642))
                {
                    return true;
                }

                return false;
            }
            set
            {
                WriteValue(((RegistrySettingName)10).ToString(), value, RegistryValueKind.DWord);
            }
        }

        public static ulong SizeSetting2
        {
            get
            {
                // On the first read, 50000 is stored as the string "50000", read back, and parsed,
                // so the getter returns 50000. If that write fails, the empty text yields 0.
                string a = ReadValue(((RegistrySettingName)2).ToString(), 50000, RegistryValueKind.String);
                // Text that is not a valid unsigned number makes Convert.ToUInt64 throw, and
                // nothing here catches that exception.
                return string.IsNullOrEmpty(a) ? 0 : Convert.ToUInt64(a);
            }
            set
            {
                // The ulong is written as its decimal text, because the kind is String rather than
                // QWord.
                WriteValue(((RegistrySettingName)2).ToString(), value, RegistryValueKind.String);
            }
        }

        public static ulong Counter13
        {
            get
            {
                // Defaults to 0, so a missing counter is created as "0" and reads as 0.
                string a = ReadValue(((RegistrySettingName)13).ToString(), 0, RegistryValueKind.String);
                return string.IsNullOrEmpty(a) ? 0 : Convert.ToUInt64(a);
            }
            set
            {
                WriteValue(((RegistrySettingName)13).ToString(), value, RegistryValueKind.String);
            }
        }

        public static ulong Counter14
        {
            get
            {
                string a = ReadValue(((RegistrySettingName)14).ToString(), 0, RegistryValueKind.String);
                return string.IsNullOrEmpty(a) ? 0 : Convert.ToUInt64(a);
            }
            set
            {
                WriteValue(((RegistrySettingName)14).ToString(), value, RegistryValueKind.String);
            }
        }

        public static PhotoRecoveryWPF.DataClasses.Helper.cGlobal.ByteMeasurment Measurement11
        {
            get
            {
                // Convert.ToInt32 maps a null result, which ReadValue returns when the subkey is
                // absent, to 0. An empty or non-numeric string throws instead of falling back to
                // 0.
                return
                    (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.ByteMeasurment)
                    Convert.ToInt32(ReadValue(((RegistrySettingName)11).ToString(), 0, RegistryValueKind.String));
            }
            set
            {
                // The enum is stored as its integer value in text form, which is the format the
                // getter parses back.
                WriteValue(((RegistrySettingName)11).ToString(), (int)value, RegistryValueKind.String);
            }
        }

        public static PhotoRecoveryWPF.DataClasses.Helper.cGlobal.ByteMeasurment Measurement12
        {
            get
            {
                return
                    (PhotoRecoveryWPF.DataClasses.Helper.cGlobal.ByteMeasurment)
                    Convert.ToInt32(ReadValue(((RegistrySettingName)12).ToString(), 0, RegistryValueKind.String));
            }
            set
            {
                WriteValue(((RegistrySettingName)12).ToString(), (int)value, RegistryValueKind.String);
            }
        }

        public static ulong SizeSetting4
        {
            get
            {
                string a = ReadValue(((RegistrySettingName)4).ToString(), 50000, RegistryValueKind.String);
                return string.IsNullOrEmpty(a) ? 0 : Convert.ToUInt64(a);
            }
            set
            {
                WriteValue(((RegistrySettingName)4).ToString(), value, RegistryValueKind.String);
            }
        }

        public static ulong SizeSetting6
        {
            get
            {
                // This setting has a larger default, so a first read stores and returns 10000000.
                string a = ReadValue(((RegistrySettingName)6).ToString(), 10000000, RegistryValueKind.String);
                return string.IsNullOrEmpty(a) ? 0 : Convert.ToUInt64(a);
            }
            set
            {
                WriteValue(((RegistrySettingName)6).ToString(), value, RegistryValueKind.String);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadValue(string name, object defaultValue, RegistryValueKind kind)
        {
            // Stays null if opening the subkey throws, which callers treat the same as an empty
            // value.
            string result = null;
            try
            {
                // OpenSubKey opens the key read-only, so default values are written through
                // WriteValue with a separate writable handle.
                RegistryKey key =
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(78062),
                            PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetCompanyName(),
                            PhotoRecoveryWPF.DataClasses.Helper.cGlobal.DATA_DIR_APP_NAME));

                // When the subkey is absent, null is returned at once and no default is written,
                // so settings are only auto-created once the subkey exists. Any setter creates the
                // subkey, because WriteValue uses CreateSubKey.
                if (key == null)
                {
                    return null;
                }

                try
                {
                    // Convert.ToString turns a missing value (null) into an empty string, which
                    // then triggers the default write below.
                    result = Convert.ToString(key.GetValue(name.ToUpper()));
                    // Only when the write reports success is the value read again, from the same
                    // handle opened before the write. If the write fails, result keeps its empty
                    // string.
                    if (string.IsNullOrEmpty(result))
                        if (WriteValue(name, defaultValue, kind))
                            try
                            {
                                // The second read returns the stored form of the default, for
                                // example "1" for a flag or "50000" for a size.
                                result = Convert.ToString(key.GetValue(name.ToUpper()));
                            }
                            catch
                            {
                                result = null;
                            }
                }
                catch (Exception)
                {
                    // A failure while reading is not logged here; the method just returns null.
                    result = null;
                }
            }
            catch (Exception ex)
            {
                // Logs the string from QcESjueEjB(78098) followed by the exception message, and
                // the method then returns whatever result held.
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(78098) + ex.Message);
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool WriteValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                // A null value is rejected before the registry is touched. ReadValue relies on
                // this false return to skip its re-read.
                if (value == null) return false;
                // CreateSubKey opens the subkey for writing, creating it if needed. The name is
                // upper-cased here as in ReadValue, so both methods address the same value.
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                    string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(78062),
                        PhotoRecoveryWPF.DataClasses.Helper.cGlobal.GetCompanyName(),
                        PhotoRecoveryWPF.DataClasses.Helper.cGlobal.DATA_DIR_APP_NAME)).SetValue(name.ToUpper(), value, kind);
                return true;
            }
            catch (Exception ex)
            {
                // Every write failure is logged with the string from QcESjueEjB(78158) as a
                // prefix. It is reported to the caller only through the false result, and the
                // property setters ignore that result.
                PhotoRecoveryWPF.DataClasses.Helper.cUtils.WriteToFile(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(78158) + ex.Message);
                return false;
            }
        }
    }
}
