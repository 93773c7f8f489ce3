/*
 * Keeps the photo list's selection state, its select-all checkboxes and the footer's recover and
 * undo texts in step with the shared data in cGlobal and MainViewModel. Selection changes go
 * through Select and the checkbox flags, and then the counts of checked items in
 * cGlobal.PRImageList decide which checkbox, button labels and footer texts are shown. After a
 * recovery the footer switches to a summary message, every item is unchecked, and the desktop link
 * gets a click handler. Registration and expiry state from cGlobal.cRegDetails pick the resource
 * strings and whether the recover buttons follow the checked count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecovery;
using PhotoRecovery.DataClasses.Helper;
using PhotoRecovery.DataClasses;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Automation.Peers;
using PhotoRecoveryWPF.UserControls;
using lang = PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.UserControls
{
    /// <summary>
    /// Interaction logic for ucListView.xaml
    /// </summary>
    public partial class ucListView : UserControl
    {
        /// <summary>
        /// Marks every product whose PhotoID matches, so duplicate IDs are all marked. The lambda
        /// changes each item in place, and ToList is what forces the lazy Where/Select to run. A
        /// null products list does nothing.
        /// </summary>
        public void RecoverSelectedPhotos(int PhotoID)
        {
            if (PhotoRecovery.DataClasses.MainViewModel.products != null)
            {
                List<PhotoRecoveryImageList> pl = PhotoRecovery.DataClasses.MainViewModel.products.Where(usr => usr.PhotoID == PhotoID).Select(usr =>
                {
                    usr.RecocerText = "Recovered";
                    usr.IsRecovered = " Photo recovered to Desktop"; return usr;
                }).ToList<PhotoRecoveryImageList>();
            }
        }

        private void OnAllPhotoRecoveredInPath()
        {
            // Both the global flag and the MainWindow flag are set, because other code reads one
            // or the other.
            cGlobal.AllPhotosRecovered = true;
            MainWindow.bAllPhotosRecovered = true;
            ucFooterreg.TextUndoPhotos1.Visibility = Visibility.Collapsed;
            ucFooterreg.TextUndoPhotos2.Visibility = Visibility.Visible;
            ucFooterreg.TextUndoPhotos2.Inlines.Clear();
            // The summary is built from three Runs (lead text, recovered count, closing text) so
            // that only the count is drawn in the green accent colour.
            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("IDS_RECOVER_MED_FILE")) + "") { Foreground = (Brush)new BrushConverter().ConvertFrom("#2c3a44") });
            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(string.Format(lang.cResourceManager.LoadString("IDS_RECOVERED_PHOTOSNOW"), cGlobal.TotalNoofRecoverImage)) + "") { Foreground = (Brush)new BrushConverter().ConvertFrom("#33C489") });
            ucFooterreg.TextUndoPhotos2.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("IDS_SUCCESSFULLY_SUCC")) + "") { Foreground = (Brush)new BrushConverter().ConvertFrom("#2c3a44") });
            ucFooterreg.TextUndoPhotos2.Cursor = Cursors.Arrow;
            // Resets the block's default colour, cursor and decoration so the summary reads as
            // plain text and not as a link.
            ucFooterreg.TextUndoPhotos2.Foreground = (Brush)new BrushConverter().ConvertFrom("#2c3a44");
            ucFooterreg.TextUndoPhotos2.TextDecorations = null;
            // Unchecks every image after recovery, so the next selection starts from an empty set.
            cGlobal.PRImageList.ToList().ForEach((m) => { m.IsChecked = false; });
            if (cGlobal.AllPhotosRecovered)
            {
                tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                tbTotalSelectedImage.Text = TotalImageCount();
            }
            ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
            ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString("IDS_VIEW_PHOTOS_ON_DESKTOP")) + "") { Foreground = (Brush)new BrushConverter().ConvertFrom("#2c3a44") });
            ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Hand;
            ucFooterreg.TextRecoverPhotos1.TextDecorations = System.Windows.TextDecorations.Underline;
            // Removing the handler before adding it keeps exactly one subscription, even if this
            // method runs after several recoveries.
            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown_ClearSelection;
            ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown_ClearSelection;
        }

        private void ShowUnselectedFooterMessage()
        {
            // Shows the unselected-case panel and hides the selected-case one, so only one set of
            // footer texts is visible.
            ucFooterreg.gdUnselectedCase.Visibility = System.Windows.Visibility.Visible;
            ucFooterreg.gdSelectedCase.Visibility = System.Windows.Visibility.Collapsed;

            if (cGlobal.cRegDetails.IsRegistered)
            {
                ucFooterreg.TextUndoPhotos.Text = lang.cResourceManager.LoadString("IDS_UNDO_PHOTOS");
                ucFooterreg.TextRecoverPhotos.Text = lang.cResourceManager.LoadString("IDS_CONVERT_N_SAVE_PHOTOS");
            }
            else
            {
                ucFooterreg.TextRecoverPhotos.Text =
                        lang.cResourceManager.LoadString("IDS_UNLOCK_ALL_PHOTOS");

                // For unregistered users the undo text is formatted with the total number of
                // products, for example 25 for "unlock all 25 photos".
                ucFooterreg.TextUndoPhotos.Text = string.Format(lang.cResourceManager.LoadString("IDS_UNLOCK_ALL_PHTOS_")
                                                   , MainViewModel.products.Count());
            }

            // This check runs after the registration branch, so for an expired licence its texts
            // replace whatever that branch wrote.
            if (cGlobal.cRegDetails.IsExpired)
            {
                ucFooterreg.TextUndoPhotos.Text =
                        string.Format(lang.cResourceManager.LoadString("IDS_UNDO_PHOTO_FROM_RECOV")
                                                   , MainViewModel.products.Count());
                ucFooterreg.TextRecoverPhotos.Text =
                       string.Format(lang.cResourceManager.LoadString("IDS_CONVERT_N_SVE_PHOTO")
                                                   , cGlobal.TotalNoofRecoverImage);
            }
        }

        private void ResetSelection()
        {
            // Clears the select-all flag before Select(false) runs inside the loading bracket.
            isSelectedAll = false;
            // UpdateCheckboxLoading is called with true before the reset and with false at the end, which
            // brackets the whole reset.
            UpdateCheckboxLoading(true);
            Select(false);
            chkSelectAll.IsChecked = false;
            chkSelectAll1.IsChecked = false;
            // Clears the recovered state, so the counter below shows the image total and not the
            // recovered count.
            cGlobal.AllPhotosRecovered = false;

            if (cGlobal.AllPhotosRecovered)
            {
                tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                tbTotalSelectedImage.Text = TotalImageCount();
            }

            if (cGlobal.cRegDetails.IsRegistered)
            {
                // Only registered users get the button relabelled; otherwise the labels are left
                // to UpdateButtonMessage below.
                btnRecoverallReg.Content = lang.cResourceManager.LoadString("IDS_RECOVER_SELECTED");
                ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString("IDS_RECOVER_SELECTED");
            }
            selectChkBox.Text = lang.cResourceManager.LoadString("IDS_SELECT_ALL_PHOTOS");
            ucFooterreg.gdUnselectedCase.Visibility = Visibility.Visible;
            ucFooterreg.gdSelectedCase.Visibility = System.Windows.Visibility.Collapsed;
            // These two message updates run after the panels are switched, so they write into the
            // footer state that is now showing.
            UpdateButtonMessage();
            updateMessage();
            ucFooterreg.TextUndoPhotos.Cursor = Cursors.Arrow;
            // Restyles the undo text as plain green text with an arrow cursor, dropping any link
            // look from a selected state.
            ucFooterreg.TextUndoPhotos.Foreground = (Brush)new BrushConverter().ConvertFrom("#33C489");
            ucFooterreg.TextUndoPhotos.FontSize = 15;
            ucFooterreg.TextUndoPhotos.Cursor = Cursors.Arrow;
            ucFooterreg.TextRecoverPhotos.Cursor = Cursors.Arrow;
            UpdateCheckboxLoading(false);
        }

        private void SelectAllPhotos()
        {
            // The checkbox is only set when it is unchecked, so an already-checked box does not
            // fire its Checked event again.
            if (chkSelectAll.IsChecked == false)
            {
                chkSelectAll.IsChecked = true;
            }
            isSelectedAll = true;
            Select(true);
            GmailFunctionalityAdded();
            UpdateButtonMessage();

            if (cGlobal.AllPhotosRecovered)
            {
                tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                tbTotalSelectedImage.Text = TotalImageCount();
            }
            UpdateSelectAllVisibility();

            // Both counts are taken after Select(true), so they show whether selecting really
            // covered every item.
            var _count = cGlobal.PRImageList.Count().ToString();
            var _checkedcount = (cGlobal.PRImageList.Where(m => m.IsChecked == true).ToList()).Count().ToString();
            if (Convert.ToInt32(_checkedcount) == Convert.ToInt32(_count))
            {
                MainWindow.bAllPhotosRecovered = false;
                // With all items checked, the counts are compared with the recovered total: 10
                // checked against TotalNoofRecoverImage 10 calls updateMessage, while 10 against 7
                // relabels the buttons to recover the selection.
                if (Convert.ToInt32(_checkedcount) == cGlobal.TotalNoofRecoverImage)
                {
                    updateMessage();
                }
                else
                {
                    if (cGlobal.cRegDetails.IsRegistered)
                    {
                        btnRecoverallReg.Content = lang.cResourceManager.LoadString("IDS_RECOVER_SELECTED");
                        ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString("IDS_RECOVER_SELECTED");
                    }

                    UpdateButtonMessage();
                }
            }
        }

        private void DisableRecoverDuringCountDown()
        {
            // At exactly 59 the button is left as it is; any other countdown value disables it.
            if (cGlobal.CountDown != 59)
            {
                btnRecoverallReg.IsEnabled = false;
            }
        }

        private void UnselectAllPhotos()
        {
            isSelectedAll = false;
            // Only when the select-all box is already unchecked is the selection itself cleared.
            // Otherwise the display is just refreshed from the current checks.
            if (chkSelectAll.IsChecked == false)
            {
                chkSelectAll.IsChecked = false;
                Select(false);
                chkSelectAll1.IsChecked = false;
                GmailFunctionalityAdded();
                UpdateSelectAllVisibility();

            }
            else
            {
                GmailFunctionalityAdded();
                UpdateSelectAllVisibility();
            }

            // Runs in both branches, so the buttons always match the selection that results.
            EnableorDisableButton();
        }

        private void EnableBtnRecoverAll()
        {
            // Registered, unexpired users skip this block, and their buttons keep whatever state
            // they had.
            if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
            {
                // Enables both recover buttons when at least one image is checked: 3 checked
                // enables them, 0 disables them.
                if (Convert.ToInt32(cGlobal.PRImageList
                 .Where(m => m.IsChecked == true)
                 .ToList().Count()
                 .ToString()) > 0)
                {
                    btnRecoverallReg.IsEnabled = true;
                    ucFooterreg.btnRecoverALL.IsEnabled = true;
                }
                else
                {
                    btnRecoverallReg.IsEnabled = false;
                    ucFooterreg.btnRecoverALL.IsEnabled = false;
                }
            }

        }

        internal void UpdateSelectAllVisibility()
        {
            // Counts checked items and all items. If they are equal, the list counts as fully
            // selected, and an empty list (0 == 0) counts as fully selected too.
            var count1 = cGlobal.PRImageList
                       .Where(m => m.IsChecked == true).ToList()
                       .Count().ToString();

            var count = cGlobal.PRImageList.Count().ToString();

            if (Convert.ToInt32(count1) == Convert.ToInt32(count))
            {
                // The two checkboxes swap places: chkSelectAll shows checked when everything is
                // selected, and chkSelectAll1 shows for a partial selection.
                chkSelectAll.Visibility = Visibility.Visible;
                chkSelectAll1.Visibility = Visibility.Collapsed;
                chkSelectAll.IsChecked = true;
            }
            else
            {
                chkSelectAll.Visibility = Visibility.Collapsed;
                chkSelectAll1.Visibility = Visibility.Visible;
            }
        }

        private void ShowAnimation()
        {
            // Runs the grid switch through MainWindow.UiInvoke and does not change the controls
            // directly.
            MainWindow.UiInvoke(ShowAnimationGrid);
        }

        private void ShowAnimationGrid()
        {
            animationGrid.Visibility = Visibility.Visible;
            // Hidden rather than Collapsed keeps the list's layout space while the animation is
            // shown.
            gdListView.Visibility = Visibility.Hidden;
        }
    }
}
