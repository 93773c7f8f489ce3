/*
 * Keeps the list view's select-all checkboxes, the recover-all button labels and the registered
 * footer's text in step with how many recovered images exist and how many are selected.
 * UpdateRecoverAllSelection compares TotalImageCount() with the size of cGlobal.PRImageList and
 * with cGlobal.TotalShowItemCount. From the result, the purchase status and whether the results
 * come from a saved scan, it picks labels, colours, visibility and click handlers. SelectAllItems
 * ticks both select-all boxes, sets isSelectedAll and calls Select(true) inside an
 * UpdateCheckboxLoading busy bracket. Both methods read shared static state in cGlobal and
 * MainWindow, and UpdateRecoverAllSelection also writes MainWindow.boolAllunselected.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Web;
using Microsoft.Win32;
using System.Management;
using System.Data;
using Microsoft.Win32.TaskScheduler;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for ucListView.xaml
    /// </summary>
    public partial class ucListView : UserControl
    {
        /// <summary>
        /// Chooses one of four branches. The first applies when every image is selected, the second
        /// when the list holds at least TotalShowItemCount items, the third when the full-selection
        /// test passes there, and the last is a fallback that resets the button labels to "select
        /// all".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateRecoverAllSelection()
        {
            // Both sides go through Convert.ToInt32, and the right side round-trips through a
            // string. With 250 images in PRImageList and TotalImageCount() giving 250, the test is
            // 250 == 250 and this branch runs.
            if (Convert.ToInt32(TotalImageCount()) == Convert.ToInt32(Enumerable.Count(cGlobal.PRImageList).ToString()))
            {
                // IsChecked is a nullable bool, so the explicit == true and == false tests do
                // nothing when the box is indeterminate.
                if (chkSelectAll.IsChecked == true)
                    Select(true);
                else if (chkSelectAll.IsChecked == false)
                {
                    // An unchecked box is only ticked here. Select(true) is called only when the
                    // box was already checked.
                    chkSelectAll.IsChecked = true;
                }
                // This static flag is cleared on every path except the saved-scan early return
                // further down.
                MainWindow.boolAllunselected = false;
                GmailFunctionalityAdded();
                // Returning here skips the GC calls at the end of the method.
                return;
            }
            else if (cGlobal.PRImageList.Count >= cGlobal.TotalShowItemCount)
            {
                if (Convert.ToInt32(TotalImageCount()) == Convert.ToInt32(Enumerable.Count(cGlobal.PRImageList).ToString()))
                {
                    if (chkSelectAll.IsChecked == false)
                    {
                        chkSelectAll.IsChecked = true;
                    }
                    MainWindow.boolAllunselected = false;
                    UpdateSelectedCountOnUi();
                    ucFooterreg.gdUnselectedCase.Visibility = Visibility.Collapsed;
                    ucFooterreg.gdSelectedCase.Visibility = Visibility.Visible;
                    // Both recover buttons, the one in this control and the one in the footer, get
                    // the same localized label.
                    btnRecoverallReg.Content = cResourceManager.LoadString("TextSelectAll");
                    ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("TextSelectAll");
                    ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Visible;
                    ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Collapsed;
                    // The localized TextUndoPhotos string is a format pattern that takes
                    // cGlobal.TotalNoofRecoverImage as its argument.
                    ucFooterreg.TextUndoPhotos1.Text = String.Format(cResourceManager.LoadString("TextUndoPhotos"), cGlobal.TotalNoofRecoverImage);
                    ucFooterreg.TextUndoPhotos1.Cursor = Cursors.Hand;
                    ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown += OnMouseLeftButtonDown;
                    ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown);
                    // BrushConverter parses the hex colour string into a brush, which is cast to
                    // SolidColorBrush. The same pattern sets every colour below.
                    ucFooterreg.TextUndoPhotos1.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#d9d9d9");
                    ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                    // A PurchaseStatus of zero or less falls through to the unpurchased branch,
                    // which only acts for live scans.
                    if (cGlobal.PurchaseStatus > 0)
                    {
                        // Live-scan case: the footer reads as three coloured runs, a lead-in, the
                        // photo count and the open-folders phrase.
                        if (cGlobal.isSavedScan == false)
                        {
                            ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextRecoverPhotos")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518"), });
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(Enumerable.Count(cGlobal.PRImageList).ToString()) + " " + cResourceManager.LoadString("TextPhotos") + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#c1ff02") });
                            // The format argument is a double-quote character joined to
                            // TotalOpenPages. For example, TotalOpenPages = 3 gives the argument
                            // "\"3".
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(String.Format((cResourceManager.LoadString("TextFromOpenFolders")).ToString(), "\"" + cGlobal.TotalOpenPages)) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518") });

                            ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                            ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                        }
                        else
                        {
                            // Saved-scan case: TextUndoPhotos2 replaces TextUndoPhotos1, so that
                            // only one of the two undo lines is visible.
                            ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Collapsed;
                            ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Visible;
                            ucFooterreg.TextUndoPhotos2.Inlines.Clear();
                            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextRecoverPhotos")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#d9d9d9") });
                            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(String.Format((cResourceManager.LoadString("TextUndoPhotosReg")).ToString(), cGlobal.TotalNoofRecoverImage)) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#c1ff02") });
                            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextFromSavedScan")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#d9d9d9") });
                            ucFooterreg.TextUndoPhotos2.Cursor = Cursors.Arrow;
                            ucFooterreg.TextUndoPhotos2.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#d9d9d9");
                            ucFooterreg.TextUndoPhotos2.TextDecorations = null;

                            // TextRecoverPhotos1 becomes an underlined, hand-cursor link carrying
                            // the save-scan text.
                            ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextSaveScan")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#d9d9d9") });
                            ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Hand;
                            ucFooterreg.TextRecoverPhotos1.TextDecorations = TextDecorations.Underline;

                            // Removing the same handler before adding it keeps at most one
                            // subscription from this pair, however often the method runs.
                            // Delegates on the same target and method compare equal for -=.
                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearSelection);
                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearSelection);
                        }
                    }
                    else if (cGlobal.isSavedScan == false)
                    {
                        // Together with the outer >= test, this holds only when the counts are
                        // equal.
                        if (cGlobal.PRImageList.Count <= cGlobal.TotalShowItemCount)
                        {

                            ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextRecoverPhotos")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518"), });
                            // This count comes from MainViewModel.products, not PRImageList, and
                            // the open-folders text below is used without formatting.
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(Enumerable.Count(MainViewModel.products).ToString()) + " " + cResourceManager.LoadString("TextPhotos") + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#c1ff02") });
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(((cResourceManager.LoadString("TextFromOpenFolders")).ToString())) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518") });

                            ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                            ucFooterreg.TextRecoverPhotos1.TextDecorations = null;

                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);

                        }
                        else
                        {
                            // More items than TotalShowItemCount: the count and the formatted
                            // open-folders text come from PRImageList and TotalOpenPages.
                            ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("TextRecoverPhotos")) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518") });
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(Enumerable.Count(cGlobal.PRImageList).ToString()) + " " + cResourceManager.LoadString("TextPhotos") + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#c1ff02") });
                            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(String.Format((cResourceManager.LoadString("TextFromOpenFolders")).ToString(), "\"" + cGlobal.TotalOpenPages)) + " ")
                            { Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#3b9518") });

                            ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                            ucFooterreg.TextRecoverPhotos1.TextDecorations = null;

                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                        }
                    }
                    // Runs after every purchase and scan sub-branch of this block.
                    ucFooterreg.TextUndoPhotos1.FontSize = 14;
                }
                else
                {
                    // Saved scan with the box checked: only the selected counter is refreshed. The
                    // method returns before boolAllunselected is cleared and before the GC calls.
                    if (chkSelectAll.IsChecked == true && cGlobal.isSavedScan)
                    {
                        // Shows the recoverable-image total in place of the selection count.
                        tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
                        return;
                    }
                    else
                    {
                        // Only the second select-all box is cleared here. chkSelectAll is left as
                        // it is.
                        chkSelectAll1.IsChecked = false;
                        MainWindow.boolAllunselected = false;
                        UpdateSelectedCountOnUi();
                        selectChkBox.Text = cResourceManager.LoadString("TextSelectAll");
                        btnRecoverallReg.Content = cResourceManager.LoadString("TextSelectAll");
                        // The footer switches to its unselected layout, which is the reverse of
                        // the visibility pair in the full-selection block.
                        ucFooterreg.gdUnselectedCase.Visibility = Visibility.Visible;
                        ucFooterreg.gdSelectedCase.Visibility = Visibility.Collapsed;
                        ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("TextSelectAll");
                        updateMessage();
                        ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                        ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                        ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
                        // This styles TextUndoPhotos, a separate element from TextUndoPhotos1 and
                        // TextUndoPhotos2.
                        ucFooterreg.TextUndoPhotos.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#c1ff02");
                        ucFooterreg.TextUndoPhotos.FontSize = 15;
                    }
                }
            }
            else if (Convert.ToInt32(TotalImageCount()) == Convert.ToInt32(Enumerable.Count(cGlobal.PRImageList).ToString()))
            {

                if (chkSelectAll.IsChecked == false)
                {
                    chkSelectAll.IsChecked = true;
                }
                MainWindow.boolAllunselected = false;
                // In this case the local button offers "deselect all". The footer button's label
                // is left unchanged.
                btnRecoverallReg.Content = cResourceManager.LoadString("TextDeSelectAll");
            }
            else
            {
                // Fallback: neither button can be offering "deselect all" here, so both are reset.
                btnRecoverallReg.Content = cResourceManager.LoadString("TextSelectAll");
                ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("TextSelectAll");
                MainWindow.boolAllunselected = false;
            }
            // Runs only on paths that reach the end of the method without returning early.
            GC.Collect();
            GC.SuppressFinalize(MainWindow.MainWindowReference);
        }

        /// <summary>
        /// Selects every image and brings both select-all checkboxes and the button message into
        /// the selected state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectAllItems()
        {
            // The busy state brackets the whole selection. If Select or a later call throws,
            // UpdateCheckboxLoading(false) is not reached.
            UpdateCheckboxLoading(true);
            // The flag is raised before either checkbox is changed, so handlers that run when
            // IsChecked is set already see it as true.
            isSelectedAll = true;
            if (chkSelectAll.IsChecked == false)
            {
                chkSelectAll.IsChecked = true;
            }
            // chkSelectAll1 is set without a check, unlike chkSelectAll above.
            chkSelectAll1.IsChecked = true;
            isSelectedAll = true;
            // The item selection happens after both boxes are ticked, and GmailFunctionalityAdded
            // and UpdateButtonMessage then run on the resulting state.
            this.Select(true);
            GmailFunctionalityAdded();
            this.UpdateButtonMessage();
            UpdateCheckboxLoading(false);
        }
    }
}
