/*
 * Keeps the selected-image count text box in step with the image lists. RefreshList counts the
 * checked entries in the global full image list, and the two selection handlers scroll the chosen
 * item into view and take the count from TotalImageCount. All three show the global
 * recovered-image total instead while the recover view flag is set. Each runs its work through
 * Dispatcher.Invoke, so the text box is changed on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System.Drawing;
using System.Windows.Threading;
using PhotoRecoveryWPF.CustomizedControl;
using System.Security.Permissions;
using System.IO;

namespace PhotoRecoveryWPF
{
    public partial class MainWindow : Window
    {
        private void RefreshList()
        {
            // Declared outside the lambda so the dispatched delegate can assign it.
            int TotalCount = 0;

            Dispatcher.Invoke(new Action(() =>
            {
                // Counts only entries whose IsChecked equals true; for example, five entries with
                // three checked gives 3.
                TotalCount = cGlobal.PRImageFullyList.Where(w => w.IsChecked == true).ToList().Count();

                // In the recover view the stored recovered total is shown instead of the checked
                // count.
                if (cGlobal.isRecoverImageView)
                { MainWindow.appMainWnd.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                else
                {
                    MainWindow.appMainWnd.tbTotalSelectedImage.Text = TotalCount.ToString();
                }
            }));
        }

        private void lstInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                ListBox data = sender as ListBox;
                // The sender must be a ListBox; the as-cast gives null for any other sender, and
                // this call would then fail.
                data.ScrollIntoView(data.SelectedItem);
                // The event's original source is expected to be a ListView, since lv is
                // dereferenced right after.
                ListView lv = e.OriginalSource as ListView;
                ListBoxItem lvItem = (ListBoxItem)lv.ItemContainerGenerator.ContainerFromItem(lv.Items.CurrentItem);
                object item = lv.SelectedItem;
                object item2 = ((ListView)e.OriginalSource).SelectedItem;

                // With no selection the count text is left unchanged.
                if (item2 != null)
                {
                    string datsrc = lv.SelectedItem.ToString();
                    object org = ((ListView)e.OriginalSource).DataContext;
                    object nam = lv.SelectedItem;
                    CheckBox cb = (CheckBox)lv.FindName(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104438));
                    // Hard cast, so the selected item must be a PhotoRecoveryImageList.
                    PhotoRecoveryImageList pir = (PhotoRecoveryImageList)item2;

                    if (cGlobal.isRecoverImageView)
                    { tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                    else
                    {
                        // Unlike RefreshList, this count comes from TotalImageCount rather than
                        // from the checked-item query.
                        tbTotalSelectedImage.Text = TotalImageCount().ToString();
                    }
                }
            }));
        }

        /// <summary>
        /// Same steps as lstInfo_SelectionChanged, attached as a separate selection handler.
        /// </summary>
        private void lstInfo_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                ListBox data = sender as ListBox;
                data.ScrollIntoView(data.SelectedItem);
                ListView lv = e.OriginalSource as ListView;
                ListBoxItem lvItem = (ListBoxItem)lv.ItemContainerGenerator.ContainerFromItem(lv.Items.CurrentItem);
                object item = lv.SelectedItem;
                object item2 = ((ListView)e.OriginalSource).SelectedItem;

                if (item2 != null)
                {
                    string datsrc = lv.SelectedItem.ToString();
                    object org = ((ListView)e.OriginalSource).DataContext;
                    object nam = lv.SelectedItem;
                    CheckBox cb = (CheckBox)lv.FindName(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104438));
                    PhotoRecoveryImageList pir = (PhotoRecoveryImageList)item2;

                    if (cGlobal.isRecoverImageView)
                    { tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString(); }
                    else
                    {
                        tbTotalSelectedImage.Text = TotalImageCount().ToString();
                    }
                }
            }));
        }
    }
}
