/*
 * Code-behind for the scan-results list control. The constructor registers the license, builds the
 * XAML, hooks one handler to every check box toggle inside listBox1, and fills labels from the
 * resource strings. Button and check-box handlers change shared static state in cGlobal (page,
 * IsDetailViewActive, CheckDataCheckbox) or the main window's select-all check box, mostly through
 * MainWindow.UiInvoke. Most of them do nothing while cGlobal.isRecoveryInprogress is set.
 * Exceptions are written to the log with cUtils.WriteToFile and not rethrown, so callers never see
 * a failure.
 */
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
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

namespace PhotoRecoveryWPF.UserControls
{
   public partial class ucListView : UserControl
   {
      /// <summary>
      /// Static, so one value is shared by every instance of this control.
      /// </summary>
      public static bool isSelectedAll;

      private static readonly DependencyProperty ListViewProperty;

      /// <summary>
      /// Backing field for IsChecked.
      /// </summary>
      bool _IsChecked;
      public bool IsChecked
      {
         get
         {
            return this._IsChecked;
         }
         set
         {
            this._IsChecked = value;
            // Raised on every assignment, even when the value does not change, so listeners can
            // get repeated notifications.
            this.NotifyPropertyChanged("IsChecked");
         }
      }

      #region INotifyPropertyChanged Members

      /// <summary>
      /// Raised by NotifyPropertyChanged with the name of the changed property.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      private void NotifyPropertyChanged(String info)
      {
         try
         {
            // With no subscribers the event is null, so this check keeps the call from throwing;
            // an exception from a handler is logged and swallowed below.
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
         }
         catch (Exception ee)
         {
            cUtils.WriteToFile(string.Format("error NotifyPropertyChanged : {0} : (Exception:{1})", this, ee.Message));
         }
      }
      #endregion

      #region INotifyPropertyChanged Members

      /// <summary>
      /// A separate event from PropertyChanged: subscribers of one get nothing from the other
      /// notifier.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged_Filter;

      private void NotifyPropertyChanged_Filter(String info)
      {
         try
         {
            if (PropertyChanged_Filter != null)
            {
               PropertyChanged_Filter(this, new PropertyChangedEventArgs(info));
            }
         }
         catch (Exception ee)
         {
            // Uses the same log text as NotifyPropertyChanged, so the log does not show which of
            // the two events failed.
            cUtils.WriteToFile(string.Format("error NotifyPropertyChanged : {0} : (Exception:{1})", this, ee.Message));
         }
      }
      #endregion

      /// <summary>
      /// NoInlining keeps the JIT from inlining this method, so it stays a separate frame in stack
      /// traces.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ucListView()
      {
         // Runs before the try block, so an exception from license registration leaves the
         // constructor, unlike the failures below.
         AdOnsManager.RegisterLicense();

         try
         {
            // Must run before the handlers are added, because listBox1 only exists once the XAML
            // has been built.
            InitializeComponent();
            // A row's own check box (the list's template) refreshes the count and the buttons.
            listBox1.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(ItemCheckBox_Changed));
            // Registering on listBox1 catches Checked and Unchecked as they bubble up from any
            // ToggleButton inside it, so single rows need no handler of their own.
            listBox1.AddHandler(System.Windows.Controls.Primitives.ToggleButton.UncheckedEvent, new RoutedEventHandler(ItemCheckBox_Changed));

            // Skipped if InitializeComponent throws. The control is then left with default texts
            // and the error is only logged.
            LoadStringsFromIni();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile(string.Format("Exception at User Control Intialize Component: {0}", ex.Message));
         }
      }

      private void Unloaded_Container(object sender, CleanUpVirtualizedItemEventArgs e)
      {

      }

