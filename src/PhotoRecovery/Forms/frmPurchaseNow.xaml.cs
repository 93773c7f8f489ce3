/*
 * Shows a purchase prompt whose text comes from the resource manager and whose wording depends on
 * the shared registration state. When the window loads, CheckSize fills every label and chooses
 * renew or upgrade wording from cGlobal.cRegDetails.IsExpired. It also appends a clickable link to
 * the restore label. The button and that link both send a source tag to
 * MainWindow.MainWindowReference, start registration through Reg_Click and close this window.
 * Every handler logs exceptions to file instead of rethrowing them.
 */
using System;
using System.Windows;
using System.Windows.Input;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Documents;

namespace PhotoRecovery.Forms
{
    /// <summary>
    /// Interaction logic for frmPurchaseNow.xaml
    /// </summary>
    public partial class frmPurchaseNow : Window
    {
        /// <summary>
        /// Set to No before InitializeComponent runs, so it holds a defined value even if loading
        /// the XAML fails.
        /// </summary>
        public MessageBoxResult oDialogResult;
        public frmPurchaseNow()
        {
            oDialogResult = MessageBoxResult.No;
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the constructor still returns a window object
                // to the caller.
                cUtils.WriteToFile("frmPurchaseNow() - " + ex.Message);
            }
            
        }

        /// <summary>
        /// Fills the window text from resources and sets the purchase wording. Window_Loaded calls
        /// it, by which point the named controls exist.
        /// </summary>
        private void CheckSize()
        {
            try
            {
                tbPhotosFound.Text = cResourceManager.LoadString("txtPhotosVideosCanRecover");
                tbSize.Text = cResourceManager.LoadString("txtTotalSizeCanBeRecovered");
                // Assigning Text replaces the label's inlines with this resource text, so the
                // space and link added below follow the fresh text rather than piling up on a
                // second call.
                lblPurchaseRestore.Text = cResourceManager.LoadString("txtAlreadyPurchased");
                UpgradeNowtoRecover.Text = cResourceManager.LoadString("txtsYouCanAdditionallo");
                txtClickRecover.Text = cResourceManager.LoadString("txtTipsandTricksGuideFeatu");
                txtAutosche.Text = cResourceManager.LoadString("txtProductTrainingWebsite");
                txtLatestUpdate.Text = cResourceManager.LoadString("txtPerpetualLicenseDesigned");
                txtAvoidFrustrtion.Text = cResourceManager.LoadString("txtProductWelcomeEmailsLori");
                Txt_NoQuestionsAsked.Text = cResourceManager.LoadString("txtnoQuestionsAsked");
                Txt_FullRefund.Text = cResourceManager.LoadString("txtfullRefundTheDate");

                
                // When IsExpired is true, both the button and the link read the renew text;
                // otherwise both read the upgrade text. Both branches hook the same click handler,
                // which checks IsExpired again to choose its tag.
                if (cGlobal.cRegDetails.IsExpired)
                {
                    btnUpgradeNow.Content = cResourceManager.LoadString("txtRenewNow");
                    Hyperlink lblPurchaselink = new Hyperlink(new Run(cResourceManager.LoadString("txtRenewNow")));
                    lblPurchaselink.Click -= lblPurchaselink_Click;
                    lblPurchaselink.Click += lblPurchaselink_Click;

                    // The space keeps the link from running into the label text set above.
                    lblPurchaseRestore.Inlines.Add(" ");
                    lblPurchaseRestore.Inlines.Add(lblPurchaselink);
                }
                else
                {
                    btnUpgradeNow.Content = cResourceManager.LoadString("txtUpgradeNow");
                    Hyperlink lblPurchaselink = new Hyperlink(new Run(cResourceManager.LoadString("txtUpgradeNow")));
                    lblPurchaselink.Click -= lblPurchaselink_Click;
                    lblPurchaselink.Click += lblPurchaselink_Click;

                    lblPurchaseRestore.Inlines.Add(" ");
                    lblPurchaseRestore.Inlines.Add(lblPurchaselink);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - CheckSize() - " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the appended link. It sends a link tag to FireBuyNowOrRenewLink, then starts
        /// registration on the main window before closing this one.
        /// </summary>
        private void lblPurchaselink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cGlobal.cRegDetails.IsExpired)
                {
                    // These tags differ from the ones btnUpgradeNow_Click sends, so
                    // FireBuyNowOrRenewLink receives a different value for a link click than for a
                    // button click.
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Renew_Link_In_Upgrade_Window", null);
                }
                else
                {
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Upgrade_Link_In_Upgrade_Window", null);
                }
                MainWindow.MainWindowReference.Reg_Click(null, null);
                this.Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - lblPurchaselink_Click() - " + ex.Message);
            }
        }

        /// <summary>
        /// Closes on the press; the matching button-up handler below also calls Close.
        /// </summary>
        private void imgClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - imgClose_MouseLeftButtonDown() 1 - " + ex.Message);
            }
        }

        private void imgClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - imgClose_MouseLeftButtonUp() 1 - " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - btnCancel_Click() - " + ex.Message);
            }
        }

        /// <summary>
        /// Window text is filled here rather than in the constructor, so the controls built by
        /// InitializeComponent are in place first.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckSize();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - Window_Loaded() - " + ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as the link, but closes this window before calling Reg_Click, so
        /// registration starts with the prompt already closed.
        /// </summary>
        private void btnUpgradeNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cGlobal.cRegDetails.IsExpired)
                {
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Renew_Button_In_Upgrade_Window", null);
                }
                else
                {
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("Upgrade_Button_In_Upgrade_Window", null);
                }
                this.Close();

                MainWindow.MainWindowReference.Reg_Click(null, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - btnUpgradeNow_Click() - " + ex.Message);
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var s = e.ChangedButton;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - Window_MouseDown() - " + ex.Message);
            }
        }

        private void txtSupport_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute lets the operating system open the address in the default
                // browser. Without it, Process.Start would try to run the string as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://support.photo-recovery.example/help") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("frmPurchaseNow() - txtSupport_MouseDown() - " + ex.Message);
            }
        }
    }
}
