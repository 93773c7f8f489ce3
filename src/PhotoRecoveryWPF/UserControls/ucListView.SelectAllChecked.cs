/*
 * Rewrites the list view's footer messages, button captions and click handlers when the select-all
 * checkbox changes state, and locks the selection controls. chkSelectAll_Checked reads shared
 * state from cGlobal, such as the current page index, the restore-mode flag, the image list and
 * the counts. From that it picks one of several message layouts, each built from localized strings
 * loaded through cResourceManager and appended as coloured Run inlines. Unchecking resets the
 * shared all-selected flag on MainWindow and hands the count and message refresh to
 * UpdateSelectedCountOnUi and updateMessage. lvRegFiles_LoadingRows only disables controls and
 * never re-enables them.
 */
#region Using Directives

using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.CustomizedControl;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.Win32.TaskScheduler;
using System.ServiceProcess;

#endregion


namespace PhotoRecoveryWPF.UserControls
{
    #region ucListView
    public partial class ucListView : UserControl
    {
        #region chkSelectAll_Checked
        /// <summary>
        /// Reads chkSelectAll.IsChecked rather than taking an argument, so it must run after the
        /// checkbox state is set. A null (indeterminate) state falls into the unchecked branch,
        /// because only true takes the first branch.
        /// </summary>
        private void chkSelectAll_Checked()
        {

            if (chkSelectAll.IsChecked == true)
            {
               
                // Pages after the first show the count from PRImageList. On the first page (index
                // zero or below), the message also depends on whether all items fit on one page.
                if (cGlobal.CurrentPageIndex > 0)
                {
                    // Outside restore mode, the whole message goes into TextRecoverPhotos1 as
                    // plain, non-clickable text.
                    if (!cGlobal.IsRestoreCheckbox)
                    {
                        // Clearing first stops repeated calls from appending three more runs after
                        // the ones already shown.
                        ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                        this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnhideShowPage") + cGlobal.gcStrNewLineEsc) ) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });
                        this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString() + cGlobal.gcStrNewLineEsc + cResourceManager.LoadString("strUnhidePhotosSelectedOnPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#046380")) });
                        // TotalOpenPages is turned into a string by concatenation with an empty
                        // string and passed as the format argument of the localized enable-all
                        // message.
                        this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(string.Format(cResourceManager.LoadString("strUnhidePhotoSelectedEnableAll").ToString(), "" + cGlobal.TotalOpenPages) ) + cGlobal.gcStrNewLineEsc) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });
                        // The arrow cursor and the missing underline mark this text as
                        // informational, unlike the link style used in restore mode.
                        this.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                        this.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;

                        // Removing before adding keeps at most one subscription of this handler,
                        // however often the checkbox is ticked. Adding alone would stack a new
                        // subscription on every call.
                        this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown_ClearEvents;
                        this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown_ClearEvents;

                    }
                    else
                    {

                        // In restore mode, the second undo text block replaces the first. It shows
                        // the total from TotalNoofRecoverImage rather than a per-page count.
                        this.ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Collapsed;
                        this.ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Visible;
                        this.ucFooterreg.TextUndoPhotos2.Inlines.Clear();
                        this.ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnhideShowPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFAB00")) });
                        this.ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(string.Format(cResourceManager.LoadString("strRestorePhotosSelectedInTotal"), cGlobal.TotalNoofRecoverImage) + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#046380")) });
                        this.ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnlimitedpaymentMessage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFAB00")) });
                        this.ucFooterreg.TextUndoPhotos2.Cursor = Cursors.Arrow;
                        this.ucFooterreg.TextUndoPhotos2.Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFAB00"));
                        this.ucFooterreg.TextUndoPhotos2.TextDecorations = null;
                        // TextRecoverPhotos1 becomes an underlined link with a hand cursor, and
                        // its click goes to OnMouseLeftButtonDown_ClearSelection.
                        this.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                        this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strDraghereToUnhideSelectedPphotos") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFAB00")) });
                        this.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Hand;
                        this.ucFooterreg.TextRecoverPhotos1.TextDecorations = TextDecorations.Underline;
                        // Same remove-then-add step as above, here applied to the clear-selection
                        // handler.
                        this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown_ClearSelection;
                        this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown_ClearSelection;
                    }
                }
                else
                {

                    // On the first page, restore mode rebuilds no footer text and only gets the
                    // font size change after the branches.
                    if (!cGlobal.IsRestoreCheckbox)
                    {
                        // If the whole list fits in one page's item count, for example 40 images
                        // with TotalShowItemCount 50, the count comes from MainViewModel.products
                        // and the not-enable-all message replaces the offer. With 60 images, the
                        // else branch offers enabling all TotalOpenPages pages instead.
                        if (cGlobal.PRImageList.Count() <= cGlobal.TotalShowItemCount)
                        {
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnhideShowPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(PhotoRecovery.DataClasses.MainViewModel.products.Count().ToString() + cGlobal.gcStrNewLineEsc + cResourceManager.LoadString("strUnhidePhotosSelectedOnPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#046380")) });
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnhidePhotosSelectedNotEnableAll").ToString()) + cGlobal.gcStrNewLineEsc) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });

                            this.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                            this.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;

                            this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown_ClearEvents;
                            this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown_ClearEvents;
                            // Only a registered, unexpired registration gets both recover buttons
                            // relabelled with the undelete caption on this path.
                            if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                            {
                                this.btnRecoverallReg.Content = cResourceManager.LoadString("strUnDelete");
                                this.ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("strUnDelete");
                            }

                        }
                        else
                        {

                            // Same layout and handler setup as the later-page case outside restore
                            // mode, with the count taken from PRImageList.
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cResourceManager.LoadString("strUnhideShowPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });
                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString() + cGlobal.gcStrNewLineEsc + cResourceManager.LoadString("strUnhidePhotosSelectedOnPage") + cGlobal.gcStrNewLineEsc)) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#046380")) });

                            this.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(string.Format(cResourceManager.LoadString("strUnhidePhotoSelectedEnableAll").ToString(), "" + cGlobal.TotalOpenPages) ) + cGlobal.gcStrNewLineEsc) { Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF32769E")) });
                            this.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
                            this.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
                            this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown_ClearEvents;
                            this.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown_ClearEvents;
                        }


                    }
                }

                // Runs on every checked path, including first-page restore mode where no text was
                // rebuilt.
                ucFooterreg.TextUndoPhotos1.FontSize = 14.0;
            }
            else
            {
                // Clears the shared all-selected flag before the selected count and the message
                // are refreshed.
                MainWindow.bAllSelected = false;
                UpdateSelectedCountOnUi();
                // Both recover buttons, in this control and in the footer, go back to the undelete
                // caption regardless of registration.
                btnRecoverallReg.Content = cResourceManager.LoadString("strUnDelete");
                // Swaps the footer back to the unselected-case grid and hides the selected-case
                // grid.
                ucFooterreg.gdUnselectedCase.Visibility = Visibility.Visible;
                ucFooterreg.gdSelectedCase.Visibility = Visibility.Collapsed;
                ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("strUnDelete");
                updateMessage();
                // Resets the undo text's brush and uses a font size one point larger than the 14.0
                // set on the checked paths.
                ucFooterreg.TextUndoPhotos.Foreground = (SolidColorBrush)(new BrushConverter().ConvertFrom("#046380"));
                ucFooterreg.TextUndoPhotos.FontSize = 15.0;
            }
        }
        #endregion chkSelectAll_Checked

        #region lvRegFiles_LoadingRow
        /// <summary>
        /// Disables both select-all checkboxes and both recover-all buttons, in this control and in
        /// its footer, using no state from cGlobal. Nothing in this method turns them back on.
        /// </summary>
        private void lvRegFiles_LoadingRows()
        {
            this.chkSelectAll.IsEnabled = false;
            this.chkSelectAll1.IsEnabled = false;
            btnRecoverallReg.IsEnabled = false;
            ucFooterreg.btnRecoverALL.IsEnabled = false;
        }
        #endregion lvRegFiles_LoadingRow
    }
    #endregion ucListView
}
