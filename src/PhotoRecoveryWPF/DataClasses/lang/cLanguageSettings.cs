/*
 * Holds the table of display languages the program offers and picks the current one from a
 * language code stored in the registry. f_LoadLanguageDetails drives the flow: LoadDetails fills
 * LanguageDetails with thirteen fixed entries, GetLanguageFromRegistry reads LanguageCode and
 * LanguageID from HKEY_CURRENT_USER, and SetLanguageInRegistry writes them back to
 * HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE. The list is then handed to cGlobal.oScanSettings, and
 * the chosen entry is stored both in oScanSettings.CurrentLangSettings and in the static
 * CurrentLangSettings. An entry is matched by NameAbbv or, when the code is empty, by LanguagePref
 * against the LanguageIdentifier enum. Exceptions in each loading step are caught and logged
 * instead of reaching the caller.
 */
namespace PhotoRecoveryWPF.DataClasses.lang
{
    #region Using Directives
    using PhotoRecoveryWPF.DataClasses.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.Win32;
    using System.IO;
    using System.Windows.Forms;
    using System.Linq;
    using System.Drawing;
    using PhotoRecovery.Properties;
    #endregion Using Directives

    /// <summary>
    /// One instance serves two roles: an entry in the language table (NameAbbv, IniName, font and
    /// flag data), or the loader that owns the table and the registry values (LanguageDetails,
    /// LanguageCode, LanguageID, LanguagePref).
    /// </summary>
    public class cLanguageSettings
    {
        /// <summary>
        /// Short code such as "de", compared case-insensitively with the registry LanguageCode to
        /// pick the current entry.
        /// </summary>
        public string NameAbbv { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// File name checked under Application.StartupPath; if it is missing, the selection falls
        /// back to the "en" entry.
        /// </summary>
        public string IniName { get; set; }
        public string Name { get; set; }
        public string FontName { get; set; }
        /// <summary>
        /// Set per entry by LoadDetails to a value from 10 to 12.
        /// </summary>
        public int ReduceFontSize { get; set; }
        public int CharSet { get; set; }
        /// <summary>
        /// Compared with LanguagePref when no language code is available.
        /// </summary>
        public LanguageIdentifier LangIdentifier { get; set; }
        public bool ChangeSize { get; set; }
        public Image ImageFlag { get; set; }
        public string HTMLImageName { get; set; }
        /// <summary>
        /// Only the ten-argument constructor sets this; entries built with the nine-argument
        /// constructor keep 0.
        /// </summary>
        public int ImagePosition { get; set; }

        /// <summary>
        /// Each instance gets its own empty list from every constructor, so table entries also
        /// carry an unused empty list.
        /// </summary>
        public List<cLanguageSettings> LanguageDetails { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance; f_LoadLanguageDetails assigns it last.
        /// </summary>
        public static cLanguageSettings CurrentLangSettings { get; set; }

        /// <summary>
        /// Filled from the registry and written back by SetLanguageInRegistry, which turns an empty
        /// or null value into "en".
        /// </summary>
        public string LanguageCode { get; set; }
        public int LanguageID { get; set; }
        /// <summary>
        /// Parsed as a LanguageIdentifier number; the enum starts at 1, so the default 0 matches no
        /// entry.
        /// </summary>
        public int LanguagePref { get; set; }

        public cLanguageSettings()
        {
            this.LanguageDetails = new List<cLanguageSettings>();
        }

        /// <summary>
        /// Builds one table entry; ImagePosition is the only value this overload sets beyond the
        /// nine-argument one.
        /// </summary>
        public cLanguageSettings(string oNameAbbv, string oDisplayName, string oIniName, string oName, string oFontName, int oReduceFontSize, LanguageIdentifier oLangIdentifier, Image oImgFlag, string oHtmlImgName, int nImagePosition)
        {
            this.LanguageDetails = new List<cLanguageSettings>();
            this.NameAbbv = oNameAbbv;
            this.DisplayName = oDisplayName;
            this.IniName = oIniName;
            this.Name = oName;
            this.FontName = oFontName;
            this.ReduceFontSize = oReduceFontSize;
            this.LangIdentifier = oLangIdentifier;
            this.ImageFlag = oImgFlag;
            this.HTMLImageName = oHtmlImgName;
            this.ImagePosition = nImagePosition;
        }

        /// <summary>
        /// Used by LoadDetails for every entry; ImagePosition stays 0.
        /// </summary>
        public cLanguageSettings(string oNameAbbv, string oDisplayName, string oIniName, string oName, string oFontName, int oReduceFontSize, LanguageIdentifier oLangIdentifier, Image oImgFlag, string oHtmlImgName)
        {
            this.LanguageDetails = new List<cLanguageSettings>();
            this.NameAbbv = oNameAbbv;
            this.DisplayName = oDisplayName;
            this.IniName = oIniName;
            this.Name = oName;
            this.FontName = oFontName;
            this.ReduceFontSize = oReduceFontSize;
            this.LangIdentifier = oLangIdentifier;
            this.ImageFlag = oImgFlag;
            this.HTMLImageName = oHtmlImgName;
        }

        /// <summary>
        /// Runs two passes over the same key. The first copies the stored values onto the
        /// properties only if the key exists. The second writes the "en"/0 defaults if the key is
        /// absent, or the stored values if a LanguageCode value is present. If the key exists
        /// without a LanguageCode value, First throws and the second pass is skipped, leaving the
        /// first pass's result: an empty code and ID 0.
        /// </summary>
        public void GetLanguageFromRegistry()
        {
            // Fallback values used when the key cannot be opened.
            string _LanguageCode = "en";
            int _LanguageID = 0;
            try
            {
                // Opened read-only; a null result means the key does not exist yet.
                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(cGlobal.lrFWMIunnm() + @"Common\Language", false);
                if (registryKey != null)
                {
                    // A missing value yields an empty string and 0 rather than null. A non-numeric
                    // LanguageID throws here, and the catch leaves both properties unchanged.
                    _LanguageCode = Convert.ToString(registryKey.GetValue("LanguageCode", string.Empty));
                    _LanguageID = Convert.ToInt32(registryKey.GetValue("LanguageID", 0));
                    this.LanguageID = _LanguageID;
                    this.LanguageCode = _LanguageCode;
                }
            }
            catch (System.Exception Exc)
            {
                cUtils.WriteToFile(string.Format("[{0}] - GetLanguageFromRegistry - [{1}] ", "ERROR", Exc.Message));
            }

            try
            {
                RegistryKey registryKey2 = Registry.CurrentUser.OpenSubKey(cGlobal.lrFWMIunnm() + @"Common\Language", false);
                // The value names are lowercased before comparing, so "LANGUAGECODE" also matches.
                // First throws when no name matches, and the catch below handles that.
                if (registryKey2 != null && !string.IsNullOrEmpty(registryKey2.GetValueNames().First(x => x.ToLower() == "languagecode")))
                {
                    _LanguageCode = Convert.ToString(registryKey2.GetValue("LanguageCode", string.Empty));
                    _LanguageID = Convert.ToInt32(registryKey2.GetValue("LanguageID", 0));
                }

                // Reached with the "en"/0 defaults when the key is missing, so the properties
                // always end up set when no exception occurs.
                this.LanguageID = _LanguageID;
                this.LanguageCode = _LanguageCode;
            }
            catch (System.Exception Exc)
            {
                cUtils.WriteToFile(string.Format("[{0}] - GetLanguageFromRegistry - [{1}] ", "ERROR", Exc.Message));
            }
        }

        /// <summary>
        /// Writes LanguageCode and LanguageID to the current-user key, then to the local-machine
        /// key, creating each key if needed. Each inner block has its own catch, so a failure at
        /// the machine level, for example without write access there, is logged after the
        /// user-level values have already been written.
        /// </summary>
        public void SetLanguageInRegistry()
        {
            try
            {

                try
                {
                    // The default is applied to the instance itself, so LanguageCode is non-empty
                    // after this call returns.
                    if (string.IsNullOrEmpty(this.LanguageCode))
                    {
                        this.LanguageCode = "en";
                    }

                    // Opened writable; CreateSubKey covers the first run, when no key exists yet.
                    RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(cGlobal.lrFWMIunnm() + @"Common\Language", true);
                    if (registryKey == null)
                    {
                        registryKey = Registry.CurrentUser.CreateSubKey(cGlobal.lrFWMIunnm() + @"Common\Language");
                    }

                    if (registryKey != null)
                    {
                        registryKey.SetValue("LanguageCode", this.LanguageCode, RegistryValueKind.String);
                        // Stored as a DWORD, matching Convert.ToInt32 in GetLanguageFromRegistry.
                        registryKey.SetValue("LanguageID", this.LanguageID, RegistryValueKind.DWord);
                    }

                    // Same path and values as the user key, under HKEY_LOCAL_MACHINE.
                    RegistryKey registryKeyLocals = Registry.LocalMachine.OpenSubKey(cGlobal.lrFWMIunnm() + @"Common\Language", true);
                    if (registryKeyLocals == null)
                    {
                        registryKeyLocals = Registry.LocalMachine.CreateSubKey(cGlobal.lrFWMIunnm() + @"Common\Language");
                    }

                    if (registryKeyLocals != null)
                    {
                        registryKeyLocals.SetValue("LanguageCode", this.LanguageCode, RegistryValueKind.String);
                        registryKeyLocals.SetValue("LanguageID", this.LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (System.Exception Exc)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("{0} - SetLanguageInRegistry - {1}", this, Exc.Message));
                }

                try
                {
                    RegistryKey registryKey2 = Registry.CurrentUser.OpenSubKey(cGlobal.lrFWMIunnm() + @"Common\Language", true);
                    // Rewrites the user key only when it already holds a LanguageCode value. First
                    // throws otherwise, and that exception is logged by this block's catch.
                    if (registryKey2 != null && !string.IsNullOrEmpty(registryKey2.GetValueNames().First(x => x.ToLower() == "languagecode")))
                    {
                        registryKey2.SetValue("LanguageCode", this.LanguageCode, RegistryValueKind.String);
                        registryKey2.SetValue("LanguageID", this.LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (System.Exception Exc)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("{0} - SetLanguageInRegistry - {1}", this, Exc.Message));
                }
            }
            catch (System.Exception Exc)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} - SetLanguageInRegistry - {1}", this, Exc.Message));
            }
        }

        /// <summary>
        /// Order matters: the table must be filled before any lookup, and the registry must be read
        /// before the write-back so existing values are kept. Example: a registry code of "DE" is
        /// lowercased to "de" and matches the German entry. A code of "pt-br" matches no entry, so
        /// oScanSettings falls back to "en", and First in the last step throws, which the catch
        /// logs.
        /// </summary>
        public void f_LoadLanguageDetails()
        {
            try
            {
                // Appends to the list without clearing it, so calling this method twice duplicates
                // every entry. Lookups still return the first match.
                this.LoadDetails();
                this.GetLanguageFromRegistry();

                // Besides writing the registry, this replaces an empty LanguageCode with "en" on
                // this instance.
                this.SetLanguageInRegistry();
                cGlobal.oScanSettings.GetLanguageFromRegistry();
                // Shares the same list object with oScanSettings.
                cGlobal.oScanSettings.LanguageDetails = this.LanguageDetails;

                if (string.IsNullOrEmpty(cGlobal.oScanSettings.LanguageCode))
                {
                    // Enum.Parse takes the numeric string, so a LanguagePref of 29 gives the
                    // member with value 29. A number with no entry in the table yields null, and
                    // the check below handles it.
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(x => x.LangIdentifier == (LanguageIdentifier)System.Enum.Parse(typeof(LanguageIdentifier), cGlobal.oScanSettings.LanguagePref.ToString())).FirstOrDefault();
                }
                else
                {
                    // Case-insensitive match on NameAbbv; no match leaves null.
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == cGlobal.oScanSettings.LanguageCode.ToLower()).FirstOrDefault();
                }

                // Both fallbacks pick the "en" entry. The second fires when an entry was found but
                // its ini file is absent from the startup folder.
                if (cGlobal.oScanSettings.CurrentLangSettings == null)
                {
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "en").FirstOrDefault();
                }
                else if (!File.Exists(PathEx.Combine(Application.StartupPath, cGlobal.oScanSettings.CurrentLangSettings.IniName)))
                {
                    cGlobal.oScanSettings.CurrentLangSettings = cGlobal.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "en").FirstOrDefault();
                }

                // Update the current language
                if (string.IsNullOrEmpty(this.LanguageCode))
                {
                    // First, unlike FirstOrDefault above, throws when nothing matches. The catch
                    // then leaves CurrentLangSettings with its earlier value.
                    CurrentLangSettings = LanguageDetails.Where(a => a.LangIdentifier == (LanguageIdentifier)System.Enum.Parse(typeof(LanguageIdentifier), LanguagePref.ToString())).First();
                }
                else
                {
                    // The same case-insensitive NameAbbv match as for oScanSettings, but with no
                    // "en" fallback or ini-file check.
                    CurrentLangSettings = LanguageDetails.Where(a => a.NameAbbv.ToLower() == LanguageCode.ToLower()).First();
                }
            }
            catch (System.Exception Exc)
            {
                cUtils.WriteToFile(string.Format("[{0}] - f_LoadLanguageDetails - [{1}] ", "ERROR", Exc.Message));
            }
        }

