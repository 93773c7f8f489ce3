/*
 * Backs a two-tab settings window. The general tab covers auto-launch, auto-scan, AutoTrayNags,
 * exit-on-close and the interface language. The scan tab covers which format groups to scan and
 * optional minimum and maximum sizes, each with a unit. The constructor sets localized texts,
 * fills the language list and loads both tabs from stored values; most checkbox, combo and text
 * handlers only re-enable Apply. Apply acts on the selected tab: ApplyGeneralTab saves the general
 * options, rebuilds startup entries and one-shot Task Scheduler tasks and may restart the process,
 * while setSettings validates the size fields and writes Settings.RegistrySettings.
 */
namespace PhotoRecoveryWPF.Forms
{
    #region NameSpaces Declaration

    using System;
    using System.Linq;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Win32;
    using Microsoft.Win32.TaskScheduler;
    using PhotoRecoveryWPF.CustomizedControl;
    using PhotoRecoveryWPF.DataClasses.Helper;
    using PhotoRecoveryWPF.DataClasses.Helper.Utility;
    using PhotoRecoveryWPF.DataClasses.lang;
    using Action = System.Action;
    using Application = System.Windows.Application;

    #endregion

    /// <summary>
    /// Interaction logic for win_Settings.xaml
    /// </summary>
    public partial class win_Settings : Window, IDisposable
    {
        #region variable declaration

        /// <summary>
        /// Static, so it is captured once when the type is first used and is shared by every
        /// instance of this window rather than refreshed per window.
        /// </summary>
        public static DateTime CurrentDateTime = DateTime.Now;
        cSQliteFunction vldata = new cSQliteFunction();
        public static bool b_mScheduleExists = false;
        /// <summary>
        /// Public and set from outside; ExpScanOptions_Expanded compares it with two string-table
        /// entries to pick which scan expander to open, and any other value leaves both expanders
        /// as they are.
        /// </summary>
        public String ScanType = string.Empty;
        /// <summary>
        /// Localized form name, used as the prefix of the log lines written by several checkbox
        /// handlers.
        /// </summary>
        private string strFormName = StringTable.Get(51686);
        internal cRegistrySettings objRegistrySettings = new cRegistrySettings();
        /// <summary>
        /// Run time of the next one-shot reminder task; ApplyGeneralSettings sets it just before
        /// each CreateNagScheduleTask call, which copies it down to whole seconds.
        /// </summary>
        public DateTime dtNagDateTime;
        #endregion

        #region Constructor

