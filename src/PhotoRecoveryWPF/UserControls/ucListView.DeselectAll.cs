/*
 * Updates the list view's status messages, selection counters and tab panels in response to
 * licence state and selection actions. The status handler picks a message from the licence state
 * in cGlobal.cRegDetails. The select and deselect handlers compare the size of cGlobal.PRImageList
 * with the main window's total image count. They then refresh the shared selection state through
 * helper calls and write a count into tbTotalSelectedImage. When that total equals
 * cGlobal.TotalNoofRecoverImage, MainWindow.IsSelectionChanged is cleared. The two mouse handlers
 * swap which of dpList1 and dpList2 is visible and swap the matching tab images.
 */
namespace PhotoRecoveryWPF.UserControls
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using PhotoRecoveryWPF.CustomizedControl;
    using PhotoRecoveryWPF.DataClasses;
    using PhotoRecoveryWPF.DataClasses.Helper;
    using PhotoRecoveryWPF.DataClasses.lang;

    /// <summary>
    /// Interaction logic for ucListView.xaml
    /// </summary>
    public partial class ucListView : UserControl
    {
        private void ListViewCompositionTarget_Rendering()
        {
            // Clears all three text blocks first, so a registered, unexpired licence leaves them
            // empty.
            this.txtRecoverCouny.Text = "";
            this.lblPhoto.Text = "";
            this.txtrecoversucess.Text = "";

            if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {
                this.txtRecoverCouny.Text = cResourceManager.LoadString("RecovedSomePhotos");
            }

            // The two conditions cannot both hold, because the first requires an unexpired
            // licence: an unregistered, unexpired licence shows the partial-recovery message, and
            // an expired one shows the expiry message.
            if (cGlobal.cRegDetails.IsExpired)
            {
                this.txtRecoverCouny.Text = cResourceManager.LoadString("ExpireMSG");
            }
            
        }

        private void chkSelectAll1_Checked()
        {

    
        // The counts are compared as strings. For example, a total of 12 and 12 entries in
        // PRImageList gives "12" == "12", which ticks the select-all box.
        string _totalImageCount = MainWindow.MainWindowReference.TotalImageCount().ToString();
        GmailFunctionalityAdded();
        UpdateSelectedCountOnUi();
        if (cGlobal.PRImageList.Count().ToString() == _totalImageCount)
        {
            this.chkSelectAll1.IsChecked = true;
        }
        // Only a registered, unexpired licence updates the selected-count text and the
        // selection-changed flag.
        if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
        {
            if (cGlobal.IsSelectAll)
        {
            this.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
        }
        else
        {
            this.tbTotalSelectedImage.Text = TotalImageCount();
        }
        if (Convert.ToInt32(_totalImageCount) == Convert.ToInt32(cGlobal.TotalNoofRecoverImage.ToString()))
        {
            MainWindow.IsSelectionChanged = false;
        }
        }
         
        }

        private void btnDeselectAll_Click()
        {
            string _totalImageCount = MainWindow.MainWindowReference.TotalImageCount().ToString();
            // isSelectedAll records whether PRImageList held every image, and it is set before the
            // select-all state is reset below.
            if (cGlobal.PRImageList.Count().ToString() == _totalImageCount)
            {
                isSelectedAll = true;
            }
            else
            {
                 isSelectedAll = false;
            }
            // The box is unticked and cGlobal.IsSelectAll is cleared before the helpers run, so
            // they see select-all as off.
            this.chkSelectAll1.IsChecked = false;
            cGlobal.IsSelectAll = false;
            GmailFunctionalityAdded();
            UpdateSelectedCountOnUi();

            // While select-all is set, the recoverable total is shown. Otherwise the text comes
            // from this control's TotalImageCount.
            if (cGlobal.IsSelectAll)
            {
                this.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                this.tbTotalSelectedImage.Text = TotalImageCount();
            }
            if (Convert.ToInt32(_totalImageCount) == Convert.ToInt32(cGlobal.TotalNoofRecoverImage.ToString()))
            {
                MainWindow.IsSelectionChanged = false;
            }
        }

        private void btnDeselectAll1_Click()
        {
            string _totalImageCount = MainWindow.MainWindowReference.TotalImageCount().ToString();
            this.chkSelectAll1.IsChecked = false;

            UpdateSelectedCountOnUi();
            cGlobal.IsSelectAll = false;
            if (cGlobal.PRImageList.Count().ToString() == _totalImageCount)
            {
                isSelectedAll = true;
            }
            else
            {
                isSelectedAll = false;
            }

             GmailFunctionalityAdded();
            UpdateSelectedCountOnUi();

            if (cGlobal.IsSelectAll)
            {
                this.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                this.tbTotalSelectedImage.Text = TotalImageCount();
            }
            // Unlike btnDeselectAll_Click, this handler also calls updateMessage when the two
            // totals match.
            if (Convert.ToInt32(_totalImageCount) == Convert.ToInt32(cGlobal.TotalNoofRecoverImage.ToString()))
            {
                updateMessage();
                MainWindow.IsSelectionChanged = false;
            }
        }

        private void btnDeselectAll_MouseLeftButtonDown()
        {
            // Shows the second panel and swaps the tab images so the first tab looks disabled,
            // then asks MainWindow.CleanMemory to run.
            this.dpList1.Visibility = Visibility.Collapsed;
            this.dpList2.Visibility = Visibility.Visible;
            this.imgTitleReg.Source = BmptoImageSource(PhotoRecovery.Properties.Resources.pTab1Disable);
            this.imgTitle1Reg.Source = BmptoImageSource(PhotoRecovery.Properties.Resources.pTab2);
            MainWindow.CleanMemory();
        }

        private void btnDeselectAll1_MouseLeftButtonDown()
        {
            // Mirrors the handler above: the first panel becomes visible and the second tab image
            // is shown as disabled.
            this.dpList1.Visibility = Visibility.Visible;
            this.dpList2.Visibility = Visibility.Collapsed;
            this.imgTitleReg.Source = BmptoImageSource(PhotoRecovery.Properties.Resources.pTabEnable);
            this.imgTitle1Reg.Source = BmptoImageSource(PhotoRecovery.Properties.Resources.pTab2Disable);
            // Forces a garbage collection, then tells the runtime not to call the main window's
            // finalizer.
            GC.Collect();
            GC.SuppressFinalize(MainWindow.MainWindowReference);
        }
    }
}
