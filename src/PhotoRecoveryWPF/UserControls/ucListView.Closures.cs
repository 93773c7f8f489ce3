/*
 * Helper classes for the list control: they count checked photos, check or uncheck all of them,
 * switch the control between a loading and a ready state, and react to clicks on rows, tiles and
 * links. Each helper takes its inputs as public fields that the caller sets, then runs one method.
 * The shared data is cGlobal.PRImageList, and the IsChecked flag of each PhotoRecoveryImageList is
 * the state they read or write. Counting runs CheckedCountClosure first and passes its string to
 * TotalCountClosure, which writes it to tbTotalSelectedImage. Select-all sets every item, stores
 * the choice in MainWindow.selectAllState, and only then refreshes the rest of the control.
 */
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses.Helper;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace PhotoRecoveryWPF.UserControls
{
	public partial class ucListView : UserControl
	{
		private sealed partial class bn
		{
			/// <summary>
			/// Single shared instance whose methods back cached delegates such as ns.
			/// </summary>
			internal static readonly bn np = new bn();

			/// <summary>
			/// Cached filter, created on first use in CountCheckedImages from
			/// np.IsImageCheckedForCount and reused after that; it is null until then.
			/// </summary>
			internal static Func<PhotoRecoveryImageList, bool> ns;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsImageChecked(PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckRegistrationState()
			{
				if (cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
				{
					_ = cGlobal.cRegDetails.IsExpired;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkImageChecked(PhotoRecoveryImageList s)
			{
				s.IsChecked = true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsImageCheckedForCount(PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsImageCheckedForRecovery(PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsImageCheckedForStatus(PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			/// <summary>
			/// Reads MainWindow.MainWindowReference, so the main window must be set before this
			/// runs.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void DisableSettingsTab()
			{
				((UIElement)MainWindow.MainWindowReference.settingTabButton).IsEnabled = false;
			}
		}

		/// <summary>
		/// The caller seeds TotalCount, and the seed stays in place when there is nothing to count.
		/// </summary>
		private sealed class CheckedCountClosure
		{
			public string TotalCount;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CountCheckedImages()
			{
				// A null or empty list skips the count, so TotalCount keeps the caller's seed, for
				// example "0" from UpdateSelectedCountOnUi.
				if (cGlobal.PRImageList != null && Enumerable.Count(cGlobal.PRImageList) > 0)
				{
					// Filters through the cached bn.ns delegate, copies the result to a list and
					// counts it; with 10 photos of which 3 are checked, TotalCount becomes "3".
					TotalCount = Enumerable.Count(Enumerable.ToList(Enumerable.Where(cGlobal.PRImageList, bn.ns ?? (bn.ns = new Func<PhotoRecoveryImageList, bool>(bn.np.IsImageCheckedForCount))))).ToString();
				}
				if (cGlobal.cRegDetails.IsRegistered)
				{
					_ = cGlobal.cRegDetails.IsExpired;
				}
			}
		}

		/// <summary>
		/// Applies one check state to every photo. The three delegate fields cache wrappers of this
		/// instance's own methods, so repeated calls on one instance reuse them.
		/// </summary>
		private sealed class SelectAllClosure
		{
			public bool isSeleted;

			public Action<PhotoRecoveryImageList> checkAllAction;

			public Func<PhotoRecoveryImageList, bool> oppositeStateFilter;

			public UpdateExtensions.Func<PhotoRecoveryImageList> updateAction;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ApplySelection()
			{
				// First pass: ToList makes a separate list so that ForEach can set IsChecked to
				// isSeleted on each item.
				Enumerable.ToList(cGlobal.PRImageList).ForEach(checkAllAction ?? (checkAllAction = new Action<PhotoRecoveryImageList>(SetChecked)));
				// Second pass: only items whose IsChecked still equals !isSeleted after the first
				// pass go to UpdateExtensions.Update, with UpdateChecked as the action that sets
				// them to isSeleted.
				UpdateExtensions.Update(Enumerable.Where(cGlobal.PRImageList, oppositeStateFilter ?? (oppositeStateFilter = new Func<PhotoRecoveryImageList, bool>(HasOppositeState))), updateAction ?? (updateAction = new UpdateExtensions.Func<PhotoRecoveryImageList>(UpdateChecked)));
				// Stored after both passes, so MainWindow's static field changes only once the
				// items hold the new state.
				MainWindow.selectAllState = isSeleted;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetChecked(PhotoRecoveryImageList s)
			{
				s.IsChecked = isSeleted;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool HasOppositeState(PhotoRecoveryImageList stud)
			{
				// True for items that differ from the target; for example, isSeleted true picks
				// the unchecked items.
				return stud.IsChecked == !isSeleted;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateChecked(PhotoRecoveryImageList st)
			{
				st.IsChecked = isSeleted;
			}
		}

		private sealed class TotalCountClosure
		{
			public string TotalCount;

			public ucListView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowTotalCount()
			{
				// A null owner would throw here, so owner must be set before the call.
				owner.tbTotalSelectedImage.Text = TotalCount;
			}
		}

		private sealed class LoadingStateClosure
		{
			public bool Isflag;

			public ucListView owner;

			public Action uiAction;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void InvokeOnUi()
			{
				// The delegate is cached on first use, and the switch itself is handed to
				// MainWindow.UiInvoke instead of running directly.
				MainWindow.UiInvoke(uiAction ?? (uiAction = new Action(UpdateLoadingState)));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateLoadingState()
			{
				// Busy state shows the loading image, hides the select-all panel DPchkAll, and
				// disables both select-all boxes and both recover-all buttons. The ready state
				// reverses each of these.
				if (Isflag)
				{
					((UIElement)owner.imgLoadingCheckbox).Visibility = Visibility.Visible;
					((UIElement)owner.chkSelectAll).IsEnabled = false;
					((UIElement)owner.chkSelectAll1).IsEnabled = false;
					((UIElement)owner.btnRecoverallReg).IsEnabled = false;
					((UIElement)owner.ucFooterreg.btnRecoverALL).IsEnabled = false;
					((UIElement)owner.DPchkAll).Visibility = Visibility.Collapsed;
				}
				else
				{
					((UIElement)owner.imgLoadingCheckbox).Visibility = Visibility.Collapsed;
					((UIElement)owner.DPchkAll).Visibility = Visibility.Visible;
					((UIElement)owner.chkSelectAll).IsEnabled = true;
					((UIElement)owner.chkSelectAll1).IsEnabled = true;
					((UIElement)owner.btnRecoverallReg).IsEnabled = true;
					((UIElement)owner.ucFooterreg.btnRecoverALL).IsEnabled = true;
				}
			}
		}

		private sealed class PhotoDetailsClosure
		{
			public RoutedEventArgs e;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowPhotoDetails()
			{
				object dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
				// Details open only when a data context exists and cGlobal.CountDown is exactly
				// 59; any other value makes the click do nothing.
				if (dataContext != null && cGlobal.CountDown == 59)
				{
					// Any data context that is not a PhotoRecoveryImageList throws at this cast.
					MainWindow.MainWindowReference.PhotoDetails((PhotoRecoveryImageList)dataContext);
				}
			}
		}

		private sealed class HyperlinkClosure
		{
			public RoutedEventArgs e;

			public ucListView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void HandleHyperlinkClick()
			{
				// The original source must be a Hyperlink or the cast throws. The preview that
				// opens is the list's selected item, not the link's own data context.
				if (((FrameworkContentElement)(Hyperlink)e.OriginalSource).DataContext != null)
				{
					owner.ShowSelectedPhoto();
				}
			}
		}

		private sealed class ItemToggleClosure
		{
			public object sender;

			public ucListView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ToggleItemCheck()
			{
				// A sender that is not a ListViewItem does nothing. Selected and unselected rows
				// go through the same steps.
				if (sender is ListViewItem listViewItem && listViewItem.IsSelected)
				{
					try
					{
						// Content that is not a PhotoRecoveryImageList throws here, and the empty
						// catch below turns that into a silent no-op.
						_ = ((PhotoRecoveryImageList)(object)((ContentControl)listViewItem).Content).IsChkActive;
						object content = ((ContentControl)listViewItem).Content;
						// Each branch flips the state and then calls ItemCheckBox_Changed with
						// null arguments, so that handler must not depend on its sender or args.
						if (((PhotoRecoveryImageList)content).IsChecked)
						{
							((PhotoRecoveryImageList)content).IsChecked = false;
							owner.ItemCheckBox_Changed(null, null);
						}
						else
						{
							((PhotoRecoveryImageList)content).IsChecked = true;
							owner.ItemCheckBox_Changed(null, null);
						}
						// Runs after the flip, as in SelectAll, once IsChecked holds the new
						// value.
						owner.GmailFunctionalityAdded();
					}
					catch (Exception)
					{
					}
				}
				// Same flip, count refresh and follow-up call for a row that is not selected.
				if (sender is ListViewItem listViewItem2 && !listViewItem2.IsSelected)
				{
					try
					{
						object content2 = ((ContentControl)listViewItem2).Content;
						if (((PhotoRecoveryImageList)content2).IsChecked)
						{
							((PhotoRecoveryImageList)content2).IsChecked = false;
							owner.ItemCheckBox_Changed(null, null);
						}
						else
						{
							((PhotoRecoveryImageList)content2).IsChecked = true;
							owner.ItemCheckBox_Changed(null, null);
						}
						owner.GmailFunctionalityAdded();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Same flip as ItemToggleClosure but with no try/catch, so a failed cast or a throwing
		/// handler reaches the caller.
		/// </summary>
		private sealed class ItemSelectionClosure
		{
			public object sender;

			public ucListView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ToggleItemSelection()
			{
				if (sender is ListViewItem listViewItem && listViewItem.IsSelected)
				{
					_ = ((PhotoRecoveryImageList)(object)((ContentControl)listViewItem).Content).IsChkActive;
					object content = ((ContentControl)listViewItem).Content;
					if (((PhotoRecoveryImageList)content).IsChecked)
					{
						((PhotoRecoveryImageList)content).IsChecked = false;
						owner.ItemCheckBox_Changed(null, null);
					}
					else
					{
						((PhotoRecoveryImageList)content).IsChecked = true;
						owner.ItemCheckBox_Changed(null, null);
					}
					owner.GmailFunctionalityAdded();
				}
				if (sender is ListViewItem listViewItem2 && !listViewItem2.IsSelected)
				{
					object content2 = ((ContentControl)listViewItem2).Content;
					if (((PhotoRecoveryImageList)content2).IsChecked)
					{
						((PhotoRecoveryImageList)content2).IsChecked = false;
						owner.ItemCheckBox_Changed(null, null);
					}
					else
					{
						((PhotoRecoveryImageList)content2).IsChecked = true;
						owner.ItemCheckBox_Changed(null, null);
					}
					owner.GmailFunctionalityAdded();
				}
			}
		}

		private sealed class ItemClickClosure
		{
			public MouseButtonEventArgs e;

			public ucListView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void HandleItemClick()
			{
				// Only checks that the clicked element has a data context; the photo that opens
				// comes from the list's selection.
				if (((FrameworkElement)(object)((RoutedEventArgs)e).OriginalSource).DataContext != null)
				{
					owner.ShowSelectedPhoto();
				}
			}
		}

		/// <summary>
		/// Like PhotoDetailsClosure but with no CountDown check, so details open whenever the
		/// clicked element has a data context.
		/// </summary>
		private sealed class ItemDetailsClosure
		{
			public MouseButtonEventArgs e;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowItemDetails()
			{
				object dataContext = ((FrameworkElement)(object)((RoutedEventArgs)e).OriginalSource).DataContext;
				if (dataContext != null)
				{
					MainWindow.MainWindowReference.PhotoDetails((PhotoRecoveryImageList)dataContext);
				}
			}
		}

		// The footer a copy shows before it is registered (MainWindow.ResizeWindow reads it as ctrlmain.ucUnRegistered).
		internal UC_FooterReg ucUnRegistered { get { return ucFooterreg; } }

		// The preview panel MainWindow.RecoveryResult puts behind the list after a recovery; the markup has none.
		internal Grid gListPreview = new Grid();

		// The view buttons of the markup: btnView1Reg and btnView2Reg.
		private void btnViewSwitch_Click1(object sender, RoutedEventArgs e) { btnView1Reg_Click(sender, e); }

		private void btnViewSwitch_Click(object sender, RoutedEventArgs e) { btnView2Reg_Click(sender, e); }

		/// <summary>
		/// A press on a row of the list view, as on a tile of the grid view (GridItem_MouseDown); the
		/// list's own handlers take a double-click (preview) and a right-click (menu).
		/// </summary>
		private void Grid_MouseDown(object sender, MouseButtonEventArgs e) { GridItem_MouseDown(sender, e); }

		/// <summary>
		/// Shows how many photos of the list are checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSelectedCountOnUi()
		{
			CheckedCountClosure count = new CheckedCountClosure { TotalCount = "0" };
			count.CountCheckedImages();
			// The string passed on is "0" for a null or empty list and the checked count
			// otherwise.
			new TotalCountClosure { owner = this, TotalCount = count.TotalCount }.ShowTotalCount();
		}

		/// <summary>
		/// Checks or unchecks every photo of the list, then refreshes the count, the recover buttons
		/// and the footer's select-all text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SelectAll(bool isSeleted, string sSource)
		{
			// The items are set first, so GmailFunctionalityAdded and chkSelectAll_Checked both
			// run after every item holds the new state.
			new SelectAllClosure { isSeleted = isSeleted }.ApplySelection();
			GmailFunctionalityAdded();
			chkSelectAll_Checked();
		}

		/// <summary>
		/// Opens the preview of the photo selected in the visible list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSelectedPhoto()
		{
			// Reads listBox2's selection when dpList2 is visible and listBox1's otherwise; a
			// missing selection, or one that is not a PhotoRecoveryImageList, gives null and
			// nothing opens.
			PhotoRecoveryImageList item = (dpList2.Visibility == Visibility.Visible ? listBox2.SelectedItem : listBox1.SelectedItem) as PhotoRecoveryImageList;
			if (item != null)
			{
				MainWindow.MainWindowReference.recoverPhoto_Click(item);
			}
		}

		/// <summary>
		/// Moves the list to its next page through the view model's Next command.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowNextPage()
		{
			MainViewModel objmain = DataContext as MainViewModel;
			// A DataContext that is not a MainViewModel, or a command that refuses to execute,
			// leaves the page unchanged.
			if (objmain != null && objmain.NextCommand.CanExecute(null))
			{
				objmain.NextCommand.Execute(null);
			}
		}

		/// <summary>
		/// Starts the job that builds the listed photos' images, unless it is running.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadThumbnails()
		{
			// The flag is set before NextItemList starts, so a second call while it is set returns
			// at once; this method never clears it.
			if (!cGlobal.bIsFileScanningForImages)
			{
				cGlobal.bIsFileScanningForImages = true;
				MainWindow.MainWindowReference.NextItemList();
			}
		}

		/// <summary>
		/// Shows the images the image job has just built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setScannedImages()
		{
			// Refreshes both list views, visible or not, so switching views later also shows the
			// new images.
			listBox1.Items.Refresh();
			listBox2.Items.Refresh();
		}
	}
}
