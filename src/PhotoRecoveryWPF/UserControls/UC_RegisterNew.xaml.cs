/*
 * Runs a license-activation panel. When the serial box loads, the control fills in its localized
 * labels, and it swaps between a watermark box and the real serial box as focus and text change.
 * ActivateNow checks the key locally first. A key that fails may go through a free-key path or is
 * rejected; a key that passes disables the controls and starts a BackgroundWorker running
 * Worker_DoWork, which checks connectivity, activates online, installs the key and refreshes the
 * main window through UiInvoke. Worker_RunWorkerCompleted then re-enables the controls. The nested
 * HourGlass shows an application-wide wait cursor for the span of a using block, through a static
 * window handle shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32;

using System.Windows.Threading;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper.License;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.DataClasses.FreeTrail;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_RegisterNew.xaml
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class UC_RegisterNew : UserControl
    {
        /// <summary>
        /// This one helper instance does key validation, online activation and install. ActivateNow
        /// uses it on the UI thread and Worker_DoWork uses it on the worker thread.
        /// </summary>
        cArmadilloHelper mArmadilloHelper = new cArmadilloHelper();

        /// <summary>
        /// Wraps mblnRestartAppIfRegSuccess. Worker_DoWork sets it to true on each path where the
        /// key is installed or found not expired, and nothing in this control sets it back to
        /// false.
        /// </summary>
        public bool RestartApplication
        {
            get { return mblnRestartAppIfRegSuccess; }
            set { mblnRestartAppIfRegSuccess = value; }
        }

        /// <summary>
        /// Starts false, so a fresh control reports no restart needed until a registration path
        /// sets it.
        /// </summary>
        bool mblnRestartAppIfRegSuccess = false;

        /// <summary>
        /// Only loads the XAML. The labels are filled later by initializeResources from
        /// txtSerial_Loaded. A failure here is logged, not thrown, so the control can end up
        /// without its named elements.
        /// </summary>
        public UC_RegisterNew()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : UC_RegisterNew : " + ex.Message);
            }
        }

        /// <summary>
        /// Gives each label, description and button caption its localized string by resource key.
        /// It is called from txtSerial_Loaded, so the texts are filled at load time. If one lookup
        /// throws, the catch logs it and every assignment after it is skipped.
        /// </summary>
        private void initializeResources()
        {
            try
            {
                PasteCopied_LinkText.Text = cResourceManager.LoadString("Reg_PasteCopiedLink");
                txtThanks.Text = cResourceManager.LoadString("txtThanks");
                txtUnlockfeature.Text = cResourceManager.LoadString("txtUnlockfeature");

                lblAutoSchedul.Text = cResourceManager.LoadString("lblAutoSchedul");
                lblAutoSchedulDescription.Text = cResourceManager.LoadString("lblAutoSchedulDescription");

                lblUpdate.Text = cResourceManager.LoadString("lblUpdate");
                lblUpdateDescription.Text = cResourceManager.LoadString("lblUpdateDescription");

                lblClick.Text = cResourceManager.LoadString("lblClick");
                lblClickDescription.Text = cResourceManager.LoadString("lblClickDescription");

                lblFrustration.Text = cResourceManager.LoadString("lblFrustration");
                lblFrustrationDescription.Text = cResourceManager.LoadString("lblFrustrationDescription");

                lblCopyPaste.Text = cResourceManager.LoadString("lblCopyPaste");

                lblClickOnActiveNow.Text = cResourceManager.LoadString("lblClickOnActiveNow");
                lblAlreadyHaveKey.Text = cResourceManager.LoadString("lblAlreadyHaveKey");

                btnActivateNow.Content = cResourceManager.LoadString("BtnActivateNow");

                lblRegMoneykBack.Text = cResourceManager.LoadString("lblRegMoneykBack");
                lblRegSurity.Text = cResourceManager.LoadString("lblRegSurity");

                BtnBuyNow.Content = cResourceManager.LoadString("BtnBuyNow");

                tbBenefitsofActivation.Text = cResourceManager.LoadString("tbBenefitsofActivation");

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : UC_RegisterNew : " + ex.Message);
            }
        }

        /// <summary>
        /// to activate the license code.
        /// </summary>
        /// <param name="act_key"></param>
        public void ActivateNow(String act_key)
        {
            try
            {
                // sEmailAddress stays empty and is the value passed to ValidateFreeKey and to the
                // worker. The stored free-email address in sValidatedEmailAddress only decides
                // whether the free-key branch is tried.
                string sEmailAddress = string.Empty;   /// No longer asking the user to enter email address.

                string sValidatedEmailAddress = cGlobal.m_oRegistrySetting.GetFreeEmailAddress();

                // Trimming turns a key of only spaces into an empty string, which is rejected just
                // below. A null act_key would throw here and be logged by the catch, with no
                // message shown.
                string sUserSerialNo = act_key.Trim();
                int intIsValidCodeBasic = 0;
                //do basic validation
                if (String.IsNullOrEmpty(sUserSerialNo))
                {
                    WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("strSerialKeyProvidedIsNotValid"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                    return;
                }
                // The local check runs with an empty email and a false third flag.
                // intIsValidCodeBasic is just a 0/1 record of its result, and only 1 lets the
                // online path start.
                if (mArmadilloHelper.IsValidKey(string.Empty, sUserSerialNo, false))
                {
                    intIsValidCodeBasic = 1;
                }

                // A key that fails the local check never reaches the worker. It is tried as a free
                // key only when a free email is stored and both free-recovery registry values are
                // still 0; in every other case the generic invalid-key message is shown.
                if (intIsValidCodeBasic == 0)
                {
                    String sSoftJailResult = string.Empty;
                    if (!string.IsNullOrEmpty(sValidatedEmailAddress))
                    {
                        if (cGlobal.m_oRegistrySetting.IsFreeCleanDone == 0 && cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover == 0)
                        {
                            sSoftJailResult = string.Empty;
                            // ValidateFreeKey returns the text to show in sSoftJailResult whether
                            // it succeeds or fails; only success goes on to mark the free app
                            // registered.
                            bool blnFreeKeyValidation = FreeAppTrialProtection.ValidateFreeKey(sEmailAddress, sUserSerialNo, out sSoftJailResult);
                            if(blnFreeKeyValidation)
                            {
                                WpfMessageBox.Show(MainWindow.MainWindowReference, sSoftJailResult, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                
                                // Stores 1 as the free-app registered value. The failure branch
                                // below shows the same result text but writes nothing.
                                cGlobal.m_oRegistrySetting.SetFreeAppRegistered(1);
                                return;
                            }
                            WpfMessageBox.Show(MainWindow.MainWindowReference, sSoftJailResult, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                            return;
                        }

                        WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("strSerialKeyProvidedIsNotValid"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                        return;
                    }
                    WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("strSerialKeyProvidedIsNotValid"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                    return;
                }

                //disable buttons and textboxes
                btnActivateNow.IsEnabled = false;
                // The controls are disabled before the worker starts, so a second click cannot
                // start another activation. Worker_RunWorkerCompleted turns them back on whichever
                // path DoWork takes.
                txtSerial.IsEnabled = false;
                BtnBuyNow.IsEnabled = false;

                // A fresh worker is created on each call, and its handlers are attached before
                // RunWorkerAsync so the completion event is not missed.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                // The array order is the contract with Worker_DoWork: index 0 is the email (empty
                // here) and index 1 is the trimmed key.
                if (!worker.IsBusy)
                    worker.RunWorkerAsync(new string[] { sEmailAddress, sUserSerialNo });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : ActivateNow : " + ex.Message);
            }
        }

        /// <summary>
        /// Safe to call from the worker thread because both steps go through UiInvoke, which runs
        /// them synchronously on the application dispatcher. The recovery-scan reset always runs,
        /// while the footer is refreshed only when the global registration details report
        /// registered and not expired.
        /// </summary>
        public void setUIAfterRegistration()
        {
            try
            {
                UiInvoke(new Action(cProgramVariableMethods.ResetRecoveryScaning));

                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    UiInvoke(new Action(MainWindow.MainWindowReference.UpdateFooter));
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : setUIAfterRegistration : " + ex.Message);
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread, so each message box is wrapped in UiInvoke. The integer
        /// result of ActivateOnline picks the branch. On 1, the returned key action decides whether
        /// the key may be installed. On 0, the key is installed locally with no success message.
        /// Any other value ends the method with no message and no state change.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // hWnd stays IntPtr.Zero and is passed to both HourGlass and ActivateOnline. With
                // a zero handle, HourGlass sends no WM_SETCURSOR and only toggles UseWaitCursor.
                // The using block turns the wait cursor off again on every return inside it.
                IntPtr hWnd = IntPtr.Zero;
                using (new HourGlass(ref hWnd))
                {
                    String[] args = (String[])e.Argument;
                    string sValidatedEmailAddress = args[0];
                    string sUserSerialNo = args[1];

                    // The worker repeats the empty-key check because it relies only on its
                    // argument. ActivateNow has already rejected empty keys before starting it.
                    if (string.IsNullOrEmpty(sUserSerialNo))
                    {
                        UiInvoke(delegate
                        {
                            WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("MsgPleaseEnterSerialKeyProvided"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                        });
                        return;
                    }

                    // With no internet connection, no activation is attempted. The user is asked
                    // to connect later, and the completed handler re-enables the controls.
                    if (!cWin32APIs.IsInternetConnected())
                    {
                        UiInvoke(delegate
                        {
                            WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("msgConnectToInternetLater"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                        });
                        return;
                    }

                    // This is only a starting value; ActivateOnline overwrites it through the out
                    // parameter, and it is read only when the result is 1.
                    cEnums.eKeyActionToTake eKeyActionToTake = cEnums.eKeyActionToTake.KEY_RESERVED;

                    int intAreAllPBsSentRegisted = 0;
                    int intAreUpdatesAvailable = 0;
                    int intIsRegistered = mArmadilloHelper.ActivateOnline(sUserSerialNo, hWnd, 33, cEnums.eVerificationTime.Register, out eKeyActionToTake, out intAreAllPBsSentRegisted, out intAreUpdatesAvailable);

                    if (intIsRegistered == 1)
                    {
                        // Only actions the helper allows lead to installing the key. Any other
                        // action is turned into a message by matching its numeric value against
                        // ACTIVATION_MESSAGES.
                        if (mArmadilloHelper.IsKeyAllowedToRegister(eKeyActionToTake))
                        {
                            // Installs with both flags true. On success it sets the restart flag,
                            // shows the success message with the product name filled into the
                            // format string, updates the main window and tracks a NagAfterRegister
                            // Show event.
                            if (mArmadilloHelper.InstallKey(sValidatedEmailAddress, sUserSerialNo, true, true))
                            {
                                RestartApplication = true;

                                UiInvoke(delegate
                                {
                                    WpfMessageBox.Show(MainWindow.MainWindowReference, string.Format(cResourceManager.LoadString("strAppRegisteredMsg"), cGlobal.GetProductNameFromDesc()), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                });
                                setUIAfterRegistration();

                                MainWindow.MainWindowReference.setAfterRegister();
                                MainWindow.MainWindowReference.TrackEvent(MainWindow.Nags.NagAfterRegister.ToString(),MainWindow.AppActions.Show.ToString(), true, true);

                                return;
                            }
                            else
                            {
                                /// Check whether expired
                                cArmadilloHelper akey = new cArmadilloHelper();
                                // A new helper instance does the expiry check. If the install
                                // failed but the license is not expired, the user gets a restart
                                // prompt (captioned with DATA_DIR_APP_NAME and marshalled through
                                // MainWindow.UiInvoke), and 1 is written as a DWORD to the
                                // auto-restart registry value.
                                if (!akey.Expired())
                                {
                                    RestartApplication = true;
                                    MainWindow.UiInvoke(delegate
                                    {
                                        WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("msgRestartApp"), cGlobal.DATA_DIR_APP_NAME, MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                    });
                                    cProgramVariableMethods.SetUserAppDataRegistryValue(cGlobal.strRegistryValueAutoRestartApp, 1, RegistryValueKind.DWord);

                                    setUIAfterRegistration();

                                    return;
                                }
                                else
                                {
                                    // Failed install on an expired license: only the unlock-failed
                                    // message is shown, with no flag or registry change.
                                    UiInvoke(delegate
                                    {
                                        WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("strUnlockFailedExpired"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                    });
                                }


                            }

                            return;

                        }
                        else
                        {
                            // Turns the action into its integer, then into text, then parses that
                            // text as ACTIVATION_MESSAGES, so the two enums are matched by numeric
                            // value. For example, an action with value 5 selects the message
                            // member with value 5. Enum.Parse accepts a numeric string even when
                            // no member has that value, so a gap does not throw.
                            cEnums.ACTIVATION_MESSAGES e1 = (cEnums.ACTIVATION_MESSAGES)Enum.Parse(typeof(cEnums.ACTIVATION_MESSAGES), ((int)eKeyActionToTake).ToString());
                            string sMesgToDisplay = mArmadilloHelper.GetActivationMessege(e1);
                            // For KEY_BAD_EXPIRE_IT, if the helper now reports a registered but
                            // expired license, a restart prompt replaces the mapped message;
                            // otherwise the mapped message is shown.
                            if (eKeyActionToTake == cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT)
                            {
                                if (mArmadilloHelper.IsRegistered() && mArmadilloHelper.Expired())
                                {
                                    UiInvoke(delegate
                                    {
                                        WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("msgRestartApp"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                    });
                                }
                                else
                                {
                                    UiInvoke(delegate
                                    {
                                        WpfMessageBox.Show(MainWindow.MainWindowReference, sMesgToDisplay, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                    });
                                }
                                return;
                            }
                            else
                            {
                                UiInvoke(delegate
                                {
                                    WpfMessageBox.Show(MainWindow.MainWindowReference, sMesgToDisplay, cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                });
                            }
                        }
                    }
                    else if (intIsRegistered == 0)
                    {
                        // Result 0 installs with the last flag false. On success it shows no
                        // message; it only sets the restart flag and refreshes the UI.
                        if (mArmadilloHelper.InstallKey(sValidatedEmailAddress, sUserSerialNo, true, false))
                        {
                            RestartApplication = true;

                            setUIAfterRegistration();

                            return;
                        }
                        else
                        {
                            /// Must be expired now.
                            /// Check whether expired
                            cArmadilloHelper akey = new cArmadilloHelper();
                            // Same expiry fallback as above, but with no restart prompt and no
                            // registry write. On expiry, the product name is appended to the
                            // failure message after a space.
                            if (!akey.Expired())
                            {
                                RestartApplication = true;

                                setUIAfterRegistration();

                                return;
                            }
                            else
                            {
                                UiInvoke(delegate
                                {
                                    WpfMessageBox.Show(MainWindow.MainWindowReference, cResourceManager.LoadString("strUnlockFailedExpired") + " " + cGlobal.GetProductNameFromDesc(), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, WpfMessageBox.MessageBoxImage.Asterisk);
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception in the worker ends up here and is only logged; the completed
                // handler still runs afterwards and re-enables the controls.
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : Worker_DoWork : " + ex.Message);
            }
        }

        /// <summary>
        /// Re-enables the controls that ActivateNow disabled. The worker was started from the UI
        /// thread, so this handler runs there, and Dispatcher.Invoke from that thread executes the
        /// delegate at once.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                UiInvoke(delegate
                {
                    btnActivateNow.IsEnabled = true;
                    btnActivateNow.IsEnabled = true;
                    txtSerial.IsEnabled = true;
                    BtnBuyNow.IsEnabled = true;
                });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : Worker_RunWorkerCompleted : " + ex.Message);
            }
        }

        /// <summary>
        /// Marshals the action synchronously onto the application's dispatcher, so the calling
        /// worker waits until the action finishes and its message boxes stay in order with the
        /// steps after them. Exceptions thrown by the action, or a null Application.Current, are
        /// logged and swallowed, so callers carry on as if it had succeeded.
        /// </summary>
        public static void UiInvoke(Action a)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(a);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : UiInvoke : " + ex.Message);
            }
        }

        /// <summary>
        /// Static, so it is shared by every HourGlass. The handle-taking constructor overwrites it,
        /// and the parameterless one keeps whatever was stored before.
        /// </summary>
        static private IntPtr v_Handle = IntPtr.Zero;
        /// <summary>
        /// A disposable wait-cursor scope: construction turns the cursor on and Dispose turns it
        /// off. Scopes do not nest, because the first Dispose clears the shared flag for all of
        /// them.
        /// </summary>
        public class HourGlass : IDisposable
        {
            /// <summary>
            /// Mirrors the WinForms application-wide UseWaitCursor. Setting the current value does
            /// nothing. A real change also sends WM_SETCURSOR with HTCLIENT to the stored handle,
            /// when it is non-zero, so that window refreshes its cursor right away.
            /// </summary>
            public static Boolean Enabled
            {
                get { return System.Windows.Forms.Application.UseWaitCursor; }
                set
                {
                    if (value == System.Windows.Forms.Application.UseWaitCursor)
                        return;

                    System.Windows.Forms.Application.UseWaitCursor = value; // for all the application

                    if (v_Handle != IntPtr.Zero)
                        HourGlass.SendMessage(v_Handle, 0x0020/*WM_SETCURSOR*/, v_Handle, (IntPtr)0x0001/*HTCLIENT*/);
                }
            }

            [DllImport("User32.dll")]
            private static extern IntPtr SendMessage(IntPtr W_Handle,
                     int Msg, IntPtr W_Param, IntPtr L_Param);

            public HourGlass()
            {
                Enabled = true;
            }
            /// <summary>
            /// The ref handle is only read. It is copied into the static field before Enabled is
            /// set, so the cursor change already targets it.
            /// </summary>
            public HourGlass(ref IntPtr Handle)
            {
                v_Handle = Handle;
                Enabled = true;
            }

            public void Dispose()
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// To validate license number and download the data
        /// </summary>   
        private void btnActivateNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unless the global CountDown equals 59, the click shows the recover-success nag
                // for the current recover image instead of activating. BtnBuyNow_Click applies the
                // same check.
                if (cGlobal.CountDown != 59)
                {
                    MainWindow.MainWindowReference.RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                    return;
                }

                ActivateNow(txtSerial.Text);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : btnActivateNow_Click : " + ex.Message);
            }
        }

        // Paste Copied link
        private void Reg_PasteCopiedLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Replaces the box's contents with the trimmed clipboard text. Non-empty text
                // brings the real box in front of the watermark, while empty text leaves the
                // visibility unchanged. Setting Text also triggers txtSerial_TextChanged, which
                // enables Activate for non-empty text.
                txtSerial.Text = Clipboard.GetText().Trim();
                if (!String.IsNullOrEmpty(txtSerial.Text.Trim()))
                {
                    txtSerial.Visibility = Visibility.Visible;
                    txtSerialWatermarked.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : Reg_PasteCopiedLink_Click : " + ex.Message);
            }
        }

        /// <summary>
        /// Focusing the watermark hides it and moves focus to the real box. txtSerial_LostFocus
        /// reverses this when the box is left empty or holds only whitespace.
        /// </summary>
        private void txtSerialWatermarked_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                txtSerialWatermarked.Visibility = Visibility.Collapsed;
                txtSerial.Visibility = Visibility.Visible;
                txtSerial.Focus();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : txtSerialWatermarked_GotFocus : " + ex.Message);
            }
        }

        #region Watermarked textbox for serial key textbox
        private void txtSerial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(txtSerial.Text.Trim()))
                {
                    txtSerial.Visibility = Visibility.Collapsed;
                    txtSerialWatermarked.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : txtSerial_LostFocus : " + ex.Message);
            }
        }
        #endregion Watermarked textbox for serial key textbox

        private void imgHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the support link through the shell, so the system's default handler for it
                // takes over; a failure to launch is only logged.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(cAppLinks.strLinkSupport) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : imgHelp_MouseDown : " + ex.Message);
            }

        }

        private void txtSerial_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Activate stays enabled only while the box holds a non-whitespace character. For
                // example, "   " trims to empty and disables it.
                if (String.IsNullOrEmpty(txtSerial.Text.Trim()) || txtSerial.Text.Trim().Length == 0)
                {
                    btnActivateNow.IsEnabled = false;
                }
                else
                {
                    btnActivateNow.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : txtSerial_TextChanged : " + ex.Message);
            }
        }

        /// <summary>
        /// When the box loads, it is cleared and the watermark is shown before the localized texts
        /// are filled in. If the box held text, clearing it raises TextChanged, which disables
        /// Activate until a key is entered.
        /// </summary>
        private void txtSerial_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                txtSerial.Text = "";
                txtSerialWatermarked.Visibility = Visibility.Visible;
                txtSerial.Visibility = Visibility.Collapsed;
                initializeResources();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : txtSerial_Loaded : " + ex.Message);
            }
        }

        private void imgBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Queues the switch to main tab index 0 at Render priority, so it runs only after
                // the current mouse handler has returned.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => MainWindow.MainWindowReference.MainTabControl.SelectedIndex = 0), DispatcherPriority.Render, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + this + " : imgBack_MouseLeftButtonDown : " + ex.Message);
            }
        }

        private void BtnBuyNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cGlobal.CountDown != 59)
                {
                    MainWindow.MainWindowReference.RecoverSuccessfullyNagWithEffect(cGlobal.RecoverImageName);
                    return;
                }

                // Opens the full checkout link through the main window, passing null as the second
                // argument.
                MainWindow.MainWindowReference.FireBuyNowOrRenewLink(cGlobal.strLinkGoToCheckOutFull, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error in : " + "UC_RegisterNew" + " : BtnBuyNow_Click : " + ex.Message);
            }
        }
    }
}
