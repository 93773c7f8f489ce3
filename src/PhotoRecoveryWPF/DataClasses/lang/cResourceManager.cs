/*
 * Loads a language file's key/value pairs into the shared cGlobal.dicLanguageStrings table and
 * looks up display strings by key. The loaded file is held in a static field, so whichever
 * constructor or static loader ran last decides which file the instance methods read. LoadString
 * upper-cases its key, so it relies on the loaders having stored upper-cased keys. Placeholders
 * are filled in on every lookup, not at load time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PhotoRecoveryWPF.DataClasses.Helper;
namespace PhotoRecoveryWPF.DataClasses.lang
{
    public class cResourceManager
    {
        /// <summary>
        /// Static, so it is shared by every instance; each constructor and the static
        /// LoadStringsFromIni replace it.
        /// </summary>
        private static cIniFile oIniFile = null;
        private static Dictionary<string, string> dicShiftedStrings = new Dictionary<string, string>();
        public cResourceManager()
        {
            oIniFile = new cIniFile(GetDefaultIniPath());
        }
        public cResourceManager(cLanguageSettings oLanguageSettings)
        {
            oIniFile = new cIniFile(GetIniPath(oLanguageSettings));
        }
        private static string GetDefaultIniPath() => PathEx.Combine(Application.StartupPath, "english.lng");
        private static string GetIniPath(cLanguageSettings oLanguageSettings) => PathEx.Combine(Application.StartupPath, oLanguageSettings.IniName);
        public void ShiftString()
        {
            var ini = new cIniFile(PathEx.Combine(Application.StartupPath, "english.lng"));
            foreach (var sSection in ini.GetSectionNames())
            {
                // Collects every section of english.lng into a separate table, keeping the first
                // value for each exact key within a section; keys are not upper-cased here.
                dicShiftedStrings = dicShiftedStrings.Union(ini.GetSectionValuesAsList(sSection).GroupBy(x => x.Key).Select(y => y.First()))
                    .ToDictionary(item => item.Key, item => item.Value);
            }
        }
        /// <summary>
        /// Always returns true, even if the file or a section could not be read; failures only go
        /// to the log file.
        /// </summary>
        public static bool LoadStringsFromIni(cLanguageSettings oLanguageSettings)
        {
            try
            {
                oIniFile = new cIniFile(PathEx.Combine(Application.StartupPath, oLanguageSettings.IniName));
                var isa = oIniFile.GetSectionNames();
                foreach (var sSection in isa)
                {
                    try
                    {
                        // Union compares whole key/value pairs, so a key already loaded with a
                        // different value appears twice, ToDictionary throws, and that whole
                        // section is skipped and logged. Keys differing only in case also collide
                        // once upper-cased.
                        cGlobal.dicLanguageStrings = cGlobal.dicLanguageStrings.Union(oIniFile.GetSectionValuesAsList(sSection).GroupBy(x => x.Key).Select(y => y.First()))
                        .ToDictionary(item => item.Key.ToUpper(), item => item.Value);
                    }
                    catch (Exception e)
                    {
                        cUtils.WriteToFile("Read : " + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                cUtils.WriteToFile("Read : " + e.Message);
            }
            return true;
        }
        /// <summary>
        /// Same merge as the static overload, but reads the file chosen when this instance was
        /// constructed.
        /// </summary>
        public bool LoadStringsFromIni()
        {
            try
            {
                var isa = oIniFile.GetSectionNames();
                foreach (var sSection in isa)
                {
                    try
                    {
                        cGlobal.dicLanguageStrings = cGlobal.dicLanguageStrings.Union(oIniFile.GetSectionValuesAsList(sSection).GroupBy(x => x.Key).Select(y => y.First()))
                        .ToDictionary(item => item.Key.ToUpper(), item => item.Value);
                    }
                    catch (Exception e)
                    {
                        cUtils.WriteToFile($"Read : {e.Message}");
                    }
                }
            }
            catch (Exception e)
            {
                cUtils.WriteToFile($"Read : {e.Message}");
            }
            return true;
        }
        public static void findDuplicates()
        {
            var duplicates = new StringBuilder();
            // Groups keys by their text; any text shared by two or more keys is reported, e.g.
            // keys A and B both "OK" trace as "Keys : Keys : AKeys : BValue : OK".
            var sDuplicates = cGlobal.dicLanguageStrings.ToLookup(item => item.Value, item => item.Key).Where(x => x.Count() > 1);
            foreach (var dup in sDuplicates)
            {
                var s = dup.Aggregate("", (current, v) => current + ("Keys : " + v));
                var s1 = $"Keys : {s}Value : {dup.Key}";
                duplicates.AppendLine(s1);
            }
            Trace.WriteLine(duplicates.ToString());
        }
        public void WriteNewINI()
        {
            var strArray = oIniFile.GetSectionNames();
            foreach (var item in cGlobal.dicLanguageStrings)
            {
                // Every entry goes into the first section of the currently loaded file, written to
                // english.lng, so that file must have at least one section or indexing fails.
                cWin32APIs.IniWriteValue(strArray[0], item.Key, item.Value, PathEx.Combine(Application.StartupPath, "english.lng"));
            }
        }
        public static string LoadString(string sKey)
        {
            var AddNewStrings = false;
            // Upper-cased to match keys stored by the loaders, so lookups ignore case.
            sKey = sKey.ToUpper();
            if (cGlobal.dicLanguageStrings.ContainsKey(sKey))
            {
                var s = cGlobal.dicLanguageStrings[sKey];
                if (AddNewStrings)
                {
                    try
                    {
                        cGlobal.oLangIniFile.IniWriteValue("[STRINGS]", sKey, s);
                    }
                    catch (Exception e)
                    {
                        cGlobalSettings.oLogger.WriteLogException("An Error occurred while adding new string in ini", e);
                    }
                }
                // Placeholder tokens are matched with their exact case as written here.
                if (s.IndexOf("[PRODUCT_NAME]") != -1)
                    s = s.Replace("[PRODUCT_NAME]", cGlobal.GetProductNameFromDesc());
                if (s.IndexOf("[SiteName]") != -1)
                    s = s.Replace("[SiteName]", "Belravio");
                if (s.IndexOf("[General_1]") != -1)
                    s = s.Replace("[General_1]", "Word[s]");
                if (s.IndexOf("[Music_Spam_3]") != -1)
                    s = s.Replace("[Music_Spam_3]", cGlobal.dicLanguageStrings["[MUSIC_SPAM_3]"]);
                if (s.IndexOf("[CPG_Subsidized_1]") != -1)
                    s = s.Replace("[CPG_Subsidized_1]", cGlobal.dicLanguageStrings["[CPG_SUBSIDIZED_1]"]);
                return s;
            }
            if (AddNewStrings)
            {
                cGlobal.oNewStringsIni.IniWriteValue("[STRINGS]", sKey, "");
            }
            // A missing key is traced and the fixed text "NA" is returned instead of throwing.
            Trace.WriteLine(sKey);
            return "NA";
        }
    }
}
