/*
 * These nested helper classes each hold a few values set by the caller and one method that updates
 * the main window, its result view or the shared product list. Together they show the final
 * recovery summary, switch the result view to its list, count products, report progress, and
 * disable or re-enable navigation around a command or recovery run. They also match photos by ID.
 * Most of them touch the static MainWindow.resultView and MainViewModel.products, and some set
 * cGlobal.IsRecoveryRunning, so the order in which they run decides the final control state. Each
 * class's fields must be assigned before its method is called.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;
using System.ServiceProcess;
using System.Security.Permissions;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System.Windows.Controls;
using PhotoRecoveryWPF.DataClasses.lang;
using Microsoft.Win32;
using PhotoRecovery.DataClasses;
using PhotoRecovery.DataClasses.Helper;
using System.Windows.Media;
using PhotoRecovery;
namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
        private sealed partial class ak //closure class
        {
            /// <summary>
            /// The window whose recoveryView and tab buttons ShowRecoveryResult updates; it is read
            /// without a null check.
            /// </summary>
            public MainWindow kq;

            internal void ShowRecoveryResult()
            {
                // Any exception while filling the result panel is swallowed, and the tab-button
                // lines after the catch still run, so navigation comes back even if a label fails
                // partway.
                try
                {
                    this.kq.recoveryView.downloadAnimation.Visibility = Visibility.Hidden;
                    this.kq.recoveryView.RecoveryResult.Visibility = Visibility.Visible;
                    this.kq.recoveryView.CheckPromotionSoftwareInstallPC();
                    this.kq.recoveryView.hlRecoveredLocation.Inlines.Clear();
                    // The folder text is nDir with every backslash and every "OldPhotoRecovered"
                    // removed, then passed to AutoEllipsisStringValue with a limit of 35. For
                    // example, "C:\Out\OldPhotoRecovered\" becomes "C:OutOldPhotoRecovered" and
                    // then "C:Out". The tooltip on the next line holds the same text without the
                    // limit.
                    this.kq.recoveryView.hlRecoveredLocation.Inlines.Add(cGlobal.AutoEllipsisStringValue(MainWindow.nDir.Replace(@"\", "").Replace("OldPhotoRecovered", ""), 35));
                    this.kq.recoveryView.hlRecoveredLocation.ToolTip = MainWindow.nDir.Replace(@"\", "").Replace("OldPhotoRecovered", "");
                    // The handler is removed before it is added, so calling this method again
                    // still leaves one subscription and a click opens the folder once; removing a
                    // handler that was never attached does nothing.
                    this.kq.recoveryView.hlRecoveredLocation.Click -= this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.hlRecoveredLocation.Click += this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.btnOpenFolderpath.Click -= this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.btnOpenFolderpath.Click += this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.hlRecoveredLocationDetails.Inlines.Clear();
                    this.kq.recoveryView.hlRecoveredLocationDetails.Inlines.Add(cGlobal.AutoEllipsisStringValue(MainWindow.nDir.Replace(@"\", "").Replace("OldPhotoRecovered", ""), 35));
                    this.kq.recoveryView.hlRecoveredLocationDetails.ToolTip = MainWindow.nDir.Replace(@"\", "").Replace("OldPhotoRecovered", "");
                    this.kq.recoveryView.hlRecoveredLocationDetails.Click -= this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.hlRecoveredLocationDetails.Click += this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.btnOpenFolderpathDetails.Click -= this.kq.mnuOpenFolder_Click;
                    this.kq.recoveryView.btnOpenFolderpathDetails.Click += this.kq.mnuOpenFolder_Click;
                    // Count texts follow one pattern: an empty string for 0, the singular resource
                    // for 1, and the plural resource for any other value. For example,
                    // TotalRecovered 3 formats the "Files" string with "3".
                    this.kq.recoveryView.tbNumber_Photo_Recover.Text = this.kq.TotalRecovered == 0 ? "" : this.kq.TotalRecovered == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CMainViewReader_KEY_TotalPhotosRecovered_File"), System.Convert.ToString(this.kq.TotalRecovered)) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CMainViewReader_KEY_TotalPhotosRecovered_Files"), System.Convert.ToString(this.kq.TotalRecovered));
                    this.kq.recoveryView.Nmber_Photo_Recover.Text = this.kq.TotalRecovered == 0 ? "" : this.kq.TotalRecovered == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CMainViewReader_KEY_TotalPhotosRecovered_File"), System.Convert.ToString(this.kq.TotalRecovered)) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CMainViewReader_KEY_TotalPhotosRecovered_Files"), System.Convert.ToString(this.kq.TotalRecovered));
                    // This label and tbFoundPhoto count the found images in
                    // cGlobal.TotalNoofRecoverImage, while Total_Photo_Recover uses the
                    // found-photo resource keys with TotalRecovered.
                    this.kq.recoveryView.tbNumber_Photo.Text = cGlobal.TotalNoofRecoverImage == 0 ? "" : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFile"), System.Convert.ToString(cGlobal.TotalNoofRecoverImage)) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFiles"), System.Convert.ToString(cGlobal.TotalNoofRecoverImage));
                    this.kq.recoveryView.Total_Photo_Recover.Text = this.kq.TotalRecovered == 0 ? "" : this.kq.TotalRecovered == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFile"), this.kq.TotalRecovered.ToString()) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFiles"), this.kq.TotalRecovered.ToString());
                    this.kq.recoveryView.tbFoundPhoto.Text = cGlobal.TotalNoofRecoverImage == 0 ? "" : cGlobal.TotalNoofRecoverImage == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFile"), cGlobal.TotalNoofRecoverImage.ToString()) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFiles"), cGlobal.TotalNoofRecoverImage.ToString());
                    // The empty case tests TotalNoofRecoverImage, but the singular/plural choice
                    // and the number shown use this.kq.TotalRecovered. So when images were found but none
                    // recovered, this shows a plural count of 0.
                    this.kq.recoveryView.tbNumber_PhotoRecovered.Text = cGlobal.TotalNoofRecoverImage == 0 ? "" : this.kq.TotalRecovered == 1 ? string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFile"), this.kq.TotalRecovered.ToString()) : string.Format(PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("CResult_KEY_PhotosfoundFiles"), this.kq.TotalRecovered.ToString());
                }
                catch (Exception ex)
                {
                }
                // Once the result is shown, Home, Result and Help become usable again, while
                // settingTabButton stays disabled.
                this.kq.HomeBtn.IsEnabled = true;
                this.kq.ResultBtn.IsEnabled = true;
                this.kq.HelpTabBtn.IsEnabled = true;
                this.kq.settingTabButton.IsEnabled = false;
            }
        }
        private sealed class FolderIndexClosure //closure class
        {
            /// <summary>
            /// The index handed out by the next CreateIndexedFolder call; it starts at whatever the
            /// caller sets, or 0 by default.
            /// </summary>
            public int indx;

            /// <summary>
            /// Pairs the parent string with the current index and then advances the counter, so
            /// calls starting at 0 produce 0, 1, 2 in order.
            /// </summary>
            internal IndexedPair<string, int> CreateIndexedFolder(string parent)
            {
                string b = parent;
                int a = indx; indx = a + 1;


                return new IndexedPair<string, int>(b, a);
            }
        }
        private sealed class ListViewClosure //closure class
        {
            public MainViewModel objmain;

            /// <summary>
            /// Swaps the loading animation for the list grid, re-enables the footer, and makes
            /// objmain the data context so the result view's bindings resolve against it.
            /// </summary>
            internal void ShowListView()
            {
                MainWindow.resultView.animationGrid.Visibility = Visibility.Collapsed;
                MainWindow.resultView.gdListView.Visibility = Visibility.Visible;
                MainWindow.resultView.downloadAnimation.ucFooterreg.IsEnabled = true;
                MainWindow.resultView.DataContext = objmain;

            }
        }
        private sealed class ProductCountClosure //closure class
        {
            public int CountValue;

            /// <summary>
            /// Stores the product count in CountValue for the caller to read after the call;
            /// Count() walks the whole sequence each time.
            /// </summary>
            internal void CountProducts()
            {
                CountValue = MainViewModel.products.Count();
            }
        }
        private sealed class ProgressClosure //closure class
        {
            public cProgressArgs oProgressArgs;
            public MainWindow owner;

            /// <summary>
            /// Does nothing at all when the result view does not exist yet.
            /// </summary>
            internal void ShowProgress()
            {
                if (MainWindow.resultView != null)
                {
                    // A value above 100 leaves the earlier percentage text in place, but the
                    // buttons below are still disabled; for example, 45 shows "45%".
                    if (oProgressArgs.Progress <= 100)
                    {
                        MainWindow.resultView.downloadAnimation.tbCount.Text = string.Format(@"{0}", oProgressArgs.Progress.ToString()) + "%";
                    }
                    this.owner.HomeBtn.IsEnabled = false;
                    this.owner.aboutBtn.IsEnabled = false;
                    this.owner.SettingTabBtn.IsEnabled = false;
                    this.owner.settingTabButton.IsEnabled = false;
                    this.owner.HelpTabBtn.IsEnabled = false;
                    MainWindow.resultView.ucFooterreg.BtnActiveNow.IsEnabled = false;
                }
            }
        }
        private sealed class CommandClosure //closure class
        {
            public MainViewModel.ExecuteCommandPR objCommand;
            public MainWindow owner;

            /// <summary>
            /// Most lines here flip the current state instead of setting it, so this relies on an
            /// earlier step having flipped the same controls the other way. Two calls in a row
            /// bring them back to where they began. SettingTabBtn is the exception and is always
            /// enabled.
            /// </summary>
            internal void FinishCommand()
            {
                if (MainWindow.resultView != null)
                {
                    try
                    {
                        // Selects the first item in the second list only when that panel is
                        // visible; a failure here is swallowed so the toggling below still runs.
                        if (MainWindow.resultView.dpList2.Visibility == System.Windows.Visibility.Visible)
                            MainWindow.resultView.listBox2.SelectedIndex = 0;
                    }
                    catch (Exception ex)
                    {
                    }

                    MainWindow.resultView.lblLoadingAdorner.IsAdornerVisible = !MainWindow.resultView.lblLoadingAdorner.IsAdornerVisible;
                    this.owner.SettingTabBtn.IsEnabled = true;
                    this.owner.HelpTabBtn.IsEnabled = !this.owner.HelpTabBtn.IsEnabled;
                    this.owner.HomeBtn.IsEnabled = !this.owner.HomeBtn.IsEnabled;
                    MainWindow.resultView.listBox1.IsEnabled = !MainWindow.resultView.listBox1.IsEnabled;
                    MainWindow.resultView.listBox2.IsEnabled = !MainWindow.resultView.listBox2.IsEnabled;
                    MainWindow.resultView.btnView1Reg.IsEnabled = !MainWindow.resultView.btnView1Reg.IsEnabled;
                    MainWindow.resultView.btnView2Reg.IsEnabled = !MainWindow.resultView.btnView2Reg.IsEnabled;
                    MainWindow.resultView.btnRecoverallReg.IsEnabled = !MainWindow.resultView.btnRecoverallReg.IsEnabled;
                    MainWindow.resultView.ucFooterreg.IsEnabled = !MainWindow.resultView.ucFooterreg.IsEnabled;
                    // The no-licence message is written only when both result texts are empty and
                    // the product is neither registered nor expired.
                    if ((MainWindow.resultView.txtRecoverCouny.Text == "" && MainWindow.resultView.txtrecoversucess.Text == "") && (cGlobal.cRegDetails.IsRegistered == false && cGlobal.cRegDetails.IsExpired == false))
                    {
                        MainWindow.resultView.txtRecoverCouny.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("BDPregisterUser_KEY_NOLicense");
                    }
                    // The expired check runs afterwards and overwrites txtRecoverCouny whatever it
                    // already holds.
                    if ((cGlobal.cRegDetails.IsExpired == true))
                    {
                        MainWindow.resultView.txtRecoverCouny.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("BDPregisterUser_KEY_LicenseExpired");
                    }
                    // For the PREVIOUS command, every product is unchecked and the
                    // recovery-running flag is cleared; ToList gives ForEach a list to walk.
                    if (objCommand == MainViewModel.ExecuteCommandPR.PREVIOUS)
                    {
                        MainViewModel.products.ToList().ForEach(r => r.IsChecked = false);
                        cGlobal.IsRecoveryRunning = false;
                    }
                }
                // EnableorDisableButton runs last so it sees the states set above; it has its own
                // null check because it sits outside the first block.
                if (MainWindow.resultView != null)
                {
                    MainWindow.resultView.EnableorDisableButton();
                }
            }
        }
        private sealed class PercentageClosure //closure class
        {
            public double nFileCountPercentage;
            public MainWindow owner;

            /// <summary>
            /// Disables the tab buttons only while the value is strictly between 0 and 5: 3
            /// disables them, while 0 or 5 leaves them alone. The text is updated for any value up
            /// to 100, for example 37.5 shows "37.5%" with the current culture's decimal separator.
            /// resultView is used without a null check.
            /// </summary>
            internal void ShowPercentage()
            {
                if (nFileCountPercentage > 0 && nFileCountPercentage < 5)
                {
                    this.owner.HomeBtn.IsEnabled = false;
                    this.owner.aboutBtn.IsEnabled = false;
                    this.owner.SettingTabBtn.IsEnabled = false;
                    this.owner.HelpTabBtn.IsEnabled = false;
                    this.owner.settingTabButton.IsEnabled = false;
                }

                if ((nFileCountPercentage <= 100))
                {
                    MainWindow.resultView.downloadAnimation.tbCount.Text = string.Format(@"{0}", nFileCountPercentage.ToString()) + "%";
                }
            }
        }
        private sealed class EnableControlsClosure //closure class
        {
            public bool flag;
            public MainWindow owner;

            /// <summary>
            /// Sets every listed control to flag, then applies per-state extras. With false,
            /// products are disabled, the labels are recoloured and IsRecoveryRunning is set. With
            /// true, products are enabled, colours and stacking are restored, selection moves to
            /// the last item and the flag is cleared.
            /// </summary>
            internal void SetControlsEnabled()
            {
                this.owner.HomeBtn.IsEnabled = this.flag;
                this.owner.settingTabButton.IsEnabled = this.flag;
                this.owner.SettingTabBtn.IsEnabled = this.flag;
                this.owner.HelpTabBtn.IsEnabled = this.flag;
                MainWindow.resultView.btnRecoverallReg.IsEnabled = this.flag;
                MainWindow.resultView.btnRecoverallReg.IsEnabled = flag;
                MainWindow.resultView.btnNext.IsEnabled = flag;
                MainWindow.resultView.btnPrevious.IsEnabled = flag;
                MainWindow.resultView.ucFooterreg.IsEnabled = flag;
                MainWindow.resultView.chkSelectAll.IsEnabled = flag;
                MainWindow.resultView.chkSelectAll1.IsEnabled = flag;
                if (flag == false)
                {
                    // ToList gives ForEach a list so each product's IsEnabled can be set.
                    MainViewModel.products.ToList().ForEach(r => r.IsEnabled = false);
                    MainWindow.resultView.tbRegline.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#cccccc");
                    MainWindow.resultView.selectChkBox.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#cccccc");
                    MainWindow.resultView.tbTotalSelectedImage.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#cccccc");
                    MainWindow.resultView.tbSelectedImage.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#cccccc");
                    cGlobal.IsRecoveryRunning = true;
                    // This text is reassigned just below: in demo mode it shows
                    // TotalNoofRecoverImage, otherwise the window's own TotalImageCount().
                    MainWindow.resultView.tbTotalSelectedImage.Text = MainWindow.resultView.TotalImageCount();
                    if (cGlobal.IsDemoMode)
                        MainWindow.resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                    else
                        MainWindow.resultView.tbTotalSelectedImage.Text = owner.TotalImageCount().ToString();
                }
                else
                {
                    MainViewModel.products.ToList().ForEach(r => r.IsEnabled = true);
                    MainWindow.resultView.tbRegline.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#452f2a");
                    MainWindow.resultView.selectChkBox.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#452f2a");
                    MainWindow.resultView.tbTotalSelectedImage.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#FF00783C");
                    MainWindow.resultView.tbSelectedImage.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom(@"#452f2a");
                    // Gives dpList2 ZIndex 11 and gListPreview ZIndex -1 so the list panel draws
                    // above the preview grid.
                    MainWindow.resultView.dpList2.SetValue(Panel.ZIndexProperty, 11);
                    MainWindow.resultView.gListPreview.SetValue(Panel.ZIndexProperty, -1);
                    // Moves the list's current position to the last item, selects it and scrolls
                    // it into view.
                    MainWindow.resultView.listBox1.Items.MoveCurrentToLast();
                    MainWindow.resultView.listBox1.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
                    MainWindow.resultView.listBox1.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
                    MainWindow.resultView.listBox2.Items.MoveCurrentToLast();
                    MainWindow.resultView.listBox2.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
                    MainWindow.resultView.listBox2.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
                    cGlobal.IsRecoveryRunning = false;
                    MainWindow.resultView.tbTotalSelectedImage.Text = MainWindow.resultView.TotalImageCount();
                    if (cGlobal.IsDemoMode)
                        MainWindow.resultView.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                    else
                        MainWindow.resultView.tbTotalSelectedImage.Text = owner.TotalImageCount().ToString();
                }
            }
        }
        private sealed partial class at //closure class
        {
            /// <summary>
            /// The photo that both predicates compare against; a null value throws as soon as
            /// either one runs.
            /// </summary>
            public PhotoRecoveryImageList lst;

            /// <summary>
            /// Matches when both PhotoIDs give the same string, so equality follows the ID's
            /// ToString output and not reference identity; this suits a predicate for a search.
            /// </summary>
            internal bool IsSamePhoto(PhotoRecoveryImageList w)
            {
                return w.PhotoID.ToString() == this.lst.PhotoID.ToString();
            }

            /// <summary>
            /// Uses the same ID-string comparison as IsSamePhoto, here as the predicate for picking
            /// the entry to remove.
            /// </summary>
            internal bool IsSamePhotoToRemove(PhotoRecoveryImageList w)
            {
                return w.PhotoID.ToString() == this.lst.PhotoID.ToString();
            }
        }
    }
}
