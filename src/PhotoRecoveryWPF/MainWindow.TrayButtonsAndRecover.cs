/*
 * Handles the main window's tray icon, toolbar and menu clicks, and the recover flow that saves
 * the checked photos to a folder the user picks. The tray balloon and the tray context menu route
 * back into OnClick, CloseApplication, m_oWindow_BalloonClicked and ctxMenuStrip1_Click. To
 * recover, onClickRecover checks the license, requires a checked photo in cGlobal.PRImageList,
 * fills the shared field nDir through FolderDialogBox, compares drive letters in
 * SamePathShowConfirmationMessageBox and checks free space, and then onBtnSkipNext_Click switches
 * to the Recover tab and calls f_DoRecover. Most handlers catch every exception and only write its
 * message through cUtils.WriteToFile. Modal dialogs are shown between ApplyEffect and ClearEffect
 * on this window.
 */
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using ContextMenu = System.Windows.Forms.ContextMenuStrip;
using lang = PhotoRecoveryWPF.DataClasses.lang;
using linq = PhotoRecoveryWPF.DataClasses.Helper;
using MenuItem = System.Windows.Forms.ToolStripMenuItem;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace PhotoRecoveryWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Form Event

		/// <summary>
		/// Builds a tray menu with two items, exit and maximize, each tagged with the strip that
		/// owns it. If building fails part way, the exception is logged and the strip is still
		/// returned with whatever items were added, so the caller never gets null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual ContextMenu CreateNotifiedContextMenu()
		{
			ContextMenu contextMenu = new ContextMenu();
			try
			{
				MenuItem menuItem = new MenuItem();
				menuItem.Text = lang.cResourceManager.LoadString("lbl_messagebox_exitapp");
				menuItem.Tag = contextMenu;
				// The exit item calls CloseApplication through an anonymous delegate, while the
				// maximize item shares OnClick with the balloon click handler.
				menuItem.Click += delegate { this.CloseApplication(); };
				contextMenu.Items.Add(menuItem);
				MenuItem menuItem2 = new MenuItem();
				menuItem2.Text = lang.cResourceManager.LoadString("lbl_mainwindow_maximizephotorecovery");
				menuItem2.Tag = contextMenu;
				menuItem2.Click += new EventHandler(this.OnClick);
				contextMenu.Items.Add(menuItem2);
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("{0} CreateNotifiedContextMenu >> {1}", this, ex.Message));
			}
			return contextMenu;
		}

		/// <summary>
		/// Forwards to the five-argument overload with string.Empty as the tooltip text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowNotifyIcon(int timeout, string sTitle, string sText, object Tag = null)
		{
			this.ShowNotifyIcon(timeout, sTitle, sText, string.Empty, Tag);
		}

		/// <summary>
		/// Sets the icon and balloon text, shows the balloon for timeout milliseconds, and then
		/// stores Tag on IcoMain, where the click handlers can read it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowNotifyIcon(int timeout, string sTitle, string sText, string sNotifyToolTopText, object Tag = null)
		{
			try
			{
				this.IcoMain.Icon = PhotoRecovery.Properties.Resources.RecoverLogoSquareIcon_32;
				this.IcoMain.BalloonTipText = sText;
				this.IcoMain.BalloonTipTitle = sTitle;
				this.IcoMain.ShowBalloonTip(timeout);
				this.IcoMain.Tag = Tag;
				// Each handler is removed before it is added, so repeated calls leave one
				// subscription per event; without the -= every balloon shown would add another
				// OnClick and one click would run it several times. The freshly built
				// MouseEventHandler is still removed, because delegates compare equal by target
				// and method.
				this.IcoMain.BalloonTipClicked -= OnClick;
				this.IcoMain.BalloonTipClicked += OnClick;
				this.IcoMain.DoubleClick -= m_oWindow_BalloonClicked;
				this.IcoMain.DoubleClick += m_oWindow_BalloonClicked; 
				this.IcoMain.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.ctxMenuStrip1_Click);
				this.IcoMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctxMenuStrip1_Click);
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("{0} ShowNotifyIcon(int,string,string,object=null) >> {1}", this, ex.Message));
			}
		}

        /// <summary>
        /// Opens ContextMenuHelp to the right of recoverBtn with offsets taken from
        /// btncontextmenu's rendered size; a button 60 high and 80 wide gives a vertical offset of
        /// 20 and a horizontal offset of 103.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContextMenu_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ContextMenuHelp.PlacementTarget = this.recoverBtn;
                ContextMenuHelp.Placement = PlacementMode.Right;
                ContextMenuHelp.VerticalOffset = btncontextmenu.ActualHeight - 40;
                ContextMenuHelp.HorizontalOffset = btncontextmenu.ActualWidth + 23;
                ContextMenuHelp.IsOpen = true;
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("ContextMenu_Click >> " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mnuOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // nDir is the folder that FolderDialogBox writes during onClickRecover.
                OpenFolderLocation(nDir);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("mnuOpenFolder_Click >> " + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AlivateNowClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hands a fixed link and a null second argument to FireBuyNowOrRenewLink.
                FireBuyNowOrRenewLink("http://www.photo-tools.example/alb/photorecoveryalb.php#GetCode", null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("AlivateNowClick >> " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the Settings dialog modally with the window dimmed, and then marks Setting as the
        /// selected menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Forms.win_Settings objSettingForm = new Forms.win_Settings();
                objSettingForm.Activate();
                objSettingForm.Owner = this;
                f_hideLeftPanel();
                ApplyEffect(this);
                objSettingForm.ShowDialog();
                ClearEffect(this);

                this.SelectedMenu = DataClasses.Helper.cEnums.SelectMenu.Setting;
                // When the dialog applied new settings, the earlier results are dropped: the
                // select-all and enhanced flags are reset and the product collection and both
                // image lists are emptied.
                if (linq.cGlobal.IsSettingApplied)
                {
                    this.m_bSelctAll = false;
                    this.m_bIsPhotoEnhanced = false;
                    PhotoRecovery.DataClasses.MainViewModel.products.Clear();
                    // The collection is cleared before it is set to null, so products is left null
                    // rather than empty.
                    PhotoRecovery.DataClasses.MainViewModel.products = null;
                    linq.cGlobal.PRImageList.Clear();
                    linq.cGlobal.PRImageFullyList.Clear();
                    // Only with the Results tab open is the view rebuilt and the flag reset.
                    // Otherwise IsSettingApplied stays true, and ResizeWindow then leaves
                    // ResultBtn as it is.
                    if (this.ResultTab.IsSelected== true)
                    {
                        OpenSettingAndClearResult(null, null);
                        linq.cGlobal.IsSettingApplied = false;
                    }
                }

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("btnSetting_Click >> " + ex.Message);
            }
        }

        /// <summary>
        /// Both register handlers open the same view through UC_RegisterShow. This one takes a
        /// mouse event and menuRegistr_Click takes a routed event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void menuRegistered_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                UC_RegisterShow();				
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} menuRegistered_Click >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void menuRegistr_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
				UC_RegisterShow();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} menuRegistr_Click >> {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// The refresh worker starts with argument true only when it is idle, so a click during a
        /// refresh is ignored instead of making RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRefresh_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                if (!m_oWorkerRefresh.IsBusy)
                {
                    m_oWorkerRefresh.RunWorkerAsync(true);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} btnRefresh_MouseDown >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                f_hideLeftPanel();
                if (!m_oWorkerRefresh.IsBusy)
                {
                    m_oWorkerRefresh.RunWorkerAsync(true);
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} btnRefresh_Click >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void menuAbout_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // btnAbout_Click does not read its arguments, so nulls are passed.
                btnAbout_Click(null, null);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} menuAbout_MouseDown >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // About opens only when no scan is running and About is not already the current
                // menu, so a repeated click does not rebuild the view.
                if (!isScanning && this.CurrentSelectMenu != cGlobal.eSelectMenu.About)
                {
                    f_hideLeftPanel();
                    UC_AboutPR();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} btnAbout_Click >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnStartScan_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers there is no try/catch here, so an exception from
            // StartScanPR reaches the caller.
            StartScanPR();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnStopScan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the progress control exists, its stop button and hyperlink are disabled so
                // that stop cannot be requested twice, and the scan timer is halted. stopScan runs
                // in either case.
                if (ucScanProgress != null)
                {
                    ucScanProgress.btnStop.IsEnabled = false;
                    ucScanProgress.hyperlink1.IsEnabled = false;
                    m_oScanTimer.Stop();
                }
                stopScan();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} btnStopScan_Click >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void h_PageMouseDown(object sender, MouseButtonEventArgs m)
        {
            try
            {
                // Only a left click hides the left panel; null arguments and other buttons do
                // nothing.
                if (m != null && m.ChangedButton == MouseButton.Left)
                {
                    f_hideLeftPanel();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} h_PageMouseDown >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeWindow(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns to the Home tab with a 100-high canvas, disables the Home button and
                // enables the other tab buttons.
                MyCanvas.Height = 100;
                HomeTab.IsSelected = true;
                HomeBtn.IsEnabled = false;
                aboutBtn.IsEnabled = true;
                settingBtn.IsEnabled = true;
                SettingTabBtn.IsEnabled = true;
                HelpTabBtn.IsEnabled = true;
                // The Results button comes back only when the settings have not changed since the
                // scan and at least one recoverable image was counted.
                if (!linq.cGlobal.IsSettingApplied && linq.cGlobal.TotalNoofRecoverImage > 0)
                {
                    this.ResultBtn.IsEnabled = true;
                }
                string sLabelText = Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue("InstValidationCode", ""));
                // The footer is enabled only when the stored InstValidationCode is not empty and
                // equals the text on the unregistered view's register button.
                if (!string.IsNullOrEmpty(sLabelText) && sLabelText == ctrlmain.ucUnRegistered.btnRegister.Content.ToString())
                {
                    this.ctrlmain.ucFooterreg.IsEnabled = true;
                }
            }
            catch(Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} ResizeWindow >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onLoadMainWindow(object sender, RoutedEventArgs e)
        {
            // The canvas height is set outside the try, so a failure there is not logged. The Scan
            // tab is selected only while the scan worker is idle.
            MyCanvas.Height =  150;
            try
            {
                if (!m_oWorkerScan.IsBusy)
                {
                    this.ScanTab.IsSelected = true;
                }

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} onLoadMainWindow >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenSettingAndClearResult(object sender, RoutedEventArgs e)
        {
            // btnSetting_Click calls this with null arguments once new settings have been applied.
            try
            {
                // ClearResult runs synchronously first. Showing the Results tab is queued at Render
                // priority so that it runs only after the clear, and BgWork_DoWork (which reads the
                // results again) is then called directly on this thread.
                Dispatcher.Invoke(new Action(ClearResult), null);
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => ResultBtn_Click(null, null)), DispatcherPriority.Render, null);
                BgWork_DoWork();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} OpenSettingAndClearResult >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Image_MouseLeftButtonUp(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList pList)
        {
            try
            {
                PhotoRecovery.Forms.win_NoPreviewableImage objNoPreview = new PhotoRecovery.Forms.win_NoPreviewableImage();
                objNoPreview.SelectedPhoto = pList.ImageData;
                objNoPreview.ImgList = pList;
                objNoPreview.PhotoID = pList.PhotoID;
                objNoPreview.Owner = this;
                ApplyEffect(this);
                objNoPreview.Activate();
                objNoPreview.ShowDialog();
                ClearEffect(this);
                objNoPreview.Close();
                // After the dialog closes, the selected count shows TotalNoofRecoverImage when
                // blnReCalculatedImageSize is set, and a fresh TotalImageCount otherwise.
                if (linq.cGlobal.blnReCalculatedImageSize)
                {
                    this.ScanView.tbTotalSelectedImage.Text = linq.cGlobal.TotalNoofRecoverImage.ToString();
                }
                else
                {
                    this.ScanView.tbTotalSelectedImage.Text = TotalImageCount().ToString();
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} Image_MouseLeftButtonUp >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PurchaseNowPopup_Nag()
        {
            try
            {
                PhotoRecovery.Forms.frmPurchaseNow objPurchase = new PhotoRecovery.Forms.frmPurchaseNow();
                // With an expired license the dialog shows the expiry texts. Otherwise it leads
                // with the recoverable count, so 42 images give "42 " followed by the items-lost
                // text.
                if (linq.cGlobal.cRegDetails.IsExpired)
                {
                    objPurchase.tbDeletedPhotos.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("lbl_prcontentdialog_licensekeyexpirerecover");
                    objPurchase.hyperlinkText.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("lbl_prcontentdialog_licensekeyexpirerecover_extendexpirydate");
                }
                else
                {
                    objPurchase.tbDeletedPhotos.Text = linq.cGlobal.TotalNoofRecoverImage.ToString() + " " + PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("lbl_prcontentdialog_itemslost");
                    objPurchase.hyperlinkText.Text = PhotoRecoveryWPF.DataClasses.lang.cResourceManager.LoadString("lbl_prcontentdialog_itemslost_buynowtoactivatesoftware");
                }

                objPurchase.tbtotalPhotos.Text = linq.cGlobal.TotalNoofRecoverImage.ToString();
                // The total size is formatted from TotalNoofRecoverSize by StrFormatByteSize.
                objPurchase.tbtotalSize.Text = cProgramVariableMethods.StrFormatByteSize(linq.cGlobal.TotalNoofRecoverSize);
                objPurchase.Owner = this;
                // ClearEffect runs before ApplyEffect, so the window starts from no effect even if
                // one was already set when the nag opened.
                ClearEffect(this);
                ApplyEffect(this);
                objPurchase.Activate();
                objPurchase.ShowDialog();
                ClearEffect(this);
                objPurchase.Close();
                objPurchase = null;

            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} Image_MouseLeftButtonUp >> {1}", this, ex.Message));
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onBtnSkipNext_Click()
        {
            try
            {
                ((System.Windows.FrameworkElement)this.MyCanvas).Height = (double)100;
                // The Recover tab and CurrentSelectMenu are set before f_DoRecover runs. The
                // callers set CurrentBackWorkerType to Recover beforehand.
                this.RecoverTab.IsSelected = true;

                this.CurrentSelectMenu = cGlobal.eSelectMenu.Recover;
                f_DoRecover();
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} onBtnSkipNext_Click >> {1}", this, ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_delete_easecondir(string is_dirnm)
        {
            try
            {
                // onClickRecover calls this on nDir when the user declines the same-drive warning
                // or cancels the folder dialog.
                cGlobal.DeleteFilesIfEmpty(is_dirnm);
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile(string.Format("{0} f_delete_easecondir >> {1}", this, ex.Message));
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogResult FolderDialogBox(ref string FolderPath)
		{
			// The result stays Cancel unless the dialog returns OK, and also when an exception is
			// caught.
			DialogResult dialogResult = System.Windows.Forms.DialogResult.Cancel;
			try
			{
				FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
				folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
				// FolderPath is overwritten with the default save location before the dialog
				// opens, so after Cancel the caller's variable holds that location, not its
				// earlier value.
				FolderPath = PhotoRecoveryWPF.DataClasses.Helper.cGlobal.getSaveLocationDirectory();
				// The default location is preselected only while IsRunningApplication is set, and
				// the flag is cleared at once, so only the first dialog opened that way starts
				// there.
				if (cProgramVariableMethods.IsRunningApplication)
				{
					cProgramVariableMethods.IsRunningApplication = false;
					folderBrowserDialog.SelectedPath = FolderPath;
				}
				if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					FolderPath = folderBrowserDialog.SelectedPath;
					dialogResult = System.Windows.Forms.DialogResult.OK;
				}
				else
				{
					dialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				if (folderBrowserDialog.SelectedPath == null)
				{
					this.FolderDialogBox(ref FolderPath);
				}
				// The dialog is disposed here on a normal return.
				folderBrowserDialog.Dispose();
			}
			catch (Exception e)
			{
				cUtils.WriteToFile(string.Format("{0} Check_Folder_dialog >> {1}", this, e.Message));
			}
			return dialogResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageBoxResult SamePathShowConfirmationMessageBox(string strPath)
		{
			MessageBoxResult result = MessageBoxResult.Cancel;
			try
			{
				string strTemp = string.Empty;
				// The source drive comes from the RememberLocation registry value, or from
				// SelectedDriveName when that value is empty.
				string sLabelText = Convert.ToString(cProgramVariableMethods.GetUserAppDataRegistryValue("RememberLocation", ""));
				if (!string.IsNullOrEmpty(sLabelText))
				{
					strTemp = sLabelText;
				}
				else
				{
					strTemp = cProgramVariableMethods.SelectedDriveName;
				}
				if (strTemp == "")
				{
					strTemp = cProgramVariableMethods.SelectedDriveName;
				}
				// A destination path shorter than three characters, or an empty source, skips the
				// check and returns Cancel.
				if (strPath.Length >= 3 && strTemp != "")
				{
					// Only the destination's first character is compared, with ordinal string
					// equality, so case matters. For "D:\Out" and a stored "D:\Photos" both sides
					// are "D", and the warning is shown.
					string text = strPath.Substring(0, 1);
					string text2 = string.Empty;
					try
					{
						// A stored value of up to three characters that contains a backslash after
						// its first character, such as "E:\", is cut down to its drive letter
						// through GetSubstringByString. A longer value is cut to the drive letter
						// before its colon ("D" of "D:\Photos" or of the selected drive's "Data(D:\)").
						text2 = ((strTemp.Length <= 3) ? ((strTemp.IndexOf("\\") > 0) ? cGlobal.GetSubstringByString("\\", @":\", strTemp).Substring(0, 1) : strTemp) : strTemp.Substring(strTemp.IndexOf(":") - 1, 1));
					}
					catch (Exception)
					{
						// When cutting fails, such as for a long value without a colon, where
						// IndexOf gives -1 and Substring throws, the whole stored value is
						// compared instead.
						text2 = strTemp;
					}
					if (text == text2)
					{
						// Message boxes opened by the running-application check are removed before
						// the same-drive warning appears.
						this.f_RemoveMessageBoxRunningApplication();
						if (PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, lang.cResourceManager.LoadString("lbl_messagebox_mainwindow_help_saverecoveredphotostosamedrive"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.YesNo, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Exclamation, false, "") == MessageBoxResult.Yes)
						{
							result = MessageBoxResult.Yes;
						}
						else
						{
							result = MessageBoxResult.No;
						}
					}
					else
					{
						// A different drive returns None, which onClickRecover treats like a
						// confirmed save.
						result = MessageBoxResult.None;
					}
				}
			}
			catch (Exception ex)
			{
				result = MessageBoxResult.Cancel;
				cUtils.WriteToFile(string.Format("{0} SamePathShowConfirmationMessageBox >> {1}", this, ex));
			}
			return result;
		}

		/// <summary>
		/// Recovers the photos a photo search lists: they are the list's photos, so as the Recover button does.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void recoverPhotoSearch(object sender, RoutedEventArgs e)
		{
			onClickRecover(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void onClickRecover(object sender, RoutedEventArgs e)
		{
			try
			{
				// An unregistered or expired license goes straight to the purchase nag. The
				// checked photos are counted over a ToList copy of PRImageList.
				if (linq.cGlobal.cRegDetails.IsRegistered && !linq.cGlobal.cRegDetails.IsExpired)
				{
					if ((from p in linq.cGlobal.PRImageList.ToList<PhotoRecoveryImageList>()
				where p.IsChecked
				select p).Count<PhotoRecoveryImageList>() > 0)
			{
				// nDir is passed by ref, so after this call it holds the chosen folder, or the
				// default save location after Cancel.
				if (this.FolderDialogBox(ref nDir) == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						// Yes means the user accepted the same-drive warning and No means they
						// declined it. None, for a different drive, and Cancel, for a short path
						// or an error, both fall through to the free-space branch and recover as
						// well.
						MessageBoxResult messageBoxResult = this.SamePathShowConfirmationMessageBox(nDir);
						if (messageBoxResult == MessageBoxResult.Yes)
						{
							// The free-space check is made on the root of the destination, for
							// example "D:\" for "D:\Out".
							if (cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(nDir)))
							{
								this.CurrentBackWorkerType = cGlobal.eBackWorkerType.Recover;
								this.onBtnSkipNext_Click();
							}
							else
							{
								PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, lang.cResourceManager.LoadString("lbl_messagebox_recover_applicationrequested500mbfreespace"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
							}
						}
						else if (messageBoxResult == MessageBoxResult.No)
						{
							this.f_delete_easecondir(nDir);
						}
						else if (cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(nDir)))
						{
							this.CurrentBackWorkerType = cGlobal.eBackWorkerType.Recover;
							this.onBtnSkipNext_Click();
						}
						else
						{
							PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, lang.cResourceManager.LoadString("lbl_messagebox_recover_applicationrequested500mbfreespace"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
						}
					}
					catch (Exception ex)
					{
						cUtils.WriteToFile(string.Format("{0} onClickRecover(sender,e) >> {1}", this, ex.Message));
					}
				}
				else
				{
					// When the dialog is cancelled, nDir holds the default save location, and that
					// folder is handed to f_delete_easecondir.
					this.f_delete_easecondir(nDir);
				}
			}
			else
			{
				// Nothing is checked, so a message is shown instead of the folder dialog.
				PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.Show(this, lang.cResourceManager.LoadString("lbl_messagebox_recover_nostateselectedallit"), cGlobal.GetProductNameFromDesc(), MessageBoxButton.OK, PhotoRecoveryWPF.CustomizedControl.WpfMessageBox.MessageBoxImage.Asterisk, false, "");
			}
				}
				else
				{
					PurchaseNowPopup_Nag();
				}
			}
			catch (Exception ex2)
			{
				cUtils.WriteToFile(string.Format("{0} onClickRecover >> {1}", this, ex2.Message));
			}
		}

        #endregion
    }
}