        /// <summary>
        /// Adds thirteen entries. All of them point to "Language.ini" and "Verdana" and differ in
        /// code, name, font reduction, identifier and flag.
        /// </summary>
        private void LoadDetails()
        {

            try
            {
                this.LanguageDetails.Add(new cLanguageSettings("en", "English", "Language.ini", "Language_English", "Verdana", 12, cLanguageSettings.LanguageIdentifier.Lang_English, Resources.GB, "flag/GB.png"));
                this.LanguageDetails.Add(new cLanguageSettings("da", "Danish", "Language.ini", "Language_Danish", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Danish, Resources.DK, "flag/DK.png"));
                this.LanguageDetails.Add(new cLanguageSettings("nl", "Dutch", "Language.ini", "Language_Dutch__Standard_", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Dutch__Standard_, Resources.NL, "flag/NL.png"));
                this.LanguageDetails.Add(new cLanguageSettings("fr", "French", "Language.ini", "Language_French__Standard_", "Verdana", 10, cLanguageSettings.LanguageIdentifier.Lang_French__Standard_, Resources.FR, "flag/FR.png"));
                this.LanguageDetails.Add(new cLanguageSettings("de", "German", "Language.ini", "Language_German__Standard_", "Verdana", 10, cLanguageSettings.LanguageIdentifier.Lang_German__Standard_, Resources.DE, "flag/DE.png"));
                this.LanguageDetails.Add(new cLanguageSettings("it", "Italian", "Language.ini", "Language_Italian__Standard_", "Verdana", 10, cLanguageSettings.LanguageIdentifier.Lang_Italian__Standard_, Resources.IT, "flag/IT.png"));
                this.LanguageDetails.Add(new cLanguageSettings("ja", "Japanese", "Language.ini", "Language_Japanese", "Verdana", 12, cLanguageSettings.LanguageIdentifier.Lang_Japanese, Resources.JP, "flag/JP.png"));
                // The short code here is "nb", while the enum's Description for
                // Lang_Norwegian__Nynorsk_ is "no"; a registry code of "no" therefore matches no
                // entry.
                this.LanguageDetails.Add(new cLanguageSettings("nb", "Norwegian", "Language.ini", "Language_Norwegian__Nynorsk_", "Verdana", 10, cLanguageSettings.LanguageIdentifier.Lang_Norwegian__Nynorsk_, Resources.NO, "flag/NO.png"));
                this.LanguageDetails.Add(new cLanguageSettings("pt", "Portuguese", "Language.ini", "Language_Portuguese__Brazil_", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Portuguese__Brazil_, Resources.PT, "flag/PT.png"));
                this.LanguageDetails.Add(new cLanguageSettings("es", "Spanish", "Language.ini", "Language_Spanish__Spain_", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Spanish__Spain_, Resources.ES, "flag/ES.png"));
                this.LanguageDetails.Add(new cLanguageSettings("sv", "Swedish", "Language.ini", "Language_Swedish", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Swedish, Resources.SE, "flag/SE.png"));
                this.LanguageDetails.Add(new cLanguageSettings("fi", "Finnish", "Language.ini", "Language_Finnish", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Finnish, Resources.FI, "flag/FI.png"));
                this.LanguageDetails.Add(new cLanguageSettings("ru", "Russian", "Language.ini", "Language_Russian", "Verdana", 11, cLanguageSettings.LanguageIdentifier.Lang_Russian, Resources.RU, "flag/RU.png"));

            }
            catch (System.Exception Exc)
            {
                cUtils.WriteToFile(string.Format("[{0}] - f_LoadLanguageDetails - [{1}] ", "ERROR", Exc.Message));
            }
        }

