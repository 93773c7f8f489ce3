using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PhotoRecoveryWPF.UserControls
{
    public partial class ucAboutus : UserControl
    {
        /// <summary>
        /// Prefix shared by every log entry written from this control's catch blocks.
        /// </summary>
        string strMsg = "Exception:";
        public ucAboutus()
        {
            // A failure while building the XAML tree is logged rather than rethrown, so the
            // constructor returns even if InitializeComponent throws.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::ucAboutus() " + strMsg + ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // LoadStringsFromIni catches its own exceptions, so a failed lookup there does not
                // stop the margin and version from being set.
                LoadStringsFromIni();
                AbtucFooterreg.pnlUndoPhotos.Margin = new Thickness(0, 1, 0, 0);
                verNumber.Text = cGlobal.GetApplicationVersion();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::UserControl_Loaded() " + strMsg + ex.Message);
            }
        }

        public void LoadStringsFromIni()
        {
            try
            {
                tbCaption.Text = cResourceManager.LoadString("Str_AboutCaption_Line1");
                version.Text = cResourceManager.LoadString("Str_AboutCaption_Ver");
                status.Text = cResourceManager.LoadString("Str_AboutCaption_Status");
                // Only registered and unexpired gives the registered text; every other combination
                // gives the unregistered text here.
                if (cGlobal.cRegDetails.IsRegistered == true && cGlobal.cRegDetails.IsExpired == false)
                {
                    txtStatus.Text = cResourceManager.LoadString("Str_AboutCaption_Registered");
                }
                else
                {
                    txtStatus.Text = cResourceManager.LoadString("Str_AboutCaption_UnRegistered");
                }

                // Expiry is checked after the first choice and overwrites it: with IsRegistered
                // true and IsExpired true, the first branch fails, the unregistered text is set,
                // and then this replaces it with the expired text.
                if (cGlobal.cRegDetails.IsExpired == true)
                {
                    txtStatus.Text = cResourceManager.LoadString("Str_AboutCaption_Expired");
                }
                txtWeb.Text = cResourceManager.LoadString("Str_AboutCaption_Website");
                email.Text = cResourceManager.LoadString("Str_AboutCaption_Email");
                id.Text = cResourceManager.LoadString("Str_AboutCaption_Id");
                aboutText.Text = cResourceManager.LoadString("Str_AboutCaption_Content");
                Warning.Text = cResourceManager.LoadString("Str_AboutCaption_TagWarning");
                warnMsg.Text = cResourceManager.LoadString("Str_AboutCaption_WarningMsg");
                ABOUT_EULALinkText.Text = cResourceManager.LoadString("Str_AboutCaption_EULALinktext");
                ABOUT_PPLinkText.Text = cResourceManager.LoadString("Str_AboutCaption_PPLinkText");
                ABOUT_CancelLinkText.Text = cResourceManager.LoadString("Str_AboutCaption_RefundLinkText");
                ABOUT_InstallInsLinkText.Text = cResourceManager.LoadString("Str_AboutCaption_UninstLinkText");
                Copyright.Text = cGlobal.GetCopyrightDetails();
                // The shown address is the same setting that both click handlers open, so the
                // displayed and launched addresses match.
                WebUrl.Text = cAppSettings.RecoverFormatedWebUrl;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::LoadStringsFromIni() " + strMsg + ex.Message);
            }
        }

        private void imgBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The tab change is queued on the dispatcher at Input priority instead of being
                // made inside the mouse handler, so this catch covers only the queuing and not the
                // later tab change.
                Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                {
                    // Index zero selects the first tab of the main window's tab control.
                    MainWindow.MainWindowReference.MainTabControl.SelectedIndex = 0;
                }), System.Windows.Threading.DispatcherPriority.Input, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::imgBack_MouseLeftButtonDown() " + strMsg + ex.Message);
            }
        }

        private void WebUrl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The URL goes through the shell, which opens the default browser. Failures are
                // only logged.
                Process.Start(new ProcessStartInfo(cAppSettings.RecoverFormatedWebUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::WebUrl_MouseLeftButtonDown() " + strMsg + ex.Message);
            }
        }

        private void ABOUT_InstallInsLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Launches the same configured address through the shell as the web link does, and
                // a failure here is likewise only logged.
                Process.Start(new ProcessStartInfo(cAppSettings.RecoverFormatedWebUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ucAboutus::ABOUT_InstallInsLink_MouseLeftButtonDown() " + strMsg + ex.Message);
            }
        }
    }
}