      /// <summary>
      /// this function sets the select all checkbox of the main window
      /// </summary>
      /// <param name="isSeleted"></param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Select(bool isSeleted)
      {

         try
         {
            // While a recovery is running, the select-all state is left alone.
            if (!cGlobal.isRecoveryInprogress)
            {
               // Setting IsChecked raises the check box's Checked or Unchecked event only when the
               // value really changes, so selecting twice in a row does no more work.
               MainWindow.UiInvoke(new Action(() => cGlobal.mw.chkSelectAll.IsChecked = isSeleted));
               MainWindow.CleanMemory();
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In BitmapToImage : " + ex.Message);
         }
      }
      private void btnView1Reg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               // The view flag is set before the deselect call, so that call already sees the
               // detailed view as active.
               MainWindow.UiInvoke(new Action(() => cGlobal.IsDetailViewActive = true));
               // The detailed list is shown in place of the grid.
               MainWindow.UiInvoke(new Action(btnDeselectAll1_MouseLeftButtonDown));
            }
            // Runs even during a recovery, unlike the view switch above.
            MainWindow.CleanMemory();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnView1Reg_Click : " + ex.Message);
         }
      }
      private void btnView2Reg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(() => cGlobal.IsDetailViewActive = false));
               // The grid view clears the flag and uses its own deselect handler, not the detailed
               // view's one.
               MainWindow.UiInvoke(new Action(btnDeselectAll_MouseLeftButtonDown));
            }
            MainWindow.CleanMemory();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnView2Reg_Click : " + ex.Message);
         }
      }

      private void chkSelectAll1_Checked(object sender, RoutedEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(() =>
               {
                  // Here the window is taken from Application.Current.MainWindow rather than
                  // cGlobal.mw; the cast assumes the application's main window is a MainWindow.
                  var mw = (MainWindow)Application.Current.MainWindow;
                  mw.chkSelectAll.IsChecked = true;
               }));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnSelectAllReg_Click : " + ex.Message);
         }
      }

      private void btnSelectAllReg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Goes through Select, so the recovery-in-progress guard applies here as well.
            Select(true);
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnSelectAllReg_Click : " + ex.Message);
         }
      }
      private void btnClearSelectionReg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            Select(false);
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnClearSelectionReg_Click : " + ex.Message);
         }
      }

      private void btnNextReg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Only the shared page counter changes here, for example 3 becomes 4. Unlike the view
            // buttons, paging is not blocked during a recovery, and this method checks no upper
            // bound.
            MainWindow.UiInvoke(new Action(() => cGlobal.page += 1));
            GC.Collect();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnNextReg_Click : " + ex.Message);
         }
      }

      private void btnPreviousReg_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Decrements with no lower-bound check in this method, for example 1 becomes 0, and
            // unlike Next it does not force a collection.
            MainWindow.UiInvoke(new Action(() => cGlobal.page -= 1));
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In btnPreviousReg_Click : " + ex.Message);
         }
      }

      private void UpdateSelectedCount()
      {
         try
         {
            // The count is updated through UiInvoke, so this method may be called from a worker
            // thread.
            MainWindow.UiInvoke(new Action(UpdateSelectedCountOnUi));
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In UpdateSelectedCount : " + ex.Message);
         }
      }

      /// <summary>
      /// flag true shows the loading spinner and disables select-all and recover; false restores them.
      /// </summary>
      private void UpdateCheckboxLoading(bool flag)
      {
         try
         {
            // The flag and this control are handed to a closure object, whose InvokeOnUi applies
            // the loading state.
            new LoadingStateClosure { Isflag = flag, owner = this }.InvokeOnUi();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In UpdateCheckboxLoading : " + ex.Message);
         }
      }

      public void GmailFunctionalityAdded()
      {
         try
         {
            // The count is refreshed first, then EnableorDisableButton is called directly on the
            // calling thread.
            MainWindow.UiInvoke(new Action(UpdateSelectedCountOnUi));
            EnableorDisableButton();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In GmailFunctionalityAdded : " + ex.Message);
         }
      }

      private void StartSelection(bool Isflag)
      {
         try
         {
            // Selection runs on a new thread so the UI stays responsive. A Thread is a foreground
            // thread by default, so it keeps the process alive until ApplySelection returns.
            Thread selectionThread = new Thread(new SelectAllClosure { isSeleted = Isflag }.ApplySelection);
            selectionThread.Start();
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In StartSelection : " + ex.Message);
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void LoadStringsFromIni()
      {
         try
         {
            // Layout for the registered build: header and registered text shown, unregistered text
            // collapsed, footer Recover All button visible.
            listHeaderReg.Visibility = System.Windows.Visibility.Visible;
            tbRegisterVersion.Visibility = System.Windows.Visibility.Visible;
            tbUnregisterVersion.Visibility = System.Windows.Visibility.Collapsed;
            ucFooterreg.btnRecoverALL.Visibility = System.Windows.Visibility.Visible;
         
            // Both Recover All buttons, the list's own and the footer's, use the same resource
            // key.
            btnRecoverallReg.Content = cResourceManager.LoadString(
               "Load_Image_RecoverAll");
            ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("Load_Image_RecoverAll");
            txtViewReg.Text = cResourceManager.LoadString("ViewHere"); 
            tbSelectedImage.Text = cResourceManager.LoadString("SelectedImage");
            btnView1Reg.ToolTip = cResourceManager.LoadString("DetailedView");
            btnView2Reg.ToolTip = cResourceManager.LoadString("ChronologicalView");
            selectChkBox.Text = cResourceManager.LoadString(
               "Load_Image_SelectChecBox");
            txtPhotoRecoverReg.Text = cResourceManager.LoadString(
               "Load_Image_recoverReg");
         }
         catch (Exception ex)
         {
            // If any lookup throws, the labels after it keep their previous text.
            cUtils.WriteToFile("Exception in LoadStringsFromIni : " + ex.Message);
         }
      }

      /// <summary>
      /// this function count the all items in scan result
      /// </summary>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public string TotalImageCount()
      {
         // Stays "0" when a recovery is running or when reading the count fails.
         string TotalCount = "0";
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               // The returned value is whatever the delegate has written by the time UiInvoke
               // returns.
               MainWindow.UiInvoke(new Action(() => TotalCount = cGlobal.TotalNoofRecoverImage.ToString()));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In TotalImageCount : " + ex.Message);
         }
         return TotalCount;
      }

      /// <summary>
      /// this function converts the bitmap image to bitmapimage source file
      /// </summary>
      /// <param name="bitmap"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      ImageSource BmptoImageSource(System.Drawing.Bitmap bitmap)
      {
         // Null is returned for a null bitmap or when the conversion fails.
         ImageSource bmpSource = null;
         try
         {
            if (bitmap != null)
            {
               // The bitmap is re-encoded as PNG so WPF can decode it from the stream. The stream
               // is rewound before BitmapFrame.Create reads it.
               MemoryStream ms = new MemoryStream();
               // PNG is lossless and keeps the alpha channel, so transparency survives the
               // conversion.
               bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
               ms.Position = 0;
               // The stream is not disposed, because with the default cache option BitmapFrame may
               // still read from it after Create returns.
               bmpSource = System.Windows.Media.Imaging.BitmapFrame.Create(ms);
               // Clearing these locals only drops this method's references; the caller's Bitmap is
               // neither disposed nor changed.
               ms = null;
               bitmap = null;

               MainWindow.CleanMemory();
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In BmptoImageSource : " + ex.Message);
         }
         return bmpSource;
      }

      public void chkSelectAll_Checked(object sender, System.Windows.RoutedEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(() =>
               {
                  // The log entry is written on the UI thread, just before the selection runs.
                  cUtils.WriteToFile("UI==> user clicked select all chkbox\n");
                  SelectAll(true, "user");
               }));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("Exception In chkSelectAll_Checked : " + ex.Message);
         }
      }

      #region Update Functions

      /// <summary>
      /// this function is called on click recover selected button // user defined recover functionality
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               MainWindow.UiInvoke(new Action(() =>
               {
                  // Plain recovery runs only when neither photo search nor current-view search is
                  // active; either search routes to recoverPhotoSearch. Both receive null sender
                  // and arguments.
                  if (!cGlobal.isPhotoSearch && !cGlobal.isCurrentViewSearchActive)
                  {
                     cGlobal.mw.onClickRecover(null, null);
                  }
                  else
                  {
                     cGlobal.mw.recoverPhotoSearch(null, null);
                  }
               }));
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile(string.Format("Exception in OnMouseLeftButtonDown : {0}", ex.Message));
         }
      }

      public void OnMouseLeftButtonDown_ClearEvents(object sender, MouseButtonEventArgs e)
      {

      }

      /// <summary>
      /// this function is used to clear the count  of selected checkboxes
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void OnMouseLeftButtonDown_ClearSelection(object sender, MouseButtonEventArgs e)
      {
         try
         {
            if (!cGlobal.isRecoveryInprogress)
            {
               // Returns early unless a data check box was marked. The flag is then cleared, so a
               // second click does nothing until something sets it again.
               if (!cGlobal.CheckDataCheckbox)
               {
                  return;
               }
               cGlobal.CheckDataCheckbox = false;
               // The button texts are reset only for registered or expired licenses; otherwise
               // they keep their current content.
               if (cGlobal.cRegDetails.IsRegistered ||
                   cGlobal.cRegDetails.IsExpired)
               {
                  btnRecoverallReg.Content = cResourceManager.LoadString("Load_Image_RecoverAll");
                  ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("Load_Image_RecoverAll");
               }
               // This control's own select-all box is cleared, which raises its Unchecked event if
               // it was checked.
               chkSelectAll.IsChecked = false;

               // Remove-then-add keeps exactly one subscription, because removing a handler that
               // is not attached does nothing. After three clear clicks the handler is still
               // attached only once.
               ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
               ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ClearEvents);
            }
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile(string.Format("Exception In OnMouseLeftButtonDown_ClearSelection : {0}", ex.Message));
         }
      }
      // Shows a message under the loading animation while photos are recovered.
      private void UpdateMessage(string sMessage)
      {
         // Sets Text directly, so it must run on the UI thread; updateMessage marshals the call
         // there.
         tbTotalCount1.Text = sMessage;
      }

      public void updateMessage()
      {
         try
         {
            // The message is a fixed English string and is not loaded from the resource manager.
            MainWindow.UiInvoke(new Action(() => UpdateMessage(">> Recovering SELECTED Files ")));
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile("error in ucListview updateMessage - " + ex.Message);
         }
      }


      /// <summary>
      /// this function will reset the text value of Recover all button
      /// </summary>
      public void UpdateButtonMessage()
      {
         try
         {
            MainWindow.UiInvoke(new Action(() => 
            {
               // Only the footer button is reset here; btnRecoverallReg keeps its current content.
               ucFooterreg.btnRecoverALL.Content = cResourceManager
                  .LoadString("Load_Image_RecoverAll");
            }));
         }
         catch (Exception ex)
         {
            cUtils.WriteToFile(string.Format("Exception At UpdateButtonMessage : {0}", ex.Message));
         }
      }
      #endregion
   }
}