        /// <summary>
        /// Numbered from 1 in declaration order (Lang_Afrikaans = 1, Lang_Albanian = 2, and so on),
        /// which is what the numeric LanguagePref is parsed against. Several Description codes
        /// repeat ("en", "ko", "no", "sr"), so one code can map to more than one member.
        /// </summary>
        public enum LanguageIdentifier
        {
            [Description("af")]
            Lang_Afrikaans = 1,
            [Description("sq")]
            Lang_Albanian,
            [Description("ar-ae")]
            Lang_Arabic__U_A_E__,
            [Description("ar-bh")]
            Lang_Arabic__Bahrain_,
            [Description("ar-dz")]
            Lang_Arabic__Algeria_,
            [Description("ar-eg")]
            Lang_Arabic__Egypt_,
            [Description("ar-iq")]
            Lang_Arabic__Iraq_,
            [Description("ar-jo")]
            Lang_Arabic__Jordan_,
            [Description("ar-kw")]
            Lang_Arabic__Kuwait_,
            [Description("ar-lb")]
            Lang_Arabic__Lebanon_,
            [Description("ar-ly")]
            Lang_Arabic__Libya_,
            [Description("ar-ma")]
            Lang_Arabic__Morocco_,
            [Description("ar-om")]
            Lang_Arabic__Oman_,
            [Description("ar-qa")]
            Lang_Arabic__Qatar_,
            [Description("ar-sa")]
            Lang_Arabic__Saudi_Arabia_,
            [Description("ar-sy")]
            Lang_Arabic__Syria_,
            [Description("ar-tn")]
            Lang_Arabic__Tunisia_,
            [Description("ar-ye")]
            Lang_Arabic__Yemen_,
            [Description("eu")]
            Lang_Basque,
            [Description("be")]
            Lang_Belarusian,
            [Description("bg")]
            Lang_Bulgarian,
            [Description("ca")]
            Lang_Catalan,
            [Description("zh-cn")]
            Lang_Chinese__PRC_,
            [Description("zh-hk")]
            Lang_Chinese__Hong_Kong_SAR_,
            [Description("zh-sg")]
            Lang_Chinese__Singapore_,
            [Description("zh-tw")]
            Lang_Chinese__Taiwan_,
            [Description("hr")]
            Lang_Croatian,
            [Description("cs")]
            Lang_Czech,
            [Description("da")]
            Lang_Danish,
            [Description("nl")]
            Lang_Dutch__Standard_,
            [Description("nl-be")]
            Lang_Dutch__Belgium_,
            [Description("en")]
            Lang_English__Caribbean_,
            /// <summary>
            /// Shares the "en" Description with Lang_English__Caribbean_ just above; the table's
            /// English entry uses this member.
            /// </summary>
            [Description("en")]
            Lang_English,
            [Description("en-au")]
            Lang_English__Australia_,
            [Description("en-bz")]
            Lang_English__Belize_,
            [Description("en-ca")]
            Lang_English__Canada_,
            [Description("en-gb")]
            Lang_English__United_Kingdom_,
            [Description("en-ie")]
            Lang_English__Ireland_,
            [Description("en-jm")]
            Lang_English__Jamaica_,
            [Description("en-nz")]
            Lang_English__New_Zealand_,
            [Description("en-tt")]
            Lang_English__Trinidad_,
            [Description("en-us")]
            Lang_English__United_States_,
            [Description("en-za")]
            Lang_English__South_Africa_,
            [Description("et")]
            Lang_Estonian,
            [Description("fo")]
            Lang_Faeroese,
            [Description("fa")]
            Lang_Farsi,
            [Description("fi")]
            Lang_Finnish,
            [Description("fr")]
            Lang_French__Standard_,
            [Description("fr-be")]
            Lang_French__Belgium_,
            [Description("fr-ca")]
            Lang_French__Canada_,
            [Description("fr-ch")]
            Lang_French__Switzerland_,
            [Description("fr-lu")]
            Lang_French__Luxembourg_,
            [Description("gd")]
            Lang_Gaelic__Scotland_,
            [Description("de")]
            Lang_German__Standard_,
            [Description("de-at")]
            Lang_German__Austria_,
            [Description("de-ch")]
            Lang_German__Switzerland_,
            [Description("de-li")]
            Lang_German__Liechtenstein_,
            [Description("de-lu")]
            Lang_German__Luxembourg_,
            [Description("el")]
            Lang_Greek,
            [Description("he")]
            Lang_Hebrew,
            [Description("hi")]
            Lang_Hindi,
            [Description("hu")]
            Lang_Hungarian,
            [Description("is")]
            Lang_Icelandic,
            [Description("id")]
            Lang_Indonesian,
            [Description("ga")]
            Lang_Irish,
            [Description("it")]
            Lang_Italian__Standard_,
            [Description("it-ch")]
            Lang_Italian__Switzerland_,
            [Description("ja")]
            Lang_Japanese,
            [Description("ko")]
            Lang_Korean,
            [Description("ko")]
            Lang_Korean__Johab_,
            [Description("lv")]
            Lang_Latvian,
            [Description("lt")]
            Lang_Lithuanian,
            [Description("mk")]
            Lang_Macedonian__FYROM_,
            [Description("ms")]
            Lang_Malaysian,
            [Description("mt")]
            Lang_Maltese,
            [Description("no")]
            Lang_Norwegian__Nynorsk_,
            [Description("no")]
            Lang_Norwegian__Bokmal_,
            [Description("pl")]
            Lang_Polish,
            [Description("pt")]
            Lang_Portuguese__Portugal_,
            /// <summary>
            /// The table's Portuguese entry uses this member but has the short code "pt", which is
            /// the Description of Lang_Portuguese__Portugal_.
            /// </summary>
            [Description("pt-br")]
            Lang_Portuguese__Brazil_,
            [Description("rm")]
            Lang_Rhaeto_Romanic,
            [Description("ro")]
            Lang_Romanian,
            [Description("ro-mo")]
            Lang_Romanian__Republic_of_Moldova_,
            [Description("ru")]
            Lang_Russian,
            [Description("ru-mo")]
            Lang_Russian__Republic_of_Moldova_,
            [Description("sz")]
            Lang_Sami__Lappish_,
            [Description("sr")]
            Lang_Serbian__Cyrillic_,
            [Description("sr")]
            Lang_Serbian__Latin_,
            [Description("sk")]
            Lang_Slovak,
            [Description("sl")]
            Lang_Slovenian,
            [Description("sb")]
            Lang_Sorbian,
            [Description("es")]
            Lang_Spanish__Spain_,
            [Description("es-ar")]
            Lang_Spanish__Argentina_,
            [Description("es-bo")]
            Lang_Spanish__Bolivia_,
            [Description("es-cl")]
            Lang_Spanish__Chile_,
            [Description("es-co")]
            Lang_Spanish__Colombia_,
            [Description("es-cr")]
            Lang_Spanish__Costa_Rica_,
            [Description("es-do")]
            Lang_Spanish__Dominican_Republic_,
            [Description("es-ec")]
            Lang_Spanish__Ecuador_,
            [Description("es-gt")]
            Lang_Spanish__Guatemala_,
            [Description("es-hn")]
            Lang_Spanish__Honduras_,
            [Description("es-mx")]
            Lang_Spanish__Mexico_,
            [Description("es-ni")]
            Lang_Spanish__Nicaragua_,
            [Description("es-pa")]
            Lang_Spanish__Panama_,
            [Description("es-pe")]
            Lang_Spanish__Peru_,
            [Description("es-pr")]
            Lang_Spanish__Puerto_Rico_,
            [Description("es-py")]
            Lang_Spanish__Paraguay_,
            [Description("es-sv")]
            Lang_Spanish__El_Salvador_,
            [Description("es-uy")]
            Lang_Spanish__Uruguay_,
            [Description("es-ve")]
            Lang_Spanish__Venezuela_,
            [Description("sx")]
            Lang_Sutu,
            [Description("sv")]
            Lang_Swedish,
            [Description("sv-fi")]
            Lang_Swedish__Finland_,
            [Description("th")]
            Lang_Thai,
            [Description("ts")]
            Lang_Tsonga,
            [Description("tn")]
            Lang_Tswana,
            [Description("tr")]
            Lang_Turkish,
            [Description("uk")]
            Lang_Ukrainian,
            [Description("ur")]
            Lang_Urdu,
            [Description("ve")]
            Lang_Venda,
            [Description("vi")]
            Lang_Vietnamese,
            [Description("xh")]
            Lang_Xhosa,
            [Description("ji")]
            Lang_Yiddish,
            [Description("zu")]
            Lang_Zulu,
        }

    }
}
