/*
 * Runs photo processing on background workers and updates the main window when they finish, and
 * also switches the main window's tabs and the look of its navigation buttons. Both DoWork
 * handlers set the shared cGlobal.bIsFileScanningForImages flag and call ProcessRecoveredPhotos.
 * Both completion handlers clear that flag, refresh the result view and footer, re-enable
 * navigation and, for a registered unexpired copy, activate every product. ApplyEffect and
 * ClearEffect share the effectOverlay field, so ClearEffect acts only after ApplyEffect has shown
 * an overlay. EnableTab defers its work to EnableTabControl through the dispatcher, while
 * TotalImageCount waits for its count from the dispatcher; most methods log an exception's message
 * through cUtils.WriteToFile instead of throwing it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// The flag is set before processing starts, so code that reads it sees a scan in progress
		/// until a completion handler clears it. An exception from processing is caught and logged
		/// here, so the worker still completes without an error in RunWorkerCompletedEventArgs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The work runs on the worker's own thread, so RunWorkerCompleted follows the end of
			// ProcessRecoveredPhotos.
			try
			{
				cGlobal.bIsFileScanningForImages = true;
				this.ProcessRecoveredPhotos();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Does the same as backgroundWorker_DoWork, so any change to how scanning starts has to be
		/// made in both.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void scanWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// As in backgroundWorker_DoWork, completion follows the end of
				// ProcessRecoveredPhotos.
				cGlobal.bIsFileScanningForImages = true;
				this.ProcessRecoveredPhotos();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Handles the end of a worker in this order: clear the flag, reload scanned images into
		/// the result view, re-enable navigation, activate registered items, and only then
		/// reinitialise the footer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// The flag is cleared first so the refresh below sees scanning as finished and
				// ActivateRegisteredItem is passed false.
				cGlobal.bIsFileScanningForImages = false;
				GC.SuppressFinalize(this);
				CleanMemory();
				UiInvoke(delegate
				{
					MainWindow.resultView.setScannedImages();
				});
				if (!cGlobal.bIsFileScanningForImages)
				{
					this.EnabledDisabledTab(true);
				}
				_ = cGlobal.cRegDetails.IsExpired;
				// Only a registered copy whose registration has not expired activates its
				// products; for any other copy the items keep their current state.
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					// ToList takes a snapshot so the loop does not enumerate products directly
					// while ActivateRegisteredItem runs.
					MainViewModel.products.ToList<PhotoRecoveryImageList>().ForEach(delegate(PhotoRecoveryImageList x)
					{
						this.ActivateRegisteredItem(x, cGlobal.bIsFileScanningForImages);
					});
					// Reset again in case ActivateRegisteredItem set the flag during the loop.
					cGlobal.bIsFileScanningForImages = false;
				}
				UiInvoke(delegate
				{
					MainWindow.resultView.ucFooterreg.s_Init();
				});
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Differs from backgroundWorker_RunWorkerCompleted in three ways: it does not reload the
		/// scanned images, it reinitialises the footer before the activation loop instead of after
		/// it, and it sets the about button's visibility from the registration state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void scanWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				cGlobal.bIsFileScanningForImages = false;
				GC.SuppressFinalize(this);
				CleanMemory();
				UiInvoke(delegate
				{
					MainWindow.resultView.ucFooterreg.s_Init();
				});
				if (!cGlobal.bIsFileScanningForImages)
				{
					this.EnabledDisabledTab(true);
				}
				// An expired registration hides the about button, and a registered unexpired one
				// shows it; an unregistered copy that has not expired leaves the button as it was.
				if (cGlobal.cRegDetails.IsExpired)
				{
					UiInvoke(delegate
					{
						this.aboutBtn.Visibility = Visibility.Hidden;
					});
				}
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					UiInvoke(delegate
					{
						this.aboutBtn.Visibility = Visibility.Visible;
					});
					MainViewModel.products.ToList<PhotoRecoveryImageList>().ForEach(delegate(PhotoRecoveryImageList x)
					{
						this.ActivateRegisteredItem(x, cGlobal.bIsFileScanningForImages);
					});
					cGlobal.bIsFileScanningForImages = false;
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// A registered copy's photo, once its image is built: check box on, recover link off, and
		/// marked while images are still being built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ActivateRegisteredItem(PhotoRecoveryImageList x, bool bImagesInWork)
		{
			x.IsChkActive = true;
			x.IsRecoverActive = false;
			x.IsProcessPart = bImagesInWork;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void idleWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		/// <summary>
		/// Runs on every status change of listBox1's container generator but acts only at
		/// ContainersGenerated, when containers exist. It then moves keyboard focus to the selected
		/// row. A SelectedIndex of -1 means nothing is selected and is skipped, and a row with no
		/// generated container gives null from the as-cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox1_ContainerStatusChanged(object sender, EventArgs e)
		{
			try
			{
				if (resultView.listBox1.ItemContainerGenerator.Status ==
				GeneratorStatus.ContainersGenerated)
				{
					int selectedIndex = resultView.listBox1.SelectedIndex;
					if (selectedIndex >= 0)
					{
						ListBoxItem listBoxItem = resultView.listBox1.ItemContainerGenerator.
						ContainerFromIndex(selectedIndex) as ListBoxItem;
						if (listBoxItem != null)
						{
							listBoxItem.Focus();
						}
					}
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Does the same as listBox1_ContainerStatusChanged, for listBox2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listBox2_ContainerStatusChanged(object sender, EventArgs e)
		{
			try
			{
				if (resultView.listBox2.ItemContainerGenerator.Status ==
				GeneratorStatus.ContainersGenerated)
				{
					int selectedIndex = resultView.listBox2.SelectedIndex;
					if (selectedIndex >= 0)
					{
						ListBoxItem listBoxItem = resultView.listBox2.ItemContainerGenerator.
						ContainerFromIndex(selectedIndex) as ListBoxItem;
						if (listBoxItem != null)
						{
							listBoxItem.Focus();
						}
					}
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Dims the main window by showing a borderless black window at 0.7 opacity over it, sized
		/// to this window. The reference is kept in effectOverlay so that ClearEffect can close it
		/// later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyEffect(Window win)
		{
			try
			{
				Window window = new Window
				{
					ShowInTaskbar = false,
					Background = Brushes.Black,
					Opacity = 0.7,
					AllowsTransparency = true,
					WindowStyle = WindowStyle.None,
					WindowState = WindowState.Normal,
					WindowStartupLocation = WindowStartupLocation.CenterOwner
				};
				this.effectOverlay = window;
				this.effectOverlay.Height = base.Height;
				this.effectOverlay.Width = base.Width;
				// Owner makes CenterOwner place the overlay over this window and keeps it in front
				// of it; WPF accepts AllowsTransparency only together with WindowStyle.None, which
				// is set above.
				this.effectOverlay.Owner = this;
				this.effectOverlay.Show();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearEffect(Window win)
		{
			try
			{
				// Does nothing when no overlay is showing. Setting Topmost on and then off brings
				// this window to the front without leaving it topmost.
				if (this.effectOverlay != null)
				{
					this.effectOverlay.Close();
					this.effectOverlay = null;
					this.Activate();
					Topmost = true;
					Topmost = false;
					this.Focus();
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setTabBtnBgColor(Button btn, bool bHideSeletions = false)
		{
			try
			{
				this.HomeBtn.Background = Brushes.Transparent;
				this.ScanBtn.Background = Brushes.Transparent;
				this.ResultBtn.Background = Brushes.Transparent;
				this.recoverBtn.Background = Brushes.Transparent;
				this.HelpTabBtn.Background = Brushes.Transparent;
				// btn is cleared as well, which covers a button outside the five above, such as
				// btnAbout.
				btn.Background = Brushes.Transparent;
				// The help icon depends on the registration state, so a registered unexpired copy
				// shows aboutreg@2 here as well as when help is selected.
				this.ImgHomeIcon.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/home_menu.png", UriKind.Relative));
				this.imgResult.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Result.png", UriKind.Relative));
				this.imgScan.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Scan2.png", UriKind.Relative));
				this.imgRecover.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Recover2@2.png", UriKind.Relative));
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					this.imgHelpMenu.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/aboutreg@2.png", UriKind.Relative));
				}
				else
				{
					this.imgHelpMenu.Source = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/about@2.png", UriKind.Relative));
				}
				// The arrow's top margin follows the menu order: 190 for home, 250 for scan, 310
				// for result, 370 for recover and 435 for help. Only the home case makes imgArrow
				// visible; every other case keeps whatever visibility it already had.
				if (!bHideSeletions)
				{
					ImageBrush imageBrush = new ImageBrush();
					ImageBrush imageBrush2 = new ImageBrush();
					btn.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#00d4b9");
					// An exception inside the switch is discarded here, so it never reaches the
					// outer handler or the log.
					try
					{
						string name = btn.Name;
						switch (name)
						{
							case "HomeBtn":
								this.HomeBtn.Height = 68.0;
								imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/home_menu@2.png", UriKind.Relative));
								this.ImgHomeIcon.Source = imageBrush.ImageSource;
								this.imgArrow.Visibility = Visibility.Visible;
								btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#041B53");
								this.imgArrow.Margin = new Thickness(0.0, 190.0, 0.0, 0.0);
								break;
							case "ScanTab":
								imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Scan2@2.png", UriKind.Relative));
								this.imgScan.Source = imageBrush.ImageSource;
								this.HomeBtn.Height = 68.0;
								btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#041B53");
								this.imgArrow.Margin = new Thickness(0.0, 250.0, 0.0, 0.0);
								break;
							case "ResultBtn":
								imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Result@2.png", UriKind.Relative));
								this.imgResult.Source = imageBrush.ImageSource;
								btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#041B53");
								this.imgArrow.Margin = new Thickness(0.0, 310.0, 0.0, 0.0);
								this.HomeBtn.Height = 68.0;
								break;
							case "HelpTabBtn":
								if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
								{
									imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/aboutreg@2.png", UriKind.Relative));
								}
								else
								{
									imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/about@2.png", UriKind.Relative));
								}
								this.imgHelpMenu.Source = imageBrush.ImageSource;
								btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#041B53");
								this.imgArrow.Margin = new Thickness(0.0, 435.0, 0.0, 0.0);
								this.HomeBtn.Height = 68.0;
								break;
							case "recoverBtn":
								imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/Recover2@2.png", UriKind.Relative));
								this.imgRecover.Source = imageBrush.ImageSource;
								btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#041B53");
								this.imgArrow.Margin = new Thickness(0.0, 370.0, 0.0, 0.0);
								this.HomeBtn.Height = 68.0;
								break;
							case "btnAbout":
								imageBrush.ImageSource = new BitmapImage(new Uri("/Resources/Images/NewFlow_UI_Related/Main_Page/about@2.png", UriKind.Relative));
								btn.Background = imageBrush2;
								break;
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// SelectionChanged is a bubbling routed event, so selection changes in list boxes or other
		/// selectors inside the tabs also reach this handler and run its margin resets.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				this.f_hideLeftPanel();
				// Margins are reset to their defaults first; the register and update tabs then
				// change the top margin to 35.
				this.MainTabControl.Margin = new Thickness(-2.0, 55.0, 0.0, 0.0);
				this.dpMainPart.Margin = new Thickness(-2.0, 20.0, -8.0, 0.0);
				if (this.HomeTab.IsSelected)
				{
					// ResultBtn is enabled again on returning home only when some images were
					// recovered and no setting is applied. For example, TotalNoofRecoverImage of 3
					// with IsSettingApplied false enables it.
					if (!cGlobal.IsSettingApplied && cGlobal.TotalNoofRecoverImage > 0L)
					{
						this.ResultBtn.IsEnabled = true;
					}
					this.HelpTabBtn.IsEnabled = true;
					this.settingTabButton.IsEnabled = true;
					this.SettingTabBtn.IsEnabled = true;
					this.HomeTab.Content = this.homeView;
					this.setTabBtnBgColor(this.HomeBtn, false);
					this.HomeBtn.VerticalAlignment = VerticalAlignment.Center;
					this.HomeBtn.HorizontalAlignment = HorizontalAlignment.Center;
					this.CurrentSelectMenu = cGlobal.eSelectMenu.home;
				}
				else if (this.ScanTab.IsSelected)
				{
					// Dispatcher.Invoke runs synchronously, so the scan tab colours are applied
					// before CurrentSelectMenu is set.
					base.Dispatcher.Invoke(new Action(delegate
					{
						this.dpMainPart.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#f0f0f0");
						this.MainTabControl.BorderThickness = new Thickness(1.0);
						this.MainTabControl.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#e6e6e6");
					}), new object[0]);
					this.CurrentSelectMenu = cGlobal.eSelectMenu.Scan;
				}
				if (this.ResultTab.IsSelected)
				{
					this.recoverBtn.IsEnabled = false;
					this.CurrentSelectMenu = cGlobal.eSelectMenu.Results;
					this.setTabBtnBgColor(this.ResultBtn, false);
					if (MainWindow.resultView != null)
					{
						// Restores the RECOVER_ALL label on both recover-all buttons unless every
						// photo has already been recovered.
						if (!MainWindow.bAllPhotosRecovered)
						{
							MainWindow.resultView.btnRecoverallReg.Content = cResourceManager.LoadString("RECOVER_ALL");
							MainWindow.resultView.ucFooterreg.btnRecoverALL.Content = cResourceManager.LoadString("RECOVER_ALL");
						}
						if (!cGlobal.cRegDetails.IsRegistered)
						{
							_ = cGlobal.cRegDetails.IsExpired;
						}
						_ = cGlobal.cRegDetails.IsExpired;
					}
				}
				if (this.SettingTab.IsSelected)
				{
					this.CurrentSelectMenu = cGlobal.eSelectMenu.Setting;
				}
				if (this.RecoverTab.IsSelected)
				{
					// The recovery view opens only when at least one photo is flagged for verify,
					// checked and not yet recovered. Otherwise the tab stays selected, but its
					// content, the highlight and CurrentSelectMenu keep their previous values.
					if (cGlobal.PRImageList.Where((PhotoRecoveryImageList x) => x.IsFlagForVerify && !x.IsAlreadyRecovered
					&& x.IsChecked).ToList<PhotoRecoveryImageList>().Count<PhotoRecoveryImageList>() > 0)
					{
						this.CurrentSelectMenu = cGlobal.eSelectMenu.Recover;
						this.RecoverTab.Content = this.recoveryView;
						this.setTabBtnBgColor(this.recoverBtn, false);
					}
					this.settingTabButton.IsEnabled = true;
					this.SettingTabBtn.IsEnabled = true;
				}
				if (this.RegistrTab.IsSelected)
				{
					this.MainTabControl.Margin = new Thickness(-2.0, 35.0, 0.0, 0.0);
					this.dpMainPart.Margin = new Thickness(-2.0, 20.0, -8.0, 0.0);
					this.CurrentSelectMenu = cGlobal.eSelectMenu.Register;
				}
				if (this.checkForUpdateTab.IsSelected)
				{
					this.MainTabControl.Margin = new Thickness(-2.0, 35.0, 0.0, 0.0);
					this.dpMainPart.Margin = new Thickness(-2.0, 20.0, -8.0, 0.0);
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Matches tab items by Name, so every item with that name is changed and an unknown name
		/// changes nothing. num tracks the loop position so that the match can be fetched again
		/// through Items[num]. A non-TabItem entry makes the cast throw, and that exception is
		/// logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EnableTabControl(string tabName, bool enable)
		{
			try
			{
				int num = 0;
				foreach (object obj in this.MainTabControl.Items)
				{
					if (((TabItem)obj).Name == tabName)
					{
						((TabItem)this.MainTabControl.Items[num]).IsEnabled = enable;
					}
					num++;
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Queues EnableTabControl on the dispatcher at Normal priority and returns without
		/// waiting. It can therefore be called from a worker thread, but the tab is not changed yet
		/// when it returns. The object array carries enable as the second argument, after tabName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EnableTab(string tabName, bool enable)
		{
			try
			{
				Action<string, bool> enableTabControl = new Action<string, bool>(this.
				EnableTabControl);
				base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, enableTabControl, tabName, new object[]
				{
					enable
				});
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// HomeBtn, aboutBtn, HelpTabBtn and both setting buttons follow isFlag, but ResultBtn,
		/// ScanTab and recoverBtn are disabled in both cases. MainTabControl_SelectionChanged
		/// enables ResultBtn again on returning home when images were recovered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EnabledDisabledTab(bool isFlag)
		{
			try
			{
				this.HomeBtn.IsEnabled = isFlag;
				this.aboutBtn.IsEnabled = isFlag;
				this.HelpTabBtn.IsEnabled = isFlag;
				this.ResultBtn.IsEnabled = false;
				this.ScanTab.IsEnabled = false;
				this.recoverBtn.IsEnabled = false;
				this.SettingTabBtn.IsEnabled = isFlag;
				this.settingTabButton.IsEnabled = isFlag;
				this.SettingTabBtn.IsEnabled = isFlag;
				this.settingTabButton.IsEnabled = isFlag;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
		}

		/// <summary>
		/// Runs Count.A synchronously through Dispatcher.Invoke, so the count is filled in before
		/// this method returns. If the invoke throws, the error is logged and the initial 0 is
		/// returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TotalImageCount()
		{
			MainWindow.Count count = new MainWindow.Count();
			count.TotalCount = 0;
			try
			{
				base.Dispatcher.Invoke(new Action(count.A), new object[0]);
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("at {0} : {1}", this, ex.Message));
			}
			return count.TotalCount;
		}

		/// <summary>
		/// Counts the checked photos of the list.
		/// </summary>
		private sealed class Count
		{
			/// <summary>
			/// Written by A on the dispatcher thread and read by TotalImageCount after Invoke has
			/// returned.
			/// </summary>
			public int TotalCount;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void A()
			{
				// For example, a list of 10 photos with 4 of them checked gives 4, and an empty
				// list gives 0.
				TotalCount = cGlobal.PRImageList.Count(m => m.IsChecked);
			}
		}
	}
}
