/*
 * Drives the main window's recovery screen from a background recovery run, always by a blocking
 * Dispatcher.Invoke, so the calling worker thread waits until the UI thread has applied each
 * change. AsynUpdateFromLoggedInfoAsync and SetRecoveryLocationAsync both show the progress
 * animation, lock navigation and refresh the current path, percentage and counters while the run
 * is going. UpdateRecoveryView is meant for the end of the run: it either swaps to the result
 * panel with the output folder and totals, or hands off to Unable_To_Recover_Image. The counts
 * come from the TotalRecovered field, cGlobal.TotalNoofRecoverImage and cGlobal.PRImageList, which
 * the recovery code fills.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Data.SQLite;
using System.Windows.Threading;
using Microsoft.Win32.TaskScheduler;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.UserControls;
using System.Threading;
using System.ServiceProcess;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses.lang;
using lang = PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : System.Windows.Window
    {




        #region "Asynchronous Thread"




        /// <summary>
        /// Shows progress from a logged update, with Recover_Photo giving the found count. Despite
        /// the name it blocks: Dispatcher.Invoke returns only after the lambda has run on the UI
        /// thread.
        /// </summary>
        public void AsynUpdateFromLoggedInfoAsync(int Recover_Photo, string sNewPath, int Count)
        {

            this.Dispatcher.Invoke((System.Action)(() =>
            {
                // Keeps the result panel hidden and the animation visible, so a late progress call
                // after results were shown switches the screen back to progress.
                recoveryView.RecoveryResult.Visibility = System.Windows.Visibility.Hidden;
                recoveryView.downloadAnimation.Visibility = System.Windows.Visibility.Visible;
                // Navigation stays locked while recovery runs and is enabled again only in
                // UpdateRecoveryView.
                HomeBtn.IsEnabled = false;
                ResultBtn.IsEnabled = false;
                HelpTabBtn.IsEnabled = false;
                settingTabButton.IsEnabled = false;

                recoveryView.gdmain.Visibility = Visibility.Visible;
                recoveryView.gdmainNoPromotion.Visibility = Visibility.Hidden;

                // Chooses the resource key by count: 0 gives "_txm_noimagefound", 1 formats
                // "_txm_noofimagefound" with "1", and any other value, 7 for example, formats
                // "_txm_noofimagefoundPlural" with "7".
                recoveryView.Number_Photo.Text = Convert.ToString(Recover_Photo == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : Recover_Photo == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), Convert.ToString(Recover_Photo)) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), Convert.ToString(Recover_Photo)));
                recoveryView.tbNumber_Photo.Text = Convert.ToString(Recover_Photo == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : Recover_Photo == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), Convert.ToString(Recover_Photo)) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), Convert.ToString(Recover_Photo)));
                // The first Replace turns each pair of backslashes into one, so a path written
                // with doubled separators is shown with single ones.
                recoveryView.downloadAnimation.tbLoading.Text = Convert.ToString(sNewPath.Replace(@"\\", "\\").Replace(@"\", "\\"));
                recoveryView.downloadAnimation.tbLoading.FontSize = 17;

                // Values above 100 are ignored and the previous percentage stays on screen. Values
                // of 100 or less, negatives included, are shown as given, so 42 becomes "42%".
                if (Count <= 100)
                {
                    recoveryView.downloadAnimation.tbCount.Text = Convert.ToString(Count.ToString()) + @"%";
                }


                //Total
                recoveryView.tbNumber_Photo_Recover.Text = Convert.ToString(TotalRecovered == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : TotalRecovered == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundSingular"), Convert.ToString(TotalRecovered)) : string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), Convert.ToString(TotalRecovered)));
                recoveryView.Nmber_Photo_Recover.Text = Convert.ToString(TotalRecovered == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : TotalRecovered == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundSingular"), Convert.ToString(TotalRecovered)) : string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), Convert.ToString(TotalRecovered)));


                // Clearing first stops runs from piling up on each progress tick. The line is
                // rebuilt as a label run followed by a green count run.
                recoveryView.downloadAnimation.tbScan.Inlines.Clear();
                recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(lang.cResourceManager.LoadString("_txm_RecoveredImage")));

                // Both branches add the same run, formatted with "_txm_noofimagefound" and
                // TotalRecovered.
                if (TotalRecovered == 1 || TotalRecovered == 0)
                {
                    recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(" " + Convert.ToString(string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), TotalRecovered))) { Foreground = ((SolidColorBrush)new BrushConverter().ConvertFrom("#43a361")) });
                }
                else
                {
                    recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(" " + Convert.ToString(string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), TotalRecovered))) { Foreground = ((SolidColorBrush)new BrushConverter().ConvertFrom("#43a361")) });
                }

                // Forces a layout pass so the new text is measured and arranged before Invoke
                // returns to the worker.
                recoveryView.UpdateLayout();
            }));
        }


        /// <summary>
        /// Does the same progress update as AsynUpdateFromLoggedInfoAsync, but takes the found
        /// count from cGlobal.TotalNoofRecoverImage and does not touch the recovered-total text
        /// blocks.
        /// </summary>
        public void SetRecoveryLocationAsync(string sNewPath, int Count)
        {

            this.Dispatcher.Invoke((System.Action)(() =>
            {
                // The same screen state as the logged-update path: animation shown, result hidden,
                // navigation locked.
                recoveryView.RecoveryResult.Visibility = System.Windows.Visibility.Hidden;
                recoveryView.downloadAnimation.Visibility = System.Windows.Visibility.Visible;
                HomeBtn.IsEnabled = false;
                ResultBtn.IsEnabled = false;
                HelpTabBtn.IsEnabled = false;
                settingTabButton.IsEnabled = false;

                recoveryView.gdmain.Visibility = Visibility.Visible;
                recoveryView.gdmainNoPromotion.Visibility = Visibility.Hidden;

                // Number_Photo uses the "_txm_noofimagefound" keys, while tbNumber_Photo on the
                // next line uses the "_txm_snippet..." keys for the same count.
                recoveryView.Number_Photo.Text = Convert.ToString(cGlobal.TotalNoofRecoverImage == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), Convert.ToString(cGlobal.TotalNoofRecoverImage)) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), Convert.ToString(cGlobal.TotalNoofRecoverImage)));
                recoveryView.tbNumber_Photo.Text = Convert.ToString(cGlobal.TotalNoofRecoverImage == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundSingular"), Convert.ToString(cGlobal.TotalNoofRecoverImage)) : string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), Convert.ToString(cGlobal.TotalNoofRecoverImage)));
                // Pairs of backslashes in the path collapse to single ones before display.
                recoveryView.downloadAnimation.tbLoading.Text = Convert.ToString(sNewPath.Replace(@"\\", "\\").Replace(@"\", "\\"));
                recoveryView.downloadAnimation.tbLoading.FontSize = 17;

                // A percentage above 100 leaves the previous value in tbCount.
                if (Count <= 100)
                {
                    recoveryView.downloadAnimation.tbCount.Text = Convert.ToString(Count.ToString()) + @"%";
                }

                // The scan line is rebuilt from scratch on each call, so repeated calls do not add
                // duplicate runs.
                recoveryView.downloadAnimation.tbScan.Inlines.Clear();
                recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(lang.cResourceManager.LoadString("_txm_RecoveredImage")));

                // For 0 or 1 the count run uses "_txm_noofimagefound". For 2 or more this method
                // switches to "_txm_snippetOneImageFoundPlural".
                if (TotalRecovered == 1 || TotalRecovered == 0)
                {
                    recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(" " + Convert.ToString(string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), TotalRecovered))) { Foreground = ((SolidColorBrush)new BrushConverter().ConvertFrom("#43a361")) });
                }
                else
                {
                    recoveryView.downloadAnimation.tbScan.Inlines.Add(new Run(" " + Convert.ToString(string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), TotalRecovered))) { Foreground = ((SolidColorBrush)new BrushConverter().ConvertFrom("#43a361")) });
                }

                // Lays out the new text before the blocking Invoke lets the worker continue.
                recoveryView.UpdateLayout();
            }));
        }


        /// <summary>
        /// Switches from the progress animation to the results view once a run ends. The results
        /// view is only shown when at least one image in cGlobal.PRImageList is checked.
        /// Otherwise it falls through to Unable_To_Recover_Image. The selection check runs on the
        /// calling thread, and only the UI work is marshalled.
        /// </summary>
        public void UpdateRecoveryView()
        {
            // Counts checked entries, not TotalRecovered, so a run with recovered files but
            // nothing checked still goes to the failure path.
            if (cGlobal.PRImageList.Where(o => o.IsChecked == true).ToList().Count() > 0) //Check if user has greater than 0 recoveryimage file
                this.Dispatcher.Invoke((System.Action)(() =>
                {
                    // Collapsed, unlike Hidden, frees the animation's layout space for the result
                    // panel.
                    recoveryView.downloadAnimation.Visibility = Visibility.Collapsed;
                    recoveryView.RecoveryResult.Visibility = Visibility.Visible;
                    recoveryView.CheckPromotionSoftwareInstallPC();

                    //Update recovery location           
                    recoveryView.hlRecoveredLocation.Inlines.Clear();
                    // Shows the output folder from nDir in the shortened form
                    // AutoEllipsisStringValue returns for a limit of 35. The tooltip below keeps
                    // the full path.
                    recoveryView.hlRecoveredLocation.Inlines.Add(cGlobal.AutoEllipsisStringValue(nDir.Replace(@"\\", "\\").Replace(@"\", "\\"), 35));
                    (recoveryView.hlRecoveredLocation).ToolTip = nDir.Replace(@"\\", "\\").Replace(@"\", "\\");

                    // Removing the handler before adding it keeps one subscription even when this
                    // method runs after several recoveries. Removing a handler that is not
                    // attached does nothing.
                    recoveryView.hlRecoveredLocation.Click -= mnuOpenFolder_Click;
                    recoveryView.hlRecoveredLocation.Click += mnuOpenFolder_Click;

                    // The open-folder button gets the same remove-then-add treatment, so one click
                    // opens the folder once.
                    recoveryView.btnOpenFolderpath.Click -= mnuOpenFolder_Click;
                    recoveryView.btnOpenFolderpath.Click += mnuOpenFolder_Click;


                    // The details panel repeats the folder link with the same shortening, tooltip
                    // and single-subscription handling.
                    recoveryView.hlRecoveredLocationDetails.Inlines.Clear();
                    recoveryView.hlRecoveredLocationDetails.Inlines.Add(cGlobal.AutoEllipsisStringValue(nDir.Replace(@"\\", "\\").Replace(@"\", "\\"), 35));
                    (recoveryView.hlRecoveredLocationDetails).ToolTip = nDir.Replace(@"\\", "\\").Replace(@"\", "\\");
                    // Without this removal, each completed run would add another
                    // mnuOpenFolder_Click and one click would open the folder several times.
                    recoveryView.hlRecoveredLocationDetails.Click -= mnuOpenFolder_Click;
                    recoveryView.hlRecoveredLocationDetails.Click += mnuOpenFolder_Click;
                    recoveryView.btnOpenFolderpathDetails.Click -= mnuOpenFolder_Click;
                    recoveryView.btnOpenFolderpathDetails.Click += mnuOpenFolder_Click;


                    //Total
                    recoveryView.tbNumber_Photo_Recover.Text = Convert.ToString(TotalRecovered == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : TotalRecovered == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundSingular"), Convert.ToString(TotalRecovered)) : string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), Convert.ToString(TotalRecovered)));
                    // Both recovered-total blocks read TotalRecovered with the "_txm_snippet..."
                    // keys, so they always show the same text.
                    recoveryView.Nmber_Photo_Recover.Text = Convert.ToString(TotalRecovered == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : TotalRecovered == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundSingular"), Convert.ToString(TotalRecovered)) : string.Format(lang.cResourceManager.LoadString("_txm_snippetOneImageFoundPlural"), Convert.ToString(TotalRecovered)));
                    // The found totals read cGlobal.TotalNoofRecoverImage, and the recovered total
                    // on the next line reads TotalRecovered. With 10 found and 4 recovered, the
                    // plural keys are formatted with "10" and "4".
                    recoveryView.Total_Photo_Recover.Text = Convert.ToString(cGlobal.TotalNoofRecoverImage == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), cGlobal.TotalNoofRecoverImage.ToString()) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), cGlobal.TotalNoofRecoverImage.ToString()));
                    recoveryView.tbFoundPhoto.Text = Convert.ToString(cGlobal.TotalNoofRecoverImage == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), cGlobal.TotalNoofRecoverImage.ToString()) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), cGlobal.TotalNoofRecoverImage.ToString()));
                    recoveryView.tbNumber_PhotoRecovered.Text = Convert.ToString(TotalRecovered == 0 ? lang.cResourceManager.LoadString("_txm_noimagefound") : TotalRecovered == 1 ? string.Format(lang.cResourceManager.LoadString("_txm_noofimagefound"), TotalRecovered.ToString()) : string.Format(lang.cResourceManager.LoadString("_txm_noofimagefoundPlural"), TotalRecovered.ToString()));


                    // Home, Result and Help are enabled again now that the run has ended. The
                    // settings tab is set to false and stays disabled.
                    HomeBtn.IsEnabled = true;
                    ResultBtn.IsEnabled = true;
                    HelpTabBtn.IsEnabled = true;
                    settingTabButton.IsEnabled = false;
                }));
            else
            {
                //Show unable to recover user's image please tru DIY
                Unable_To_Recover_Image();
            }

        }

        #endregion
    }
}
