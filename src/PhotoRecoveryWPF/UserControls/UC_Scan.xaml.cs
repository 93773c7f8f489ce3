/*
 * Scan progress screen. When it loads, it fills its labels, the stop button and the hyperlink with
 * localized strings, and a left click anywhere on it activates the main window. Each step catches
 * its own exceptions and writes them to the log file, so a failure leaves the text unset instead
 * of breaking the screen.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.UserControls
{
    public partial class UC_Scan : UserControl
    {
        #region Gloabl Declare
        /// <summary>
        /// Prefix for log messages from AssignLanguage and the Loaded handler.
        /// </summary>
        string CLASS_NAME = "UC_Scan.";
        #endregion

        #region Constructor
        public UC_Scan()
        {
            try
            {
                //Initialize Window Component
                InitializeComponent();
            }
            catch (Exception ex_generic)
            {
                DataClasses.Helper.cUtils.WriteToFile(String.Format("X changed from {0} to {1}", this, ex_generic.Message));
            }

        }

        #endregion

        #region Method
        void AssignLanguage()
        {
            try
            {
                //Photo scanned
                this.tbTotalPhotoScanned.Text = cResourceManager.LoadString("TotalPhotosScan");
                this.tbDeletedPhoto.Text = cResourceManager.LoadString("DeletedPhotosScan");
                // The heading joins the current scanType's text, a space and the localized
                // Scanning word, so it is read at load time and does not update if scanType
                // changes later.
                this.tbScanninginprogress.Text = cProgramVariableMethods.scanType.ToString() + " " + cResourceManager.LoadString("Scanning");
                this.tbPleaseWait.Text = cResourceManager.LoadString("PleaseWait");
                // The button and the hyperlink below use the same stop string key.
                this.btnStop.Content = cResourceManager.LoadString("taskbarmenu_title_stop");
                this.tbTotalTimElipse.Text = cResourceManager.LoadString("TotalElapsed");
                // The inlines are cleared before adding because Loaded can fire again when the
                // control re-enters the visual tree, and appending each time would repeat the stop
                // text.
                this.hyperlink1.Inlines.Clear();
                this.hyperlink1.Inlines.Add(cResourceManager.LoadString("taskbarmenu_title_stop"));
            }
            catch (Exception ex_generic)
            {
                DataClasses.Helper.cUtils.WriteToFile("Exception " + CLASS_NAME + ex_generic.Message);
            }
        }
        #endregion

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Assign language
                AssignLanguage();
            }
            catch (Exception ex_generic)
            {
                DataClasses.Helper.cUtils.WriteToFile("Exception " + CLASS_NAME + ex_generic.Message);
            }
        }

        /// <summary>
        /// Bring the main window to focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // Only the left button activates the main window; other buttons are ignored.
                    if (e.ChangedButton == MouseButton.Left)
                    {
                        //Handle Main window (Bring to focus)
                        MainWindow.MainWindowReference.Activate();
                    }
                }
            }
            catch (Exception ex_Addr)
            {
                DataClasses.Helper.cUtils.WriteToFile(String.Format("X changed from {0} to {1}", this, ex_Addr.Message));
            }
        }

        #endregion
    }
}
