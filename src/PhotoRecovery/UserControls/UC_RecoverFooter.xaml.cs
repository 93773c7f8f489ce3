/*
 * Fills a WPF footer's text blocks with localized strings when the control loads, and opens a
 * download web address when its download button is clicked. Every step catches its own exceptions
 * and writes them to a log file instead of passing them on to the caller.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.Helper;

namespace PhotoRecovery.UserControls
{
    /// <summary>
    /// Interaction logic for UC_RecoverFooter.xaml
    /// </summary>
    public partial class UC_RecoverFooter : UserControl
    {
        #region Variables

        /// <summary>
        /// Set once in the constructor from the runtime type and added to log messages.
        /// </summary>
        string sClassName = string.Empty;

        #endregion

        #region Constructor

        public UC_RecoverFooter()
        {
            this.sClassName = this.GetType().Name;

            try
            {
                // If this throws, the error is only logged, so the named text blocks used later
                // may never be created.
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0},{1}", this, ex.Message));
            }

        }
        #endregion

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called from Loaded so the XAML elements exist before their text is set.
                LoadResourceValues();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("UC_RecoverFooter-UserControl_Loaded failed, " + this.sClassName + ex.Message);
            }
        }

        private void LoadResourceValues()
        {
            try
            {
                // The assignments run in order, so an exception stops the rest while earlier texts
                // keep their new values.
                Disk_Recovery.Text = cResourceManager.LoadString("strDiskRecovery");
                txtRestorefile.Text = cResourceManager.LoadString("strMsgForRestoreFile");
                txtDwnload.Text = cResourceManager.LoadString("strMsgForDownload");
                Recovery_FewClick.Text = cResourceManager.LoadString("strMsgForFewClick");
                Recovery_List1.Text = cResourceManager.LoadString("strMsgForList1");
                Recovery_List2.Text = cResourceManager.LoadString("strMsgForList2");
                Recovery_List3.Text = cResourceManager.LoadString("strMsgForList3");
                Recovery_offer.Text = cResourceManager.LoadString("strMsgForOffer");
                Recovery_Discount.Text = cResourceManager.LoadString("strMsgForDiscount");
            }
            catch (Exception ex)
            {
                // The message names UserControl_Loaded because that handler is this method's only
                // caller.
                cUtils.WriteToFile("UC_RecoverFooter-UserControl_Loaded failed, " + this.sClassName + ex.Message);
            }
        }
        private void DwnBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute set to true hands the address to the shell so it opens in the
                // default handler instead of being run as a program.
                Process.Start(new ProcessStartInfo(cProgramVariableMethods.combineUrlADR(cProgramVariableMethods.sUrlADR, null, null, null, false, false, "DownloadPhotoRecoveryApp")) { UseShellExecute = true });

            }
            catch (Exception ex)
            {
                // A failure is only logged and nothing is shown to the user.
                cUtils.WriteToFile("Could not download file from website:" + ex.Message);
            }
        }
        #endregion
    }
}
