/*
 * Lets the user choose a destination folder and then either starts photo recovery or shows a
 * purchase dialog, with all captions loaded as localized strings. The constructor builds the XAML
 * tree and then fills the captions. The recovery click checks three things in order: the location
 * text box, the shared checked image list in cGlobal, and the registration state. If all pass, it
 * hands the folder to the main window's recovery worker. A separate public check switches between
 * two layouts, depending on whether a file exists under Program Files. The Home and Recover More
 * buttons switch the main window's tabs, and most failures are written to the log instead of being
 * raised.
 */
using PhotoRecovery.Forms;
using PhotoRecoveryWPF;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.UserControls;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Resources;
using Microsoft.Win32.TaskScheduler;
using PhotoRecoveryWPF.CustomizedControl;


namespace PhotoRecovery.UserControls
{
    /// <summary>
    /// Interaction logic for ucRecovery.xaml
    /// </summary>
    public partial class ucRecovery : UserControl
    {
        /// <summary>
        /// SetRecover must follow InitializeComponent, because the named elements it writes to
        /// exist only after that call. An exception from either call is logged under the same
        /// "Failed to set language" message, and the control may then be only partly set up.
        /// </summary>
        public ucRecovery()
        {
            try
            {
                InitializeComponent();
                SetRecover();

                // The footer of the embedded download animation gets a fixed top offset. This only
                // works after InitializeComponent has created that child.
                this.downloadAnimation.footer.Margin = new Thickness(0, 132, 0, 0);
            }

            catch(Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to set language :: {0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Assigns localized text to each caption by resource key. Several controls share a key
        /// (txtPhotoRecover, txtRecoverPhoto, txtRecoveredat and txtOpenfolder each appear twice).
        /// Because one try wraps every assignment, a failure partway leaves the later captions at
        /// their XAML values.
        /// </summary>
        void SetRecover()
        {
            try
            {
                this.tbRecoverCaption.Text = cResourceManager.LoadString("txtRecovery");
                this.tbBrowserLocation.Text = cResourceManager.LoadString("txtBrowsetorecoverpath");
                this.btnBrowse.Content = cResourceManager.LoadString("txtBrowse");
                this.tbMessage.Text = cResourceManager.LoadString("txtRecovermsg");
                this.CongoMsg.Text = cResourceManager.LoadString("txtCongoRecovermsg");
                this.PhotoRecoerMsg.Text = cResourceManager.LoadString("txtPhotoRecover");
                this.tbTotl_Photo.Text = cResourceManager.LoadString("txtPhotoRecover");
                this.Totl_Photo.Text = cResourceManager.LoadString("txtRecoverPhoto");
                this.tbPhotoRecoerMsg.Text = cResourceManager.LoadString("txtRecoverPhoto");
                this.btnHome.Content = cResourceManager.LoadString("txtHome");
                this.btnRecoverMore.Content = cResourceManager.LoadString("txtRecoverMore");
                this.tbTotl_PhotoRecoverd.Text = cResourceManager.LoadString("txtPhotoRecovered");
                this.tbRecoveredat.Text = cResourceManager.LoadString("txtRecoveredat");
                this.tbRecoveredatDetails.Text = cResourceManager.LoadString("txtRecoveredat");
                this.btnOpenFolderpath.Content = cResourceManager.LoadString("txtOpenfolder");
                // This element takes its text through Inlines, so the old run is cleared first.
                // Without the Clear, each call would append another copy of the caption.
                this.btnOpenFolderpathDetails.Inlines.Clear();
                this.btnOpenFolderpathDetails.Inlines.Add(cResourceManager.LoadString("txtOpenfolder"));
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to set language :: {0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Joins the Program Files folder and cGlobal.FilesDownload.SoftPath with a backslash. If a
        /// file exists at that path, the footer and main grid are hidden and the no-promotion grid
        /// is shown; otherwise the reverse. Hidden, unlike Collapsed, keeps each element's layout
        /// space reserved.
        /// </summary>
        public void CheckPromotionSoftwareInstallPC()
        {
            try
            {
                string path = string.Format(@"{0}\{1}", cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), cGlobal.FilesDownload.SoftPath);
                if (File.Exists(path))
                {
                    this.ucRecoverFooter.Visibility = Visibility.Hidden;
                    this.gdmainNoPromotion.Visibility = Visibility.Visible;
                    this.gdmain.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.ucRecoverFooter.Visibility = Visibility.Visible;
                    this.gdmainNoPromotion.Visibility = Visibility.Hidden;
                    this.gdmain.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to install software in pc promotion :: {0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Uses the WinForms folder dialog. Only an OK result overwrites the location text, so
        /// Cancel keeps the previously chosen folder.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dlgBrowseImageFolder = new System.Windows.Forms.FolderBrowserDialog();

                if (dlgBrowseImageFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.tbRecoveryLocation.Text = dlgBrowseImageFolder.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to open to select folder dialog ::{0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Perform recovery function call
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecovery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim makes a whitespace-only location count as empty. The method returns here
                // before it reads the image list.
                if(string.IsNullOrEmpty(this.tbRecoveryLocation.Text.Trim()))
                {
                    MessageBox.Show(cResourceManager.LoadString("txtSelectRecoveryLocation"), cGlobal.DATA_DIR_APP_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // A null list and a list with nothing checked show the same prompt, so one message
                // covers both cases.
                if (cGlobal.PRImageList != null)
                {
                    // One checked item is enough to continue; the count only needs to be above
                    // zero.
                    if (cGlobal.PRImageList.Where(m => m.IsChecked).ToList().Count() > 0)
                    {
                        // Only registered, unexpired users start the recovery. Unregistered and expired users
                        // get the purchase dialog instead, with the count and size filled in.
                        if (PhotoRecoveryWPF.cProgramVariableMethods.isRegister && !cGlobal.cRegDetails.IsExpired)
                        {
                            // The destination is handed over through the static MainWindow.nDir
                            // before the recovery worker is started (f_DoRecover, as the Recover
                            // buttons of the results do).
                            MainWindow.nDir = this.tbRecoveryLocation.Text;
                            // If the worker is already running, the click is ignored without any
                            // message.
                            if (!((MainWindow)Application.Current.MainWindow).m_oWorkerRecovery.IsBusy)
                            {
                                ((MainWindow)Application.Current.MainWindow).f_DoRecover();
                            }
                        }
                        else
                        {
                            // This inner block has its own empty catch, so an exception while
                            // building or showing the purchase dialog is not logged by the outer
                            // handler.
                            try
                            {
                                PhotoRecovery.Forms.frmPurchaseNow objFrmPurchesNow = new PhotoRecovery.Forms.frmPurchaseNow();
                                // This branch runs for unregistered users as well as expired ones.
                                // The expiry check only chooses which message and note are shown.
                                if (cGlobal.cRegDetails.IsExpired == true)
                                {
                                    objFrmPurchesNow.tbDeletedPhotos.Text = cResourceManager.LoadString("txtexpiredkeypopup");
                                    objFrmPurchesNow.hyperlinkText.Text = cResourceManager.LoadString("txtExpiredNote");
                                }
                                else
                                {
                                    // Builds the message as the count followed by the localized
                                    // suffix. For example, 25 images give "25 " plus the
                                    // txtdeletedphotos text.
                                    objFrmPurchesNow.tbDeletedPhotos.Text = cGlobal.TotalNoofRecoverImage.ToString() + " " + cResourceManager.LoadString("txtdeletedphotos");
                                    objFrmPurchesNow.hyperlinkText.Text = cResourceManager.LoadString("txtHyperlinkMessage");
                                }

                                // The count and size are filled in for both the expired case and
                                // the unregistered case.
                                objFrmPurchesNow.tbtotalPhotos.Text = cGlobal.TotalNoofRecoverImage.ToString();
                                // StrFormatByteSize turns the raw byte total into a readable size
                                // string for display.
                                objFrmPurchesNow.tbtotalSize.Text = cProgramVariableMethods.StrFormatByteSize(cGlobal.TotalNoofRecoverSize);
                                // Setting the owner ties the dialog to the main window.
                                // ApplyEffect runs before ShowDialog, and because ShowDialog
                                // blocks until the dialog closes, ClearEffect runs only after it
                                // is dismissed.
                                objFrmPurchesNow.Owner = (MainWindow)Application.Current.MainWindow;
                                ((MainWindow)Application.Current.MainWindow).ApplyEffect(((MainWindow)Application.Current.MainWindow));
                                objFrmPurchesNow.Activate();
                                objFrmPurchesNow.ShowDialog();
                                ((MainWindow)Application.Current.MainWindow).ClearEffect(((MainWindow)Application.Current.MainWindow));
                                objFrmPurchesNow = null;

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        // The caption comes from the PhotoDetails resource key, not from the
                        // application name used by the empty-location message.
                        System.Windows.MessageBox.Show(cResourceManager.LoadString("txtSelectFolderToReocver"), cResourceManager.LoadString("PhotoDetails"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(cResourceManager.LoadString("txtSelectFolderToReocver"), cResourceManager.LoadString("PhotoDetails"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to perfrom recovery :: {0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Get back on interface
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UiInvoke runs the tab change through the main window's helper, which reaches the
                // tab control via the static MainWindowReference. Index 0 selects the first tab.
                MainWindow.UiInvoke(delegate
                {
                    ((MainWindow)MainWindow.MainWindowReference).MainTabControl.SelectedIndex = 0;
                });
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile(string.Format("Failed to load main interface :: {0} : {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// go to software registration interface
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecoverMore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selects the tab at index 2 (the third tab) of the main window, by the same
                // UiInvoke route as the Home button.
                MainWindow.UiInvoke(delegate
                {
                    ((MainWindow)MainWindow.MainWindowReference).MainTabControl.SelectedIndex = 2;
                });
            }
            catch (Exception exce)
            {
                cUtils.WriteToFile(string.Format("Failed to load purchase now interface :: {0} : {1}", this, exce.Message));
            }
        }

        /// <summary>
        /// Does nothing on load; all setup happens in the constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
