/*
 * Builds the list of interface languages that the program offers, each entry pairing a flag
 * picture, a display label, a culture name and a cLanguageSettings identifier. One LanguageItem
 * serves as the container and holds its entries in LanguageDetails, while each entry is itself a
 * LanguageItem whose own list stays empty. The container is created with the parameterless
 * constructor and then filled by LoadLanguageDetails. Flag pictures are loaded from relative
 * paths, and a picture that cannot be loaded leaves its entry's Image null.
 */
using System;
using System.Collections.Generic;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Configuration.Assemblies;
using System.Management;
using System.Windows;
using System.Windows.Controls;


namespace PhotoRecoveryWPF.DataClasses.lang
{
    public class LanguageItem
    {
        #region Variables
        private BitmapImage _image_path;
        private string _label;
        private string _culture;
        /// <summary>
        /// Child entries. Both constructors set this to a new empty list, so it starts out
        /// non-null.
        /// </summary>
        private List<LanguageItem> _LanguageDetails;
        private cLanguageSettings.LanguageIdentifier _LangIdentifier;
        #endregion

        #region Properties
        public BitmapImage Image
        {
            get
            {
                return _image_path;
            }
            set
            {
                _image_path = value;
            }
        }
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        public string Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
            }
        }
        public cLanguageSettings.LanguageIdentifier LangIdentifier
        {
            get
            {
                return _LangIdentifier;
            }
            set
            {
                _LangIdentifier = value;
            }
        }
        /// <summary>
        /// The setter accepts any list, including null. After a null is assigned, the first Add in
        /// LoadLanguageDetails throws, and that exception is caught and logged instead of filling
        /// the list.
        /// </summary>
        public List<LanguageItem> LanguageDetails
        {
            get
            {
                return _LanguageDetails;
            }
            set
            {
                _LanguageDetails = value;
            }
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Use this overload for the container, which is then filled with LoadLanguageDetails.
        /// </summary>
        public LanguageItem()
        {
            _LanguageDetails = new List<LanguageItem>();
        }
        /// <summary>
        /// Use this overload for a single entry. Its LanguageDetails stays empty because only the
        /// container is ever loaded.
        /// </summary>
        public LanguageItem(BitmapImage image,string label,string culture, cLanguageSettings.LanguageIdentifier oLangIdentifier)
        {
            _LanguageDetails = new List<LanguageItem>();
            Image = image;
            Label = label;
            Culture = culture;
            LangIdentifier = oLangIdentifier;
        }
        #endregion

        #region Function(s)

        /// <summary>
        /// A flag picture missing from the resources leaves its entry in the list without a flag.
        /// </summary>
        private static BitmapImage Flag(string path)
        {
            try
            {
                // Any exception during construction, including a UriFormatException for a string
                // that is not a valid relative URI, is swallowed by the catch below.
                return new BitmapImage(new Uri(path, UriKind.Relative));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Appends to LanguageDetails without clearing it first. One call adds 13 entries, so a
        /// second call on the same instance gives 26, with every language listed twice. Entries
        /// keep the order of the Add calls below.
        /// </summary>
        public void LoadLanguageDetails()
        {
            try
            {               
                // The third argument is a culture name in language-region form, such as "en-US",
                // and it is stored unchanged in Culture.
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/English_32x32.png"),"English","en-US",  cLanguageSettings.LanguageIdentifier.Lang_English));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Denmark_32x32.png"),"Dansk","da-DK", cLanguageSettings.LanguageIdentifier.Lang_Danish));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Netherland_32x32.png"),"Dutch","nl-NL", cLanguageSettings.LanguageIdentifier.Lang_Dutch__Standard_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/France_32x32.png"),"French (Français)","fr-FR", cLanguageSettings.LanguageIdentifier.Lang_French__Standard_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Germany_32x32.png"),"German (Deutsch)","de-DE", cLanguageSettings.LanguageIdentifier.Lang_German__Standard_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Italia-flag_32x32.png"),"Italian (Italiano)","it-IT", cLanguageSettings.LanguageIdentifier.Lang_Italian__Standard_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Japan_32x32.png"),"Japanese","ja-JP", cLanguageSettings.LanguageIdentifier.Lang_Japanese));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Norway_32x32.png"),"Norwegian (Norsk)","nb-NO", cLanguageSettings.LanguageIdentifier.Lang_Norwegian__Nynorsk_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Brazil_32x32.png"),"Portuguese (Português)","pt-BR", cLanguageSettings.LanguageIdentifier.Lang_Portuguese__Brazil_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Spain_32x32.png"),"Spanish (Español)","es-ES", cLanguageSettings.LanguageIdentifier.Lang_Spanish__Spain_));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/sweden_32x32.png"),"Swedish (Svenska)","sv-SE", cLanguageSettings.LanguageIdentifier.Lang_Swedish));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Finland_32x32.png"),"Finnish","fi-FI", cLanguageSettings.LanguageIdentifier.Lang_Finnish));
                LanguageDetails.Add(new LanguageItem(Flag(@"../../Images/flags/Russia_32x32.png"),"Russian (по-русски)","ru-RU", cLanguageSettings.LanguageIdentifier.Lang_Russian));
            }
            catch (Exception ex)
            {
                // Only the exception message is written to the log file. Entries added before the
                // failure stay in the list, so the container can end up partly filled rather than
                // empty.
                cUtils.WriteToFile(string.Format("{0} : {1}", "Error in function LoadLanguageDetailsLoadLanguageDetails LanguageItem.cs",ex.Message));
            }
        }
        #endregion
    }
}
