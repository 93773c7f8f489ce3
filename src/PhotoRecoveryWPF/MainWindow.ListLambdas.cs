/*
 * Nested helpers for MainWindow that update the shared static MainWindow.resultView and read
 * values from cGlobal. UpdateSelectionFooter is the largest member: it rebuilds the
 * registered-user footer from the select-all checkbox, the list counts and the page index. The
 * other members are small: single-line setters for IsBackgroundProcess, predicates over IsSucess,
 * a sort of the result view's DataContext, and moves of the current item in listBox1 and listBox2.
 * They all act on global or static state and return nothing useful beyond a bool, so the order of
 * calls decides what the view shows.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using PhotoRecovery.DataClasses;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using lang = PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF
{
	public partial class MainWindow : Window
	{
		private sealed partial class r
		{
			/// <summary>
			/// Caches the sort-key delegate built from r.er.SuccessSortKey. It stays null until the
			/// first SortDataContextBySuccess call, which creates it once and reuses it on later
			/// calls.
			/// </summary>
			internal static Func<PhotoRecoveryImageList, bool> fk;

			/// <summary>
			/// Does nothing unless the user is registered. When select-all is checked and
			/// PRImageList holds more than TotalShowItemCount items, it shows the selected panel.
			/// When select-all is not checked and the count is at least TotalShowItemCount, it
			/// shows the unselected panel. For example, with 50 items and 50 shown, a checked box
			/// leaves the panels unchanged while an unchecked box shows the unselected panel. In
			/// every registered case TotalImageCount runs afterwards.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateSelectionFooter()
			{
				if (cGlobal.cRegDetails.IsRegistered)
				{
					bool? isChecked = MainWindow.resultView.chkSelectAll.IsChecked;
					bool flag = true;
					// IsChecked is a bool?, so this test passes only when it has a value and that
					// value is true. A null (indeterminate) state goes to the else-if branch
					// instead.
					if ((isChecked.GetValueOrDefault() == flag) & isChecked.HasValue)
					{
						if (cGlobal.PRImageList.Count > cGlobal.TotalShowItemCount)
						{
							MainWindow.resultView.ucFooterreg.gdUnselectedCase.Visibility = Visibility.Collapsed;
							MainWindow.resultView.ucFooterreg.gdSelectedCase.Visibility = Visibility.Visible;
							// Only a positive CurrentPageIndex selects items and rewrites the footer.
							// Zero or a negative value uses the fallback below, which still
							// depends on AllPhotosRecovered being false.
							if (cGlobal.CurrentPageIndex > 0)
							{
								MainWindow.resultView.Select(true);
								if (!cGlobal.AllPhotosRecovered)
								{
									MainWindow.resultView.ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown;
									// The inlines are cleared first so the footer sentence is
									// rebuilt rather than appended to. Each of the three runs ends
									// with the same separator string, and the middle run, which
									// holds the count, uses a different brush from the runs around
									// it.
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41962))) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									// In this branch the count shown is the size of PRImageList.
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString()) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42006)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42038))
									});
									// The loaded template is filled through string.Format with one
									// argument: a fixed string followed by cGlobal.TotalOpenPages.
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(string.Format(((object)lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42056))).ToString(), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42098) + cGlobal.TotalOpenPages)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
									// This path adds the PreviewMouseLeftButtonDown handler
									// without removing it first, so each call attaches it one more
									// time.
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown_ClearEvents;
									MainWindow.resultView.btnRecoverallReg.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
									MainWindow.resultView.ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
								}
							}
							else if (!cGlobal.AllPhotosRecovered)
							{
								// If the whole list fits within TotalShowItemCount, the count
								// comes from MainViewModel.products, and the third run is a plain
								// loaded string rather than the page-count template.
								if (cGlobal.PRImageFullyList.Count <= cGlobal.TotalShowItemCount)
								{
									MainWindow.resultView.ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41962))) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(MainViewModel.products.Count().ToString()) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42006)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42038))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(((object)lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42240))).ToString()) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
									// Removing before adding keeps exactly one subscription of
									// this handler from this path. Removing a handler that is not
									// attached has no effect.
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= MainWindow.resultView.OnMouseLeftButtonDown_ClearEvents;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown_ClearEvents;
									MainWindow.resultView.btnRecoverallReg.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
									MainWindow.resultView.ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
								}
								else
								{
									MainWindow.resultView.ucFooterreg.TextUndoPhotos1.MouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Clear();
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41962))) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(cGlobal.PRImageList.Count().ToString()) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42006)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42038))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Inlines.Add(new Run(Convert.ToString(string.Format(((object)lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42056))).ToString(), taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42098) + cGlobal.TotalOpenPages)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104))
									{
										Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(41988))
									});
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.Cursor = Cursors.Arrow;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.TextDecorations = null;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown -= MainWindow.resultView.OnMouseLeftButtonDown_ClearEvents;
									MainWindow.resultView.ucFooterreg.TextRecoverPhotos1.PreviewMouseLeftButtonDown += MainWindow.resultView.OnMouseLeftButtonDown_ClearEvents;
								}
							}
						}
					}
					else if (cGlobal.PRImageList.Count >= cGlobal.TotalShowItemCount)
					{
						// The unselected case styles TextUndoPhotos and TextRecoverPhotos, not the
						// controls with the "1" suffix that the selected case uses.
						MainWindow.resultView.ucFooterreg.gdUnselectedCase.Visibility = Visibility.Visible;
						MainWindow.resultView.ucFooterreg.gdSelectedCase.Visibility = Visibility.Collapsed;
						MainWindow.resultView.selectChkBox.Text = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(38820));
						MainWindow.resultView.btnRecoverallReg.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
						MainWindow.resultView.ucFooterreg.btnRecoverALL.Content = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(23986));
						// updateMessage runs after the captions are set and before the cursor,
						// decoration, brush and font size changes below.
						MainWindow.resultView.updateMessage();
						MainWindow.resultView.ucFooterreg.TextUndoPhotos.Cursor = Cursors.Arrow;
						MainWindow.resultView.ucFooterreg.TextRecoverPhotos.TextDecorations = null;
						MainWindow.resultView.ucFooterreg.TextUndoPhotos.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(42038));
						MainWindow.resultView.ucFooterreg.TextUndoPhotos.FontSize = 15.0;
						MainWindow.resultView.ucFooterreg.TextRecoverPhotos.Cursor = Cursors.Arrow;
						MainWindow.resultView.ucFooterreg.TextRecoverPhotos.TextDecorations = null;
					}
					// Called in every registered case, whichever footer branch ran or whether none
					// did.
					MainWindow.resultView.TotalImageCount();
					// The checkbox state is read again here, after TotalImageCount has run.
					isChecked = MainWindow.resultView.chkSelectAll.IsChecked;
					flag = true;
					if ((isChecked.GetValueOrDefault() == flag) & isChecked.HasValue)
					{
						// The count is turned into a string and parsed back. Convert.ToInt32
						// throws FormatException for non-numeric text and OverflowException for
						// values outside the int range.
						int num = Convert.ToInt32(((MainWindow)((MainWindow)Application.Current.MainWindow)).TotalImageCount().ToString());
						Convert.ToInt32(cGlobal.TotalNoofRecoverImage.ToString());
					}
				}
			}

			/// <summary>
			/// An empty method, so calling it has no effect.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void DoNothing()
			{
			}

			/// <summary>
			/// Replaces the recover-count text with a single resource string; no count is inserted.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ResetRecoverCountText()
			{
				MainWindow.resultView.txtRecoverCouny.Text = lang.cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(25922));
			}

			/// <summary>
			/// Sets the item's IsBackgroundProcess to the same string that
			/// SetBackgroundProcessDefault2 and SetBackgroundProcessDefault3 use. The Active
			/// setters use a different string.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcessDefault1(PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4010);
			}

			/// <summary>
			/// OrderBy on a bool key puts false before true, so items that did not succeed come
			/// first. Because OrderBy is stable, items keep their order within each group: for
			/// example, [S1, F1, S2, F2] becomes [F1, F2, S1, S2]. ToList takes a snapshot, so
			/// later changes to PRImageList do not reach the DataContext until this runs again.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SortDataContextBySuccess()
			{
				MainWindow.resultView.DataContext = MainWindow.PRImageList.OrderBy(new Func<PhotoRecoveryImageList, bool>(r.fk ?? (r.fk = new Func<PhotoRecoveryImageList, bool>(r.er.SuccessSortKey)))).ToList<PhotoRecoveryImageList>();
			}

			/// <summary>
			/// Returns the IsSucess flag and serves as the ordering key when the sort delegate is
			/// created.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool SuccessSortKey(PhotoRecoveryImageList s)
			{
				return s.IsSucess == true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcessDefault2(PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4010);
			}

			/// <summary>
			/// Sets IsBackgroundProcess to the second string value, the same one
			/// SetBackgroundProcessActive2 uses.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcessActive1(PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(82490);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcessDefault3(PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4010);
			}

			/// <summary>
			/// Each list's current position is moved first, because the following lines read
			/// Items.CurrentItem to decide what to select and scroll to. For listBox2, that item is
			/// read from listBox1's view.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SelectLastInBothLists()
			{
				MainWindow.resultView.listBox1.Items.MoveCurrentToLast();
				MainWindow.resultView.listBox1.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
				MainWindow.resultView.listBox1.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
				MainWindow.resultView.listBox2.Items.MoveCurrentToLast();
				MainWindow.resultView.listBox2.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
				MainWindow.resultView.listBox2.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetBackgroundProcessActive2(PhotoRecoveryImageList s)
			{
				s.IsBackgroundProcess = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(82490);
			}

			/// <summary>
			/// Works only on listBox1. MoveCurrentToFirst must run before CurrentItem is read for
			/// the selection and the scroll.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SelectFirstItem()
			{
				MainWindow.resultView.listBox1.Items.MoveCurrentToFirst();
				MainWindow.resultView.listBox1.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
				MainWindow.resultView.listBox1.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
			}

			/// <summary>
			/// Same steps as SelectFirstItem, but moves to the last entry of listBox1, which brings
			/// the end of the list into view.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SelectLastItem()
			{
				MainWindow.resultView.listBox1.Items.MoveCurrentToLast();
				MainWindow.resultView.listBox1.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
				MainWindow.resultView.listBox1.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
			}

			/// <summary>
			/// The selection and scroll target come from listBox1's current item. Only listBox2's
			/// own current position is moved here.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SelectLastInSecondList()
			{
				// The second list is moved only when processedPreviewCount is exactly 10, 20 or 25. For any
				// other value this method does nothing.
				if (MainWindow.processedPreviewCount == 10 || MainWindow.processedPreviewCount == 20 || MainWindow.processedPreviewCount == 25)
				{
					MainWindow.resultView.listBox2.Items.MoveCurrentToLast();
					MainWindow.resultView.listBox2.SelectedItem = MainWindow.resultView.listBox1.Items.CurrentItem;
					MainWindow.resultView.listBox2.ScrollIntoView(MainWindow.resultView.listBox1.Items.CurrentItem);
				}
			}

			/// <summary>
			/// Returns IsSucess unchanged, in the shape of a Func&lt;PhotoRecoveryImageList,
			/// bool&gt; predicate.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful1(PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			/// <summary>
			/// Has the same body as IsSuccessful1 and IsSuccessful3, so the three give the same
			/// result for any item.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful2(PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful3(PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}
		}
	}
}
