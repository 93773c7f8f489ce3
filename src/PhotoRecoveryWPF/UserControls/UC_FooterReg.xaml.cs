/*
 * Footer control whose recover and undo texts, hyperlink, activation buttons and logo change with
 * the registered and expired flags in cGlobal.cRegDetails. The constructor builds the XAML and
 * applies texts through SetLanguage. Loading calls s_Init, which runs langSetting on the UI thread
 * to set texts again and toggle visibilities. TimeStartForRecoverImages starts a one-second timer
 * for unregistered, unexpired installs; its handler updates the texts through the dispatcher once
 * cGlobal.CountDown reads zero. Errors in each entry point are written through cUtils.WriteToFile
 * instead of being rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Threading;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.Helper;

using Microsoft.Win32;
namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_FooterReg.xaml
    /// </summary>
    public partial class UC_FooterReg : UserControl
    {
        /// <summary>
        /// Prepended to most log messages below; it starts as an empty string, so those messages
        /// begin with just their fixed prefix.
        /// </summary>
        string base64String1 = string.Empty;
        // The footer's register button (ResizeWindow compares its text with the stored validation code).
        internal Button btnRegister { get { return BtnActiveNow; } }
        /// <summary>
        /// UC_FooterReg
        /// </summary>
        public UC_FooterReg()
        {
            // A failure in InitializeComponent or SetLanguage is only logged, so the control can
            // still be created with some texts left unset.
            try
            {

                InitializeComponent();
                // Must follow InitializeComponent, because SetLanguage writes to named elements
                // such as BtnActiveNow that exist only after the XAML is loaded.
                SetLanguage();

            }
            catch (Exception generatedExceptionName)
            {
                cUtils.WriteToFile("userConrols::UC_FooterErrorLog: " + base64String1 + generatedExceptionName.Message);
            }

        }
        /// <summary>
        /// Starts the countdown watcher; registered or expired installs get no timer, so their
        /// footer keeps the texts already set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TimeStartForRecoverImages()
        {
            try
            {
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    // Keeps a copy of the starting countdown in CountDown1 before the timer begins
                    // polling CountDown.
                    cGlobal.CountDown1 = cGlobal.CountDown;
                    // A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
                    // the handler goes through the dispatcher. Each call creates a new timer, and
                    // the handler reaches it only through the event sender.
                    System.Timers.Timer aTimer = new System.Timers.Timer();
                    aTimer.Elapsed += new ElapsedEventHandler(OnTimedEventSaveLogFile);
                    // With Interval 1000 the handler runs every second until it disables the timer
                    // itself.
                    aTimer.Interval = 1000;
                    aTimer.Enabled = true;
                    aTimer.Start();
                }

            }
            catch (Exception ex)
            {

                cUtils.WriteToFile("userConrols::UC_FooterErrorLog: " + base64String1 + ex.Message);
            }
        }
        //For Count time after recover
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimedEventSaveLogFile(object sender, ElapsedEventArgs e)
        {

            try
            {
                // The handler does not decrement CountDown; it waits until it reads zero and
                // leaves the texts alone on every earlier tick.
                if (cGlobal.CountDown == 0)
                {
                    cGlobal.CountDown = 0;
                    // Invoke blocks the timer thread until the UI update has run on the control's
                    // thread, and the timer is disabled inside that callback.
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        if (cGlobal.cRegDetails.IsRegistered)
                        {
                            this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteText");
                            this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterRecoverText");

                        }
                        else
                        {
                            this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterBuyNlinkText");
                            this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteBuyNlinkText");
                            // The expired texts overwrite the unregistered ones set just above.
                            // The recover text gets cGlobal.TotalNoofRecoverImage in its {0}
                            // placeholder, so a count of 12 turns "{0}" into "12".
                            if (cGlobal.cRegDetails.IsExpired)
                            {
                                this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteExpindbuyNLinkText");
                                this.TextRecoverPhotos.Text = String.Format(cResourceManager.LoadString("str_FooterRecoverReActiveText"), cGlobal.TotalNoofRecoverImage);
                            }

                        }
                        //Stop the time here  
                        ((System.Timers.Timer)sender).Enabled = false;
                    }), new object[0]);
                }


            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("userConrols::UC_FooterErrorLog: " + base64String1 + ex.Message);
            }
        }
        // Localizing according to lang property

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLanguage()
        {
            try
            {
                // Runs on BtnActiveNow's dispatcher, so the labels can be set from whichever
                // thread calls this.
                BtnActiveNow.Dispatcher.Invoke(new Action(delegate
                {
                    this.BtnActiveNow.Content = cResourceManager.LoadString("str_titleFooterRegText");

                    // The blocks run in order, and later ones overwrite earlier ones. An expired
                    // install replaces the default button caption with str_BtnActiveNowTryText. A
                    // registered install ends with an empty hyperlink and the delete and recover
                    // texts.
                    if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                    {
                        this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterBuyNlinkText");
                        this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteBuyNlinkText");
                        this.hyperlink1.Inlines.Clear();
                        this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_FooterRegister"));
                    }
                    if (cGlobal.cRegDetails.IsExpired)
                    {
                        this.BtnActiveNow.Content = cResourceManager.LoadString("str_BtnActiveNowTryText");

                        this.hyperlink1.Inlines.Clear();
                        this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_BtnActiveNowTryText"));

                        // Unlike the timer handler, this assigns the string without String.Format,
                        // so no recovered-image count is inserted.
                        this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterRecoverReActiveText");

                        this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteExpindbuyNLinkText");
                    }
                    if (cGlobal.cRegDetails.IsRegistered)
                    {
                        this.hyperlink1.Inlines.Clear();
                    }
                    // The version string from cGlobal.GetApplicationVersion fills the {0}
                    // placeholder of the settings text.
                    tbSetting.Text = String.Format(cResourceManager.LoadString("str_FootertbSettingText"), cGlobal.GetApplicationVersion());
                    if (cGlobal.cRegDetails.IsRegistered)
                    {
                        TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteText");
                        TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterRecoverText");
                    }
                }));

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} SetLanguage: {1}", this, ex.Message));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void s_Init()
        {
            try
            {
                // Invoke runs langSetting synchronously on the UI thread, so a call from a worker
                // thread returns only after the footer is updated.
                this.Dispatcher.Invoke((Action)langSetting);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("userConrols::UC_FooterReg: " + base64String1 + ex.Message);
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void langSetting()
        {
            // Sets the same texts as SetLanguage for each state and also decides which elements
            // are visible.
            if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {
                this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteBuyNlinkText");
                this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterBuyNlinkText");
                this.hyperlink1.Inlines.Clear();
                this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_FooterRegister"));

                this.hyperlink1.Inlines.Clear();
                this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_FooterRegister"));

                this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteBuyNlinkText");
            }
            if (cGlobal.cRegDetails.IsRegistered)
            {
                this.hyperlink1.Inlines.Clear();
                this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteText");
                this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterRecoverText");
            }


            // Because this block comes after the registered block, an install flagged both
            // registered and expired ends with the expired texts.
            if (cGlobal.cRegDetails.IsExpired)
            {
                this.TextRecoverPhotos.Text = cResourceManager.LoadString("str_FooterRecoverReActiveText");
                this.BtnActiveNow.Content = cResourceManager.LoadString("str_BtnActiveNowTryText");
                this.hyperlink1.Inlines.Clear();
                this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_BtnActiveNowTryText"));

                this.hyperlink1.Inlines.Clear();
                this.hyperlink1.Inlines.Add(cResourceManager.LoadString("str_BtnActiveNowTryText"));

                this.TextUndoPhotos.Text = cResourceManager.LoadString("str_FooterDeleteExpindbuyNLinkText");
            }

            // Only a registered, unexpired install shows footerReg and drarotecLogo and hides both
            // activation buttons, returning early. Every other state hides the logo and shows both
            // buttons, and footerReg keeps its current visibility.
            if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {
                hyperlink1.Inlines.Clear();
                this.footerReg.Visibility = Visibility.Visible;
                this.drarotecLogo.Visibility = Visibility.Visible;
                this.BtnActiveNow.Visibility = Visibility.Collapsed;
                this.activateBtn.Visibility = Visibility.Collapsed;



                return;
            }
            else
            {
                this.drarotecLogo.Visibility = Visibility.Collapsed;
                this.BtnActiveNow.Visibility = Visibility.Visible;

                this.activateBtn.Visibility = Visibility.Visible;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnActive_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An unregistered, unexpired install opens the buy link and an expired one opens
                // the renew link. A registered, unexpired install opens neither.
                if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("FooterBuyNow", null);
                }
                if (cGlobal.cRegDetails.IsExpired)
                {
                    MainWindow.MainWindowReference.FireBuyNowOrRenewLink("FooterBuyRenew", null);
                }
                // Runs for every state after any link is opened, passing null for both sender and
                // event arguments.
                MainWindow.MainWindowReference.Reg_Click(null, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("userConrols::UC_FooterReg: " + base64String1 + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refreshes texts and visibilities once the control is in the visual tree, after
                // the constructor has already set the texts once.
                s_Init();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("userConrols::UC_FooterErrorLog: " + base64String1 + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void imgLogo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute lets the shell open the web address in the default browser. With
                // it set to false, Process.Start would try to run the address as a program.
                Process.Start(new ProcessStartInfo("http://www.photovendor.example") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // This handler logs without the base64String1 prefix used elsewhere.
                cUtils.WriteToFile("userConrols::UC_FooterReg: " + ex.Message);
            }
        }
    }
}
