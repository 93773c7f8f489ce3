// Members of ucListView that no job reaches and that need names the program doesn't have, kept
// verbatim from the first commit. This file is left out of the build (PhotosRecovery.csproj,
// Compile Remove); README names each member and what it lacks.
using ControlResources;
using Microsoft.Win32;
using Photo_Recovery.ViewModels;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PresentationControls;
using RecoveryAll.Classes;
using RestrictingDrive.Classes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ViewFilters;

namespace PhotoRecoveryWPF.UserControls
{
   public partial class ucListView
   {
      // From ucListView.xaml.cs.
      /// <summary>
      /// this function will populate filesystem recover reccord from Filesystem Database
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void checkRecoverDB()
      {
         try
         {
            // A new list on each call. It gathers each PhotoId once, for the duplicate check
            // below.
            cGlobal.mul_lang_ScanningList = new List<string>(); //For ImageId Duplicates
            // && binds tighter than ||, so this runs for an unregistered copy that has not
            // expired, or for any expired copy. A registered, unexpired copy skips the block and
            // only frees memory below.
            if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired || cGlobal.cRegDetails.IsExpired)
            {
               int numberOfRecords = 0;
               cDataBase _reader = new cDataBase();
               DataTable DTRecords = _reader.GetRestorePointRecords();
               // Only rows whose Username matches this registry value are counted, but every row
               // is still added to the list.
               string loggedInUserName = Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue(cProgramVariableMethods.USERNAME, ""));
               foreach (DataRow rsRecoverRecordSet in DTRecords.Rows)
               {
                  int PhotoId = Convert.ToInt32(rsRecoverRecordSet["PhotoId"].ToString());
                  // A PhotoId that is not a number makes Convert.ToInt32 throw, which ends the
                  // loop and goes to the catch.
                  if (rsRecoverRecordSet["Username"].ToString() == loggedInUserName) numberOfRecords++;
                  // Dispatcher.Invoke blocks until the UI thread has added the row, so rows reach
                  // the list one at a time and in table order.
                  Dispatcher.Invoke(new Action(() => AddDBrecords(PhotoId)));

                  // Linear search, so each PhotoId enters the list only once. For example, rows 7,
                  // 7, 9 leave "7" and "9".
                  if (!cGlobal.mul_lang_ScanningList.Any(item => item == PhotoId.ToString()))
                  {
                     cGlobal.mul_lang_ScanningList.Add(PhotoId.ToString());
                  }
               }
               // Zero means no row belongs to the current user, even if rows from other users were
               // added above.
               if (numberOfRecords == 0)
               {
                  Dispatcher.Invoke(new Action(() =>
                  {
                     cUtils.WriteToFile("changing to UI to Delttetted no records is returned");
                     string strMessage = "No Files were found for recovery. Tip: Recover the files before cloning the device";

                     MessageBoxImage boxImage = MessageBoxImage.Warning;

                     // Only an rbRestart answer closes the app. Any other answer goes on to the
                     // home view.
                     if (mbResult.rbRestart == ShowDialog(strMessage, MessageBoxButton.OK, boxImage))
                     {
                        cUtils.ReallyCloseApp();
                     }

                     // src is set before btnHome_Click is called directly, with a null sender and
                     // null args.
                     cGlobal.cbHome.src = true;
                     cGlobal.cbHome.btnHome_Click(null, null);


                  }));
               }
               else
               {
                  Dispatcher.Invoke(new Action(() => GetRestorePointRecords(null, false, null)));
               }
               // Runs in both branches, so photo search is enabled again whether or not records
               // were found.
               Dispatcher.Invoke(new Action(() =>{
                  cGlobal.mw.btnPhotoSearch.IsEnabled = true;
               }));

            }
            // Runs even when the registration check skipped the block.
            MainWindow.CleanMemory();
         }
         catch (Exception ex)
         {
            // Errors are only logged, so the caller never sees a failure, and rows added before it
            // stay in the list.
            cUtils.WriteToFile("Exception in checkRecoverDB in ucListview : " + ex.Message);
         }
      }

      // From ucListView.xaml.cs.
      private void btnUnregisterSearchReg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Nothing happens while a recovery is running.
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(StartPreviewSearch));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnView2Reg_Click : " + ex.Message);
         }
      }

      // From ucListView.xaml.cs.
      /// <summary>
      /// this function is used to count the all record coount in scan result
      /// </summary>
      public void TotalCountList()
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(() =>
               {
                  // For example, with 42 results the panel shows the localized "scanningMessage"
                  // text, then " : 42".
                  cGlobal.mw.totalCountPanel1.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("scanningMessage") + " : " + cGlobal.BL_StartPageList.Count.ToString();
               }));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile(string.Format("Exception In TotalCountList : {0}", ex.Message));
         }
      }
     


      // From ucListView.DeselectAll.cs.
        private void chkSelectAll_Checked()
        {
            string _totalImageCount = MainWindow.MainWindowReference.TotalImageCount().ToString();
            GmailFunctionalityAdded();
            this.chkSelectAll.Visibility=Visibility.Visible;
            imageDetailsListView_SelectionChanged();

            // Compares the numbers as decimal strings, which matches only when the counts are
            // equal.
            if (cGlobal.PRImageList.Count().ToString() == _totalImageCount)
            {
                this.chkSelectAll1.IsChecked = true;
            }
           

            // When everything is selected, the recover count is shown. Otherwise the count comes
            // from TotalImageCount().
            if (cGlobal.IsSelectAll)
            {
                this.tbTotalSelectedImage.Text = cGlobal.TotalNoofRecoverImage.ToString();
            }
            else
            {
                this.tbTotalSelectedImage.Text = TotalImageCount();
            }
            // When every image is marked for recovery (for example 120 of 120), the buttons keep
            // their label and the selection flag is reset. With 80 of 120, both buttons are
            // relabelled "DeselectAll".
            if (Convert.ToInt32(_totalImageCount) == Convert.ToInt32(cGlobal.TotalNoofRecoverImage.ToString()))
            {
                MainWindow.IsSelectionChanged = false;
                return;
            }

            this.btnRecoverallReg.Content = cResourceManager.LoadString("DeselectAll");

            this.ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("DeselectAll");

        }


      // From ucListView.g.cs.
        private void chkSelectAll1_Checked(object sender, RoutedEventArgs e) {
            try {
                // Ignored while a process is running. Otherwise every grid item is checked on the
                // UI thread.
                if (!cGlobal.IsProcessRunning) {
                    MainWindow.UiInvoke(new Action(CheckAllGridItems));
                }
            } catch (Exception ex) {
                cUtils.WriteToFile("ucListView - chkSelectAll1_Checked : " + ex.Message);
            }
        }
   }
}