        /// <summary>
        /// The constructor fills the window in a fixed order: default size text, localized labels,
        /// language list, general-tab state and finally the scan tab. Any exception skips the
        /// remaining steps and is only logged, so the window can still open partly filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public win_Settings()
        {
            try
            {
                #region Methods

                // Must come first, because every later step reads or sets named controls.
                InitializeComponent();
                SetDefaultSizes();
                // Sets all display texts before any values are loaded; the later steps only set
                // values, not labels.
                BeginSettingsMainMethod();

                #endregion

                #region Apply Gernal Settings

                #region generate Language LIst
                // Two loaders are used: the LanguageItem list feeds the list box, while the
                // cLanguageSettings copy supplies the current details, code and ID to the shared
                // settings.
                var _objLang = new LanguageItem();
                _objLang.LoadLanguageDetails();
                var _objLanguageSettings = new cLanguageSettings();
                _objLanguageSettings.f_LoadLanguageDetails();
                // Both minimum-size inputs start enabled; ExpScanOptions_Expanded disables them
                // again unless the minimum-size box is checked.
                cboMinSize.IsEnabled = true;
                txtMinSize.IsEnabled = true;
                // Copies the loaded language into the shared static objects, so other users of
                // cLanguageSettings.CurrentLangSettings and cGlobal.oScanSettings see it too.
                cLanguageSettings.CurrentLangSettings.LanguageDetails = _objLanguageSettings.LanguageDetails;
                cGlobal.oScanSettings.LanguageCode = _objLanguageSettings.LanguageCode;
                cGlobal.oScanSettings.LanguageID = _objLanguageSettings.LanguageID;

                // The list must be filled before SelectCurrentLanguage and LoadGeneralSettings,
                // which both search lstwithimg.Items for the item to select.
                lstwithimg.ItemsSource = _objLang.LanguageDetails;


                //Select default language
                SelectCurrentLanguage();

                #endregion

                #region initialize expander list view

                // Gives the general area a fresh view model as its data context.
                this.spGeneralArea.DataContext = new ExpanderListViewModel();

                // Check initial state
                eGeneralSettings.IsExpanded = true;
                // The handlers are called directly with null sender and args, which works because
                // none of them reads either argument. The exit-on-close handler re-checks the box
                // and enables Apply.
                chkExitonClose.IsChecked = true;
                chkExitonClose_Checked(null, null);
                // Calling the Checked handler and then the Unchecked handler leaves auto-scan
                // unchecked and disabled, because the Unchecked handler runs last and undoes the
                // enable.
                chkGenAutoStart.IsChecked = false;
                chkGenAutoStart_Checked(null, null);
                chkGenAutoStart_Unchecked(null, null);
                // Puts the stored general options on the boxes, overwriting the states set just
                // above.
                LoadGeneralSettings();

                // Runs after LoadGeneralSettings, so chkAutoNags ends checked whatever
                // AutoTrayNags value was loaded onto it; it also enables Apply.
                chkAutoNags_Checked(null, null);
                // Loads the scan tab last, from Settings.RegistrySettings.
                setSettingHTML();

                #endregion

                #endregion
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(51712), this, Ex.Message));
            }
        }

        #endregion



        #region Functions

        #region Setting Flag Methods

        /// <summary>
        /// Puts the same default string-table entry in both size boxes. setSettingHTML and
        /// ResetSetting use the same entry, and setSettings falls back to it for an empty box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultSizes()
        {
            try
            {
                txtMinSize.Text = StringTable.Get(7642);
                tbMaxSize.Text = StringTable.Get(7642);
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(51626), this, Ex.Message));
            }
        }

        /// <summary>
        /// Resets the general options: auto-launch on, auto-scan off, exit-on-close on, and
        /// AutoTrayNags on only for an unregistered or expired product. SetDefaultGeneralCheckBoxes
        /// then sets the boxes and ApplyGeneralSettings reads them back, so the boxes decide what
        /// is saved; for auto-scan that is checked, not the false assigned here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreGeneralDefaults()
        {
            try
            {
                #region General Settings

                cGlobal.oScanSettings.AutoLaunch = true;
                cGlobal.oScanSettings.AutoScan = false;
               // The same test used by LoadGeneralSettings and SetDefaultGeneralCheckBoxes decides
               // whether AutoTrayNags applies.
               if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                {
                    cGlobal.oScanSettings.AutoTrayNags = true;
                    cGlobal.oScanSettings.ExitOnClose = true;
                }
                else
                {
                    cGlobal.oScanSettings.AutoTrayNags = false;
                    cGlobal.oScanSettings.ExitOnClose = true;
                }
                // Dispatcher.Invoke is synchronous, so the boxes are set before
                // ApplyGeneralSettings reads them.
                UiInvoke(SetDefaultGeneralCheckBoxes);

                // Saves at once; the user does not need to press Apply after a restore.
                ApplyGeneralSettings();

                #endregion
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(21024), this, Ex.Message));
            }
        }

    #region Language Section

    /// <summary>
    /// Selects the list item whose LangIdentifier matches the active language. When none matches,
    /// the selection is left unchanged. Also used to revert the list when a language change is
    /// declined.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SelectCurrentLanguage()
    {
        try
        {
            // Stops at the first match, so with duplicate identifiers the earlier item wins.
            foreach (LanguageItem item in lstwithimg.Items)
            {
                if (item.LangIdentifier == cLanguageSettings.CurrentLangSettings.LangIdentifier)
                {
                    lstwithimg.SelectedValue = item;
                    break;
                }
            }
        }
        catch (Exception Ex)
        {
            cUtils.WriteToFile(string.Format(StringTable.Get(51772), this, Ex.Message));
        }
    }

        #endregion

        /// <summary>
        /// Sets every label, header and combo item text through cResourceManager.LoadString, so the
        /// window follows the active language.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginSettingsMainMethod()
        {
            try
            {
                this.Title = cResourceManager.LoadString(StringTable.Get(33728));
                // The heading joins two localized strings with a string-table separator between
                // them.
                this.tbSettingTitle.Text = cResourceManager.LoadString(StringTable.Get(37328)) + StringTable.Get(42802) + cResourceManager.LoadString(StringTable.Get(33728));
                this.chkGenAutoStart.Content = cResourceManager.LoadString(StringTable.Get(51856));
                this.chkGenAutoScan.Content = cResourceManager.LoadString(StringTable.Get(51930));
                this.chkAutoNags.Content = cResourceManager.LoadString(StringTable.Get(51992));
                this.chkExitonClose.Content = cResourceManager.LoadString(StringTable.Get(52044));
                this.tbGeneral.Header = cResourceManager.LoadString(StringTable.Get(52096));
                this.eGeneralSettings.Header = cResourceManager.LoadString(StringTable.Get(52146));
                this.eLanguageSettings.Header = cResourceManager.LoadString(StringTable.Get(52212));
                this.ExpScanMethods.Header = cResourceManager.LoadString(StringTable.Get(15492));
                this.chkMinSize.Content = cResourceManager.LoadString(StringTable.Get(52280));
                this.chkMaxSize.Content = cResourceManager.LoadString(StringTable.Get(52310));
                this.chkScanCommon.Content = cResourceManager.LoadString(StringTable.Get(52336));
                this.chkScanModern.Content = cResourceManager.LoadString(StringTable.Get(52360));
                this.chkScanRare.Content = cResourceManager.LoadString(StringTable.Get(52396));
                this.chkScanRaw.Content = cResourceManager.LoadString(StringTable.Get(52432));
                this.ExpScanOptions.Header = cResourceManager.LoadString(StringTable.Get(15524));
                this.btnApply.Content = cResourceManager.LoadString(StringTable.Get(52450));
                this.btnRestore.Content = cResourceManager.LoadString(StringTable.Get(52480));
                this.lblSelectLanguage.Content = cResourceManager.LoadString(StringTable.Get(52514));
                this.tbScanArea.Header = cResourceManager.LoadString(StringTable.Get(52578));
                this.tbCommonFormate.Text = cResourceManager.LoadString(StringTable.Get(52634));
                this.tbScanRawFormate.Text = cResourceManager.LoadString(StringTable.Get(52700));
                this.tbScanModernFormate.Text = cResourceManager.LoadString(StringTable.Get(52760));
                this.tbScanRareFormate.Text = cResourceManager.LoadString(StringTable.Get(52826));
                // Both unit combos get the same three labels. The size checks do not read these
                // texts; setSettings takes the unit from each item's Tag.
                this.cbimaxsizeBytes.Content = cResourceManager.LoadString(StringTable.Get(52892));
                this.cbiminsizeBytes.Content = cResourceManager.LoadString(StringTable.Get(52892));
                this.cbimaxsizemb.Content = cResourceManager.LoadString(StringTable.Get(52922));
                this.cbiminsizemb.Content = cResourceManager.LoadString(StringTable.Get(52922));
                this.cbiminsizekb.Content = cResourceManager.LoadString(StringTable.Get(52946));
                this.cbimaxsizekb.Content = cResourceManager.LoadString(StringTable.Get(52946));
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(15752), this, Ex.Message));
            }
        }

        /// <summary>
        /// Restores the scan tab to its defaults and saves them at once through setSettings, whose
        /// result is ignored here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSetting()
        {
            try
            {
                // Default state: both size limits off and only the common formats checked.
                chkMinSize.IsChecked = false;
                chkMaxSize.IsChecked = false;

                chkScanCommon.IsChecked = true;
                chkScanRaw.IsChecked = false;
                chkScanModern.IsChecked = false;
                chkScanRare.IsChecked = false;

                tbMaxSize.Text = StringTable.Get(7642);
                txtMinSize.Text = StringTable.Get(7642);
                cboMinSize.Text = cResourceManager.LoadString(StringTable.Get(52892));
                cboMaxSize.Text = cResourceManager.LoadString(StringTable.Get(52892));

                // With both limits unchecked, setSettings resets the size texts again and skips
                // the order check, so the bound checks are the only ones that can refuse these
                // values.
                setSettings();


            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(52970), this, Ex.Message));
            }
        }

        /// <summary>
        /// Loads the scan tab from Settings.RegistrySettings: size values into the boxes, format
        /// flags into the four checkboxes, limit flags into their checkboxes and stored units into
        /// the combos. Flag3Enabled, SizeSetting4, Counter13 and Counter14 are read and discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setSettingHTML()
        {
            try
            {
                bool isMinsizeChecked = Settings.RegistrySettings.Flag1Enabled;
                _ = Settings.RegistrySettings.Flag3Enabled;
                bool isMaxsizeChecked = Settings.RegistrySettings.Flag5Enabled;
                bool bCommonSettings = Settings.RegistrySettings.Flag7Enabled;
                bool bRawSettings = Settings.RegistrySettings.Flag8Enabled;
                bool bModernSettings = Settings.RegistrySettings.Flag9Enabled;
                bool bRareSettings = Settings.RegistrySettings.Flag10Enabled;
                ulong iMinSize = Settings.RegistrySettings.SizeSetting2; _ = Settings.RegistrySettings.SizeSetting4;
                ulong iMaxSize = Settings.RegistrySettings.SizeSetting6; _ = Settings.RegistrySettings.Counter13;
                _ = Settings.RegistrySettings.Counter14;

                // A stored value whose text equals StringTable.Get(7258) is shown as the default
                // entry instead, the same substitution setSettings makes.
                txtMinSize.Text = iMinSize.ToString();
                tbMaxSize.Text = iMaxSize.ToString();
                if (txtMinSize.Text == StringTable.Get(7258))
                {
                    txtMinSize.Text = StringTable.Get(7642);
                }
                if (tbMaxSize.Text == StringTable.Get(7258))
                {
                    tbMaxSize.Text = StringTable.Get(7642);
                }

                //AutoScan Methods
                chkScanCommon.IsChecked = bCommonSettings;
                chkScanRaw.IsChecked = bRawSettings;
                chkScanModern.IsChecked = bModernSettings;
                chkScanRare.IsChecked = bRareSettings;

                //Options
                chkMinSize.IsChecked = isMinsizeChecked;
                chkMaxSize.IsChecked = isMaxsizeChecked;

                //Options Values
                String SelectedMinSizeObj = Convert.ToInt32(Settings.RegistrySettings.Measurement11).ToString();
                String SelectedMaxSizeObj = Convert.ToInt32(Settings.RegistrySettings.Measurement12).ToString();

                // The stored cGlobal.ByteMeasurment value is used directly as the combo index, so
                // the order of items in each combo must follow the enum's numeric values.
                cboMinSize.SelectedIndex = Convert.ToInt32(SelectedMinSizeObj);
                cboMaxSize.SelectedIndex = Convert.ToInt32(SelectedMaxSizeObj);



            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53030), this, Ex.Message));
            }
        }

        /// <summary>
        /// Copies the stored general options onto the boxes after
        /// cGlobal.oScanSettings.ShowGeneralSettings runs. For a registered, unexpired product the
        /// AutoTrayNags box is hidden and the tray reminder is removed from the startup list each
        /// time the window loads. The language is then selected from the stored LanguagePref, which
        /// can differ from what SelectCurrentLanguage picked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadGeneralSettings()
        {
            try
            {
                cGlobal.oScanSettings.ShowGeneralSettings();

                chkGenAutoScan.IsChecked = cGlobal.oScanSettings.AutoScan;
                chkGenAutoStart.IsChecked = cGlobal.oScanSettings.AutoLaunch;
                chkExitonClose.IsChecked = cGlobal.oScanSettings.ExitOnClose;

                // Unregistered or expired: the AutoTrayNags box stays visible so the user can
                // change it.
                if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                {
                    this.chkAutoNags.Visibility = System.Windows.Visibility.Visible;
                    this.chkAutoNags.IsChecked = cGlobal.oScanSettings.AutoTrayNags;
                }
                else
                {

                    this.chkAutoNags.Visibility = System.Windows.Visibility.Collapsed;
                    this.chkAutoNags.IsChecked = cGlobal.oScanSettings.AutoTrayNags;
                    cGlobal.oScanSettings.RemoveTrayNagFromStartupList();
                }

                // The stored preference is cast to the language enum, and items are matched by their
                // identifier.
                cLanguageSettings.LanguageIdentifier _pref = (cLanguageSettings.LanguageIdentifier)cGlobal.oScanSettings.LanguagePref;
                // Stops at the first item with the stored identifier; with no match the earlier
                // selection stays.
                foreach (LanguageItem item in lstwithimg.Items)
                {
                    if (item.LangIdentifier == _pref)
                    {
                        this.lstwithimg.SelectedValue = item;
                        break;
                    }
                }


            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(11140), this, Ex.Message));
            }
        }
        #endregion

        #region Getting Settings

        /// <summary>
        /// Divides in single precision (1024f) before widening to double, so results carry float
        /// precision. For example 2097152 gives 2.0 and 1536 gives about 0.00146.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double BytesToMB(long size)
        {
            double MBsize = (size / 1024f / 1024f);
            return MBsize;
        }

        /// <summary>
        /// Same float division with a single factor: 2048 gives 2.0 and 512 gives 0.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double BytesToKB(long size)
        {
            double KBsize = (size / 1024f);
            return KBsize;
        }

        /// <summary>
        /// Validates the scan-tab inputs and writes them to Settings.RegistrySettings, returning
        /// true only when the method reaches its end. An unchecked limit has its text reset to the
        /// default entry first, so a disabled limit is stored with that value. Each refused check
        /// shows a message, focuses a box, clears cGlobal.IsSettingApplied and returns false. Any
        /// exception, such as non-numeric text or a combo with no selected item, is logged and also
        /// returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool setSettings()
        {
            bool blnSetValue = true;
            try
            {
                // Collects the values in a local cSettings and writes them out only at the end.
                cSettings _settings = new cSettings();
                // The unit is the selected item's tag, whatever the label reads in the chosen language.
                cboMinSize.Tag = ((ComboBoxItem)cboMinSize.SelectedItem).Tag;
                cboMaxSize.Tag = ((ComboBoxItem)cboMaxSize.SelectedItem).Tag;

                // An indeterminate box passes this test, but IsChecked.Value below then throws and
                // the method ends in the catch with false.
                if (chkMinSize.IsChecked.HasValue && chkMinSize.IsChecked == false)
                {
                    txtMinSize.Text = StringTable.Get(7642);
                }
                // An empty box is treated as the default text. Any non-numeric text makes
                // Convert.ToUInt64 throw, which is caught below, and the method returns false
                // without saving.
                _settings.cMinSize.bCheckedVal = Convert.ToUInt64((txtMinSize.Text == string.Empty ? StringTable.Get(7642) : txtMinSize.Text));
                _settings.cMinSize.bChecked = chkMinSize.IsChecked.Value;

                if (chkMaxSize.IsChecked.HasValue && chkMaxSize.IsChecked == false)
                {
                    tbMaxSize.Text = StringTable.Get(7642);
                }
                _settings.cMaxSize.bCheckedVal = Convert.ToUInt64((tbMaxSize.Text == string.Empty ? StringTable.Get(7642) : tbMaxSize.Text));
                _settings.cMaxSize.bChecked = chkMaxSize.IsChecked.Value;

                // Each size box is refused at or above a bound set by its unit tag. The three
                // bounds 104857600, 102400 and 100 are each 1024 times the next. For example, 150
                // under the StringTable.Get(11752) tag is refused, while 99 passes.
                if (!string.IsNullOrEmpty(txtMinSize.Text))
                {
                    if (txtMinSize.Text == StringTable.Get(7258))
                    {
                        txtMinSize.Text = StringTable.Get(7642);
                    }

                    #region For Gernal Settings

                    if (cboMinSize.Tag.ToString() == StringTable.Get(7258) && Convert.ToUInt64(txtMinSize.Text) >= 104857600)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        txtMinSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;
                    }

                    if (cboMinSize.Tag.ToString() == StringTable.Get(7642) && Convert.ToUInt64(txtMinSize.Text) >= 102400)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        txtMinSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;

                    }

                    if (cboMinSize.Tag.ToString() == StringTable.Get(11752) && Convert.ToUInt64(txtMinSize.Text) >= 100)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        txtMinSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;

                    }

                    #endregion
                }
                // These checks run only for a non-empty maximum box. A box that was empty has
                // already been stored as the default value.
                if (!string.IsNullOrEmpty(tbMaxSize.Text))
                {
                    if (tbMaxSize.Text == StringTable.Get(7258))
                    {
                        tbMaxSize.Text = StringTable.Get(7642);
                    }

                    #region For Setting/Option Section

                    // The maximum-size box gets the same per-unit bounds as the minimum box above.
                    // A value at or above the bound stops the save before any RegistrySettings
                    // setter runs.
                    if (cboMaxSize.Tag.ToString() == StringTable.Get(7258) && Convert.ToUInt64(tbMaxSize.Text) >= 104857600)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        tbMaxSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;
                    }
                    if (cboMaxSize.Tag.ToString() == StringTable.Get(7642) && Convert.ToUInt64(tbMaxSize.Text) >= 102400)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        tbMaxSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;

                    }
                    if (cboMaxSize.Tag.ToString() == StringTable.Get(11752) && Convert.ToUInt64(tbMaxSize.Text) >= 100)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53094)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        tbMaxSize.Focus();
                        cGlobal.IsSettingApplied = false;
                        blnSetValue = false;
                        return blnSetValue;
                    }


                    // The order check runs only when both limits are enabled. Same-unit pairs are
                    // first compared as raw numbers with >, then both values are converted by tag
                    // and compared again with >=. Equal values are therefore refused too: min 10
                    // and max 10 under the same tag pass the first test but fail 10 >= 10.
                    if (chkMinSize.IsChecked == true)
                    {
                        if (chkMaxSize.IsChecked == true)
                        {
                            if (!string.IsNullOrEmpty(tbMaxSize.Text) && !string.IsNullOrEmpty(txtMinSize.Text))
                            {
                                if (cboMinSize.Tag.ToString() == StringTable.Get(7258) && cboMaxSize.Tag.ToString() == StringTable.Get(7258))
                                {
                                    if (Convert.ToUInt64(txtMinSize.Text) > Convert.ToUInt64(tbMaxSize.Text))
                                    {
                                        CloseMessageBoxes();
                                        // A refused pair also resets the minimum box to the
                                        // default entry before the message is shown.
                                        txtMinSize.Text = StringTable.Get(7642);
                                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53136)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                                        tbMaxSize.Focus();
                                        cGlobal.IsSettingApplied = false;
                                        blnSetValue = false;
                                        return blnSetValue;
                                    }
                                }
                                if (cboMinSize.Tag.ToString() == StringTable.Get(7642) && cboMaxSize.Tag.ToString() == StringTable.Get(7642))
                                {
                                    if (Convert.ToUInt64(txtMinSize.Text) > Convert.ToUInt64(tbMaxSize.Text))
                                    {
                                        CloseMessageBoxes();
                                        txtMinSize.Text = StringTable.Get(7642);
                                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53136)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                                        tbMaxSize.Focus();
                                        cGlobal.IsSettingApplied = false;
                                        blnSetValue = false;
                                        return blnSetValue;

                                    }

                                }
                                if (cboMinSize.Tag.ToString() == StringTable.Get(11752) && cboMaxSize.Tag.ToString() == StringTable.Get(11752))
                                {
                                    if (Convert.ToUInt64(txtMinSize.Text) > Convert.ToUInt64(tbMaxSize.Text))
                                    {
                                        CloseMessageBoxes();
                                        txtMinSize.Text = StringTable.Get(7642);
                                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53136)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                                        tbMaxSize.Focus();
                                        cGlobal.IsSettingApplied = false;
                                        blnSetValue = false;
                                        return blnSetValue;
                                    }
                                }
                            }

                            // Parsed again as Int64 for the converted comparison below.
                            Int64 _max = Convert.ToInt64(tbMaxSize.Text);
                            Int64 _min = Convert.ToInt64(txtMinSize.Text);

                            double _maxBytes = _max;
                            double _minBytes = _min;

                            // Each value is converted by its own tag: the StringTable.Get(7258)
                            // tag divides by 1048576, the StringTable.Get(7642) tag by 1024, and
                            // any other tag keeps the number as entered. For example, min 2097152
                            // under the first tag becomes 2.0 and max 3 under the
                            // StringTable.Get(11752) tag stays 3, so 2.0 < 3 passes.
                            if (cboMaxSize.Tag.ToString() == StringTable.Get(7258))
                            {
                                _maxBytes = BytesToMB(_max);
                            }
                            if (cboMinSize.Tag.ToString() == StringTable.Get(7258))
                            {
                                _minBytes = BytesToMB(_min);
                            }
                            if (cboMaxSize.Tag.ToString() == StringTable.Get(7642))
                            {
                                _maxBytes = BytesToKB(_max);
                            }
                            if (cboMinSize.Tag.ToString() == StringTable.Get(7642))
                            {
                                _minBytes = BytesToKB(_min);
                            }
                            // Uses >= so a minimum that equals the maximum after conversion is
                            // refused too.
                            if (_minBytes >= _maxBytes)
                            {
                                CloseMessageBoxes();
                                txtMinSize.Text = StringTable.Get(7642);
                                WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53136)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                                tbMaxSize.Focus();
                                cGlobal.IsSettingApplied = false;
                                blnSetValue = false;
                                return blnSetValue;
                            }
                        }
                    }


                    #endregion
                }
                // The unit is read from the selected ComboBoxItem's Tag, which is "0", "1" or "2"
                // in the XAML, the same tag the bound checks above use.
                _settings.cMinMeasurment.strMeasurment = ((cboMinSize.SelectedItem as ComboBoxItem).Tag).ToString();
                _settings.cMaxMeasurment.strMeasurment = ((cboMaxSize.SelectedItem as ComboBoxItem).Tag).ToString();
                // IsChecked.Value throws for an indeterminate box, which ends in the catch with
                // false.
                _settings.bScanCommon = chkScanCommon.IsChecked.Value;
                _settings.bScanRaw = chkScanRaw.IsChecked.Value;
                _settings.bScanModern = chkScanModern.IsChecked.Value;
                _settings.bScanRare = chkScanRare.IsChecked.Value;

                // Values are only written to RegistrySettings after every check has passed. An
                // early return leaves the stored scan settings unchanged.
                Settings.RegistrySettings.Flag1Enabled = _settings.cMinSize.bChecked;
                Settings.RegistrySettings.Flag3Enabled = _settings.cMinWH.bChecked;
                Settings.RegistrySettings.Flag5Enabled = _settings.cMaxSize.bChecked;
                Settings.RegistrySettings.Flag7Enabled = _settings.bScanCommon;
                Settings.RegistrySettings.Flag8Enabled = _settings.bScanRaw;
                Settings.RegistrySettings.Flag9Enabled = _settings.bScanModern;
                Settings.RegistrySettings.Flag10Enabled = _settings.bScanRare;
                Settings.RegistrySettings.SizeSetting2 = _settings.cMinSize.bCheckedVal;
                Settings.RegistrySettings.SizeSetting4 = _settings.cMinWH.bCheckedVal;
                Settings.RegistrySettings.SizeSetting6 = _settings.cMaxSize.bCheckedVal;
                // The unit tag string is parsed back to an int and cast to cGlobal.ByteMeasurment.
                // setSettingHTML later uses that number as the combo index.
                Settings.RegistrySettings.Measurement11 = (cGlobal.ByteMeasurment)Convert.ToInt32(_settings.cMinMeasurment.strMeasurment);
                Settings.RegistrySettings.Measurement12 = (cGlobal.ByteMeasurment)Convert.ToInt32(_settings.cMaxMeasurment.strMeasurment);
                Settings.RegistrySettings.Counter13 = _settings.Height;
                Settings.RegistrySettings.Counter14 = _settings.Width;
                // The value already stored for an empty box was the default entry, so that text is
                // put back into the box.
                if (tbMaxSize.Text == string.Empty)
                {
                    tbMaxSize.Text = StringTable.Get(7642);
                }
                if (txtMinSize.Text == string.Empty)
                {
                    txtMinSize.Text = StringTable.Get(7642);
                }
                // Only a completed save marks the settings as applied; each refusal above clears
                // the flag.
                cGlobal.IsSettingApplied = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53174), this, Ex.Message));
                blnSetValue = false;
            }
            return blnSetValue;
        }
        #endregion

        #region Events

        /// <summary>
        /// Opens the scan tab, expands the expander chosen by ScanType and reloads the scan
        /// controls from storage. The direct handler calls run each Checked handler before its
        /// Unchecked one, so they end with both size boxes and combos disabled. setSettingHTML then
        /// loads the saved flags, and the inputs whose limit is checked are enabled again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExpScanOptions_Expanded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ScanType == StringTable.Get(7642))
                {
                    tbctrlMain.SelectedIndex = 1;
                    ExpScanMethods.IsExpanded = true;
                    ExpScanOptions.IsExpanded = false;
                }

                if (ScanType == StringTable.Get(11752))
                {
                    tbctrlMain.SelectedIndex = 1;
                    ExpScanOptions.IsExpanded = true;
                    ExpScanMethods.IsExpanded = false;
                }

                // Called only for their side effects on control state; none of them reads the null
                // arguments.
                chkMinSize_Checked(null, null);
                chkMaxSize_Checked(null, null);
                chkMaxSize_Checked1(null, null);
                chkMinSize_Unchecked(null, null);
                chkMaxSize_Unchecked(null, null);
                chkMaxSize_Unchecked1(null, null);
                // Unsaved scan edits are replaced by the stored values each time the expander
                // opens.
                setSettingHTML();

                if (chkMinSize.IsChecked == true)
                {
                    txtMinSize.IsEnabled = true;
                    cboMinSize.IsEnabled = true;
                }
                if (chkMaxSize.IsChecked == true)
                {
                    tbMaxSize.IsEnabled = true;
                    cboMaxSize.IsEnabled = true;
                }
                // Disabled last, since the handler calls above enabled it and nothing has been
                // edited yet.
                btnApply.IsEnabled = false;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(50606), this, Ex.Message));
            }
        }

        /// <summary>
        /// Runs the action on the application dispatcher and waits for it; from the UI thread it
        /// runs at once. Exceptions from the action come back through Invoke and are logged here,
        /// so a caller cannot tell a failed action from a finished one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UiInvoke(Action a)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(a);
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(StringTable.Get(53232) + Ex.Message);
            }
        }

        #region Template CheckBox Events

        /// <summary>
        /// Empty; checking or unchecking a template item has no effect in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListItemCheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListItemCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Button Events


        /// <summary>
        /// Closes the window; this handler saves nothing, so edits not applied are dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53286), this, Ex.Message));
            }
        }

        /// <summary>
        /// Restores both tabs at once: general defaults are applied and saved, then scan defaults
        /// are saved through ResetSetting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RestoreGeneralDefaults();
                ResetSetting();
                CloseMessageBoxes();
                // Shown even when one of the restore steps only logged an error.
                WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53350)), cGlobal.DATA_DIR_APP_NAME, MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                CloseMessageBoxes();
                // Disabled because the stored values now match the boxes.
                this.btnApply.IsEnabled = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53406), this, ex.Message));
            }
        }

        #region Gernal Settings Approach

        #region scheduler
        /// <summary>
        /// Registers a one-shot scheduled task that starts this executable with NLtaskname as its
        /// argument. The task is named and described as the schedule prefix plus NLFilename, the
        /// same name DeleteScheduleTask builds. It runs with the interactive user's token, and at
        /// the highest run level on OS versions above major version 5. When
        /// cTaskScheduler.CreateSchedule returns false nothing is registered; failures are only
        /// logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateNagScheduleTask(String NLtaskname, String NLFilename)
        {
            TaskService ts = new TaskService();
            string tmpstr = String.Empty;
            try
            {
                tmpstr = cGlobal.GetScheduleTaskPrefix() + NLFilename;
                // Copies dtNagDateTime down to whole seconds: 10:15:30.750 becomes 10:15:30.
                DateTime timePicker = new DateTime(dtNagDateTime.Year, dtNagDateTime.Month, dtNagDateTime.Day, dtNagDateTime.Hour, dtNagDateTime.Minute, dtNagDateTime.Second);

                // Create a new task definition and assign properties
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Author = System.Environment.UserName;
                td.RegistrationInfo.Description = tmpstr;

                td.Principal.LogonType = TaskLogonType.InteractiveToken;

                // Vista or higher - use highest privileges
                if (System.Environment.OSVersion.Version.Major > 5)
                    td.Principal.RunLevel = TaskRunLevel.Highest;

                PhotoRecoveryWPF.DataClasses.Helper.cTaskScheduler objTsk = new PhotoRecoveryWPF.DataClasses.Helper.cTaskScheduler();
                // A static field on cTaskScheduler, so it must be set before CreateSchedule runs
                // and is shared with any other user of that class.
                cTaskScheduler.timePicker = timePicker;

                // A single one-time trigger at the chosen time; b_Once marks it as run-once.
                cTaskScheduler.TriggerSettings tsDaily = new cTaskScheduler.TriggerSettings();
                tsDaily.OneTimeOnly.Active = true;
                tsDaily.OneTimeOnly.Date = timePicker;

                tsDaily.b_Once = true;


                // Both arguments are passed by ref, so CreateSchedule works on this same
                // definition.
                if (objTsk.CreateSchedule(ref tsDaily, ref td))
                {
                    String NLExePath = System.Windows.Forms.Application.ExecutablePath;

                    String NLArgument = NLtaskname;

                    // The action is added only after CreateSchedule succeeds, just before
                    // registration.
                    td.Actions.Add(new ExecAction(NLExePath, NLArgument, null));

                    ts.RootFolder.RegisterTaskDefinition(tmpstr, td);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(10940), this, ex.Message));
            }
        }
        /// <summary>
        /// Removes the task named by the schedule prefix plus NLScheduleName, which matches the
        /// name CreateNagScheduleTask registers. Errors are only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteScheduleTask(String NLScheduleName)
        {
            try
            {
                PhotoRecoveryWPF.DataClasses.Helper.cTaskScheduler objTsk = new PhotoRecoveryWPF.DataClasses.Helper.cTaskScheduler();
                string ScheduleName = cGlobal.GetScheduleTaskPrefix() + NLScheduleName;
                objTsk.DeleteSchedule(ScheduleName);
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(10998), this, Ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// Reads the boxes into cGlobal.oScanSettings, copies the registry language into it, and
        /// rebuilds startup and reminder-task state for the four combinations of AutoLaunch and
        /// AutoTrayNags. Both on: add the startup entry, delete the reminder task, then create one
        /// when no task named cGlobal.TrayNagTaskName exists. Launch only: remove the other entries
        /// and the task, then re-add the startup entry. Reminders only: remove both startup entries
        /// and create a task when none exists. Neither: remove everything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyGeneralSettings()
        {
            try
            {
                // Must run first: the branches below test the values it copies from the boxes.
                UiInvoke(ReadGeneralCheckBoxes);

                // Stores the language already in the registry; a new list selection is saved later
                // by ApplyLanguageSelection.
                cLanguageSettings _settings = new cLanguageSettings();
                _settings.GetLanguageFromRegistry();

                cGlobal.oScanSettings.LanguageID = _settings.LanguageID;
                cGlobal.oScanSettings.LanguageCode = _settings.LanguageCode;
                cGlobal.oScanSettings.LanguagePref = _settings.LanguageID;

                if (cGlobal.oScanSettings.AutoLaunch && cGlobal.oScanSettings.AutoTrayNags)
                {
                    cGlobal.oScanSettings.AddInStartupList();
                    DeleteScheduleTask(StringTable.Get(2100));
                    // Task names are compared case-insensitively with ToLower, and a new reminder
                    // task is created only when none with that name is in the root folder.
                    if (new TaskService().RootFolder.Tasks.Count(t => t.Name.ToLower() == cGlobal.TrayNagTaskName.ToLower()) == 0)
                    {
                        dtNagDateTime = DateTime.Now;
                        // GetTrayNagCount is converted to int. Below 3 the first interval and the
                        // StringTable.Get(11214) argument are used; from 3 on, the regular
                        // interval and the StringTable.Get(1972) argument. For example, a count of
                        // 2 schedules the task cGlobal.NagFirstIntervalMinutes from now.
                        if (Convert.ToInt32(cGlobal.GetTrayNagCount()) < 3)
                        {
                            dtNagDateTime = DateTime.Now.AddMinutes(cGlobal.NagFirstIntervalMinutes);
                            CreateNagScheduleTask(StringTable.Get(11214), StringTable.Get(2100));
                        }
                        else
                        {
                            dtNagDateTime = DateTime.Now.AddMinutes(cGlobal.NagIntervalMinutes);
                            CreateNagScheduleTask(StringTable.Get(1972), StringTable.Get(2100));
                        }
                    }
                }
                else if (cGlobal.oScanSettings.AutoLaunch)
                {
                    // The other entries and the task are removed before AddInStartupList, so only
                    // the plain startup entry remains.
                    cGlobal.oScanSettings.RemoveTrayNagFromStartupList();
                    DeleteScheduleTask(StringTable.Get(2100));
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.ProductCode);
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.TrayNagScheduleName);
                    cGlobal.oScanSettings.AddInStartupList();
                }
                else if (cGlobal.oScanSettings.AutoTrayNags)
                {
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.ProductCode);
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.TrayNagScheduleName);
                    // Same name test as in the first branch, so an existing reminder task is kept
                    // rather than replaced.
                    if (new TaskService().RootFolder.Tasks.Count(t => t.Name.ToLower() == cGlobal.TrayNagTaskName.ToLower()) == 0)
                    {
                        if (Convert.ToInt32(cGlobal.GetTrayNagCount()) < 3)
                        {
                            dtNagDateTime = DateTime.Now.AddMinutes(cGlobal.NagFirstIntervalMinutes);
                            CreateNagScheduleTask(StringTable.Get(11214), StringTable.Get(2100));
                        }
                        else
                        {
                            dtNagDateTime = DateTime.Now.AddMinutes(cGlobal.NagIntervalMinutes);
                            CreateNagScheduleTask(StringTable.Get(1972), StringTable.Get(2100));
                        }
                    }
                }
                else
                {
                    // With both options off, every startup entry and the reminder task are
                    // removed.
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.ProductCode);
                    cGlobal.oScanSettings.RemoveFromStartupList(cGlobal.TrayNagScheduleName);
                    cGlobal.oScanSettings.RemoveTrayNagFromStartupList();
                    DeleteScheduleTask(StringTable.Get(2100));
                }
                // Saved after the startup and task changes whichever branch ran; an exception in
                // any earlier step skips the save.
                cGlobal.oScanSettings.SaveGeneralSettings();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53474), this, ex.Message));
            }
        }

        /// <summary>
        /// Runs ApplyLanguageSelection on the UI thread; a confirmed change never comes back here
        /// because the process exits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLanguage()
        {
            try
            {
                UiInvoke(ApplyLanguageSelection);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53564), this, ex.Message));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyGeneralTab()
        {
            try
            {
                // General settings are saved before the language step because a confirmed language
                // change exits the process, and nothing after it runs.
                ApplyGeneralSettings();
                ApplyLanguage();
                // Copies the exit-on-close box once more after the language step.
                UiInvoke(ReadExitOnClose);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53642), this, ex.Message));
            }
        }

        /// <summary>
        /// Default box states used by RestoreGeneralDefaults: auto-start, auto-scan and
        /// exit-on-close checked, and AutoTrayNags checked only for an unregistered or expired
        /// product.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultGeneralCheckBoxes()
        {
            chkGenAutoStart.IsChecked = true;
            chkGenAutoScan.IsChecked = true;
            if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
            {
                chkAutoNags.IsChecked = true;
                chkExitonClose.IsChecked = true;
                return;
            }
            chkAutoNags.IsChecked = false;
            chkExitonClose.IsChecked = true;
        }

        /// <summary>
        /// Convert.ToBoolean maps a null IsChecked to false, so an indeterminate box counts as
        /// unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadGeneralCheckBoxes()
        {
            cGlobal.oScanSettings.AutoScan = Convert.ToBoolean(chkGenAutoScan.IsChecked);
            cGlobal.oScanSettings.AutoLaunch = Convert.ToBoolean(chkGenAutoStart.IsChecked);
            cGlobal.oScanSettings.ExitOnClose = Convert.ToBoolean(chkExitonClose.IsChecked);
            cGlobal.oScanSettings.AutoTrayNags = Convert.ToBoolean(chkAutoNags.IsChecked);
        }

        /// <summary>
        /// Compares the selected list item with the active language by numeric ID. A different
        /// choice asks the user. On Yes the new language becomes current, goes into the shared
        /// settings and the registry, the string cache is cleared, a value is written through two
        /// registry helpers, and a new instance starts before this one exits. On No the list
        /// reverts. The same language just saves the general settings. With nothing selected,
        /// reading LangIdentifier throws and UiInvoke logs it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLanguageSelection()
        {
            LanguageItem selectedLanguage = (LanguageItem)lstwithimg.SelectedValue;
            if (Convert.ToInt32(selectedLanguage.LangIdentifier) != (int)cLanguageSettings.CurrentLangSettings.LangIdentifier)
            {
                CloseMessageBoxes();
                if (WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(55232)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.YesNo, WpfMessageBox.MessageBoxImage.Question, false, "") == MessageBoxResult.Yes)
                {
                    cLanguageSettings.CurrentLangSettings.LanguagePref = Convert.ToInt32(selectedLanguage.LangIdentifier);
                    // Reads LanguageDetails and LanguagePref from the current object before
                    // replacing it with the matching entry; First throws when no entry has that
                    // ID.
                    cLanguageSettings.CurrentLangSettings = cLanguageSettings.CurrentLangSettings.LanguageDetails.Where(x => (int)x.LangIdentifier == cLanguageSettings.CurrentLangSettings.LanguagePref).First();
                    cLanguageSettings.CurrentLangSettings.LanguageCode = cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower();
                    cLanguageSettings.CurrentLangSettings.LanguageID = (int)cLanguageSettings.CurrentLangSettings.LangIdentifier;
                    // The settings keep the new language too, so every store holds the same code.
                    cGlobal.oScanSettings.LanguageCode = cLanguageSettings.CurrentLangSettings.LanguageCode;
                    // Sets both LanguageID and LanguagePref on the shared settings from one value.
                    cGlobal.oScanSettings.LanguageID = cGlobal.oScanSettings.LanguagePref = cLanguageSettings.CurrentLangSettings.LanguageID;
                    cGlobal.oScanSettings.SaveGeneralSettings();
                    cLanguageSettings.CurrentLangSettings.SetLanguageInRegistry();
                    // Cleared so no string cached in the old language is reused.
                    cGlobal.LanguageStringCache.Clear();
                    cGlobal.SetUserAppDataRegistryValue(StringTable.Get(45654), 1, RegistryValueKind.DWord);
                    cProgramVariableMethods.SetUserAppDataRegistryValue(StringTable.Get(45654), 1, RegistryValueKind.DWord);
                    // The new process is started before Application.Exit and Environment.Exit end
                    // this one, so the return after them is never reached.
                    Process.Start(System.Windows.Forms.Application.ExecutablePath);
                    System.Windows.Forms.Application.Exit();
                    Environment.Exit(1);
                    return;
                }
                // Declining puts the list back on the active language, so the selection again
                // matches what is in effect.
                SelectCurrentLanguage();
                return;
            }
            cGlobal.oScanSettings.SaveGeneralSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadExitOnClose()
        {
            cGlobal.oScanSettings.ExitOnClose = Convert.ToBoolean(chkExitonClose.IsChecked);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseMessageBoxes()
        {
            try
            {
                // Closes every open WpfMessageBox window. Callers run it before showing a new box
                // so only one message is up at a time.
                foreach (Window window in Application.Current.Windows)
                {
                    if (window is WpfMessageBox)
                    {
                        window.Close();
                    }
                }

            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53720), this, Ex.Message));
            }
        }

        /// <summary>
        /// apply Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Apply acts on the selected tab only: index 0 saves the general tab, index 1
            // validates and saves the scan tab. The button is disabled first and stays disabled
            // after a refusal until an edit handler turns it back on.
            try
            {
                this.btnApply.IsEnabled = false;
                if (tbctrlMain.SelectedIndex == 0)
                {
                    // Cleared here and not set again on this path, so after a general-tab apply
                    // the flag is false.
                    cGlobal.IsSettingApplied = false;
                    ApplyGeneralTab();
                    CloseMessageBoxes();
                    // Shown even if ApplyGeneralTab only logged an exception.
                    WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53794)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                    CloseMessageBoxes();
                }
                else if (tbctrlMain.SelectedIndex == 1)
                {
                    // At least one format group must be checked. An indeterminate box is not ==
                    // false, so it counts as checked here.
                    if (chkScanCommon.IsChecked == false && chkScanModern.IsChecked == false && chkScanRare.IsChecked == false && chkScanRaw.IsChecked == false)
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53856)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        this.btnApply.IsEnabled = false;
                        return;
                    }

                    // setSettings shows its own message when it refuses a value, so nothing more
                    // is shown when it returns false.
                    if (setSettings())
                    {
                        CloseMessageBoxes();
                        WpfMessageBox.Show(this, cResourceManager.LoadString(StringTable.Get(53794)), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk, false, "");
                        CloseMessageBoxes();
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53934), this, ex.Message));
            }
        }

        #endregion

        #endregion

        #region Selection Change Events
        /// <summary>
        /// Empty; switching tabs neither saves nor discards edits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbctrlMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// Choosing a language only enables Apply; the change takes effect through
        /// ApplyLanguageSelection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lstwithimg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(53998), this, Ex.Message));
            }
        }
        #endregion

        #region Expander Methods

        /// <summary>
        /// Enabling auto-start makes auto-scan selectable again. Together with
        /// chkGenAutoScan_Checked and chkGenAutoStart_Unchecked this keeps auto-scan on only
        /// together with auto-start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkGenAutoStart_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.chkGenAutoScan.IsEnabled = true;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(54088), this, Ex.Message));
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkExitonClose_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-checks the box, which is already checked when the Checked event raises this
                // handler.
                this.chkExitonClose.IsChecked = true;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            { cUtils.WriteToFile(strFormName + StringTable.Get(54170) + Ex.Message); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkGenAutoScan_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking auto-scan also checks auto-start.
                this.chkGenAutoStart.IsChecked = true;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54230) + Ex.Message);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkGenAutoStart_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing auto-start clears and disables auto-scan as well.
                this.chkGenAutoScan.IsChecked = false;
                this.chkGenAutoScan.IsEnabled = false;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54342) + Ex.Message);
            }
        }

        /// <summary>
        /// Shared Unchecked handler for general options; it only enables Apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GeneralOption_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(54408), this, Ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkAutoNags_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same pattern as the exit-on-close handler: re-checks the box and enables Apply.
                this.chkAutoNags.IsChecked = true;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54484) + Ex.Message);
            }
        }

        /// <summary>
        /// Enables the minimum-size inputs; their values are still checked and saved only by
        /// setSettings on Apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMinSize_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                cboMinSize.IsEnabled = true;
                txtMinSize.IsEnabled = true;
                btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54538) + Ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMinSize_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disables the inputs but keeps their text; setSettings resets an unchecked
                // limit's text when it saves.
                cboMinSize.IsEnabled = false;
                txtMinSize.IsEnabled = false;
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54590) + Ex.Message);
            }
        }
        /// <summary>
        /// The maximum-size box has two handler pairs. These only enable Apply, while
        /// chkMaxSize_Checked1 and chkMaxSize_Unchecked1 also toggle the maximum-size inputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMaxSize_Unchecked(object sender, RoutedEventArgs e)
        {
            btnApply.IsEnabled = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMaxSize_Checked(object sender, RoutedEventArgs e)
        {
            btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMaxSize_Checked1(object sender, RoutedEventArgs e)
        {
            try
            {
                cboMaxSize.IsEnabled = true;
                tbMaxSize.IsEnabled = true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(54646), this, ex.Message));
            }
            // Outside the try, so Apply is enabled even if enabling the inputs failed.
            btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkMaxSize_Unchecked1(object sender, RoutedEventArgs e)
        {

            try
            {
                cboMaxSize.IsEnabled = false;
                tbMaxSize.IsEnabled = false;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(54718), this, ex.Message));
            }
            btnApply.IsEnabled = true;
        }

        #endregion

        #region Textbox Methods
        /// <summary>
        /// Text-input filter: when the string-table pattern matches the typed text, the input is
        /// marked handled and is not inserted. Apply is enabled even for rejected input, and
        /// setSettings still catches non-numeric text on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void numberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
                // The Regex is built anew on every keystroke from the string-table pattern.
                Regex _regex = new Regex(StringTable.Get(54794));
                e.Handled = _regex.IsMatch(e.Text);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(54812), this, ex.Message));
            }
        }
        #endregion

        #region Scan Option CheckBox Events

        /// <summary>
        /// The format handlers only enable Apply; the rule that at least one group is checked is
        /// enforced in btnApply_Click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanCommon_Checked(object sender, RoutedEventArgs e)
        {
            try
            {

                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54894) + Ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanRaw_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(54952) + Ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanModern_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(strFormName + StringTable.Get(55004) + Ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanCommon_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanRaw_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkScanModern_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btnApply.IsEnabled = true;
        }
        #endregion

        #region Size Unit Events

        /// <summary>
        /// Maps a unit label, lowercased, to one of three unit tags. Any other text falls back to
        /// the StringTable.Get(7258) tag, the same as the first label. A null label throws, and the
        /// method logs and returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetMeasurementTag(String NLString)
        {
            String GotValue = String.Empty;
            try
            {
                String unitName = NLString.ToLower();
                if (unitName == StringTable.Get(44086))
                {
                    GotValue = StringTable.Get(7258);
                }
                else if (unitName == StringTable.Get(55062))
                {
                    GotValue = StringTable.Get(7642);
                }
                else if (unitName == StringTable.Get(55070))
                {
                    GotValue = StringTable.Get(11752);
                }
                else
                {
                    GotValue = StringTable.Get(7258);
                }
            }
            catch (Exception Ex)
            {
                cUtils.WriteToFile(string.Format(StringTable.Get(55078), this, Ex.Message));
            }
            // Empty only after an exception; every branch of the try sets a tag.
            return GotValue;
        }

        /// <summary>
        /// Only enables Apply; the unit itself is read from the selected item when setSettings
        /// runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboMinSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboMaxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.btnApply.IsEnabled = true;
        }

        /// <summary>
        /// Stores the tag for the chosen label on the combo. setSettings replaces cboMinSize.Tag
        /// with the selected item's own Tag before reading it, so this value only lasts until the
        /// next save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboMinSize_Selected(object sender, RoutedEventArgs e)
        {
            cboMinSize.Tag = GetMeasurementTag((e.Source as ComboBoxItem).Content.ToString());
            btnApply.IsEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cboMaxSize_Selected(object sender, RoutedEventArgs e)
        {
            cboMaxSize.Tag = GetMeasurementTag((e.Source as ComboBoxItem).Content.ToString());
            btnApply.IsEnabled = true;
        }

        #endregion

        #region Dispose Method

        /// <summary>
        /// Releases nothing. Dispose only suppresses finalization and does not close the window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion
        /// <summary>
        /// Arrow keys step the minimum size. Up adds 1, and Down subtracts 1 only while the result
        /// stays above 0, so 2 goes to 1 and 1 stays 1. Text that does not parse as an Int32,
        /// including values above Int32.MaxValue that setSettings would accept as UInt64, is
        /// ignored with no log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGrid_KeyDownDataGrid(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                this.btnApply.IsEnabled = true;
                if (!string.IsNullOrEmpty(txtMinSize.Text))
                {
                    int r = Convert.ToInt32(txtMinSize.Text);
                    // A box reading 0 is set to the default entry; the step below still uses the
                    // parsed 0, so Up then shows 1.
                    if (r == 0)
                    {
                        txtMinSize.Text = StringTable.Get(7642);
                    }
                    if (e.Key == Key.Up)
                    {
                        txtMinSize.Text = (r + 1).ToString();
                    }
                    else if (e.Key == Key.Down && r - 1 > 0)
                    {
                        txtMinSize.Text = (r - 1).ToString();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same stepping for the maximum box, except that Apply is enabled only when the box is not
        /// empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGrid_KeyDownDataGrid1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(tbMaxSize.Text))
                {
                    this.btnApply.IsEnabled = true;
                    int r = Convert.ToInt32(tbMaxSize.Text);
                    if (r == 0)
                    {
                        tbMaxSize.Text = StringTable.Get(7642);
                    }
                    if (e.Key == Key.Up)
                    {
                        tbMaxSize.Text = (r + 1).ToString();
                    }
                    else if (e.Key == Key.Down && r - 1 > 0)
                    {
                        tbMaxSize.Text = (r - 1).ToString();
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        #endregion

        #endregion
    }
}
