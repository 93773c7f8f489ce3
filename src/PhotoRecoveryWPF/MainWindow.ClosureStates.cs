/*
 * Holds the state objects and callback methods that MainWindow code passes as delegates, each
 * pairing captured values with a back-reference to the window. CachedLambdas supplies the per-item
 * predicates and actions over PhotoRecoveryImageList: success and checked tests, select-all, and
 * the marking of photos whose IDs are not in cGlobal.RecoveredPhotoIds. ScanProgressState and
 * ElapsedTimeState push scan progress and elapsed time into scanProgressControl, and both reach
 * the window through a shared ScanCounterState. DownloadMessageState updates the update-download
 * window from a DownloadProgressState, and the browser and tracking-pixel states load a URL in a
 * WinForms WebBrowser whose completion goes to the owner's handler.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.UserControls;

namespace PhotoRecoveryWPF
{
	public partial class MainWindow : Window
	{
		private sealed partial class CachedLambdas
		{
			/// <summary>
			/// Holds the select-all lambda in SelectAllAndUpdate; it is created on first use
			/// through ??= and the same delegate is reused on later calls.
			/// </summary>
			internal static Action<PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList> gh;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				// Predicate for filtering list items that report success; IsSuccessful1 to
				// IsSuccessful7 have identical bodies.
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful3(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful4(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful5(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful6(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsSuccessful7(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return w.IsSucess;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetChecked1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				// Sets the item's checked state to true, with no test of its current value.
				s.IsChecked = true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void RefreshButtons1()
			{
				// CurrentInstance may be unset, so the button refresh is skipped rather than
				// throwing.
				if (CurrentInstance != null)
				{
					CurrentInstance.EnableorDisableButton();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SelectAllAndUpdate()
			{
				Nullable<bool> a = ((ToggleButton)CurrentInstance.chkSelectAll).IsChecked;
				bool b = true;

				// Indeterminate (null) counts as unchecked because HasValue must also hold, so
				// items are ticked only when the box is exactly true and the list view reports
				// select-all.
				if ((a.GetValueOrDefault() == b ? a.HasValue : false) && ucListView.isSelectedAll)
				{
					// ToList copies PRImageList first, so ForEach walks the copy while each item's
					// IsChecked is set.
					Enumerable.ToList(cGlobal.PRImageList).ForEach(gh ?? (gh = s => s.IsChecked = true));
				}

				// Runs whether or not the select-all branch was taken.
				CurrentInstance.GmailFunctionalityAdded();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SetChecked2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsChecked = true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void RefreshButtons2()
			{
				if (CurrentInstance != null )
				{
					CurrentInstance.EnableorDisableButton();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateGmailFunctionality()
			{
				// Calls without a null test, unlike RefreshButtons1, so CurrentInstance must
				// already be set.
				CurrentInstance.GmailFunctionalityAdded();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsChecked1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList m)
			{
				// IsChecked1 to IsChecked4 share this body and return the item's current checked
				// flag.
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsChecked2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsChecked3(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsChecked4(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList m)
			{
				return m.IsChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsNotRecovered1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				// Matches on the string form of PhotoID, so it returns true only when that exact
				// text is absent from RecoveredPhotoIds.
				return (cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()) ? false : true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkRecovered1(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				// The timer text is the prefix followed by the current CountDown value, read at
				// the moment this action runs.
				s.IsTimer =
				s.IsTimer = TimerPrefixText() + cGlobal.CountDown.ToString();
				s.RecocerText = RecoverText();
				s.IsRecovered = cGlobal.RecoveredStatusText;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsNotRecovered2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return (cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()) ? false : true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkRecovered2(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsTimer =
				s.IsTimer = TimerPrefixText() + cGlobal.CountDown.ToString();
				s.RecocerText = RecoverText();
				// Differs from the other MarkRecovered actions only in using the alternate
				// recovered status text.
				s.IsRecovered = cGlobal.RecoveredStatusTextAlternate;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsNotRecovered3(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return (cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()) ? false : true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkRecovered3(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsTimer =
				s.IsTimer = TimerPrefixText() + cGlobal.CountDown.ToString();
				s.RecocerText = RecoverText();
				s.IsRecovered = cGlobal.RecoveredStatusText;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsNotRecovered4(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return (cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()) ? false : true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkRecovered4(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsTimer =
				s.IsTimer = TimerPrefixText() + cGlobal.CountDown.ToString();
				s.RecocerText = RecoverText();
				s.IsRecovered = cGlobal.RecoveredStatusText;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool IsNotRecovered5(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList w)
			{
				return (cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()) ? false : true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void MarkRecovered5(PhotoRecoveryWPF.CustomizedControl.PhotoRecoveryImageList s)
			{
				s.IsTimer =
				s.IsTimer = TimerPrefixText() + cGlobal.CountDown.ToString();
				s.RecocerText = RecoverText();
				s.IsRecovered = cGlobal.RecoveredStatusText;
			}
		}


		private sealed class BrowserNavigationState
		{
			// Fields
			public bool bCallBrowserSet;

			public string url;

			public MainWindow owner;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void Navigate()
			{
				// The shared browser settings are applied only when the flag is set, and before
				// the browser is created.
				if (bCallBrowserSet)
				{
					cGlobal.settingWebBrowser();
				}

				System.Windows.Forms.WebBrowser a = new System.Windows.Forms.WebBrowser();
				// The handler is attached before Navigate, so completion reaches the owner's
				// WebBrowser_DocumentCompleted.
				a.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(owner.WebBrowser_DocumentCompleted);
				a.ScriptErrorsSuppressed = true;
				a.Navigate(url);
				a.Dispose();
			}
		}

		private sealed class ElapsedTimeState
		{
			// Fields
			public string[] Split;

			/// <summary>
			/// Shares the scan counter and window reference with ScanProgressState.
			/// </summary>
			public ScanCounterState counterState;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateElapsedTime()
			{
				// Split is passed as the format argument array, so each of its pieces fills one
				// placeholder in turn.
				counterState.owner.scanProgressControl.tbTotalTimElipseCount.Text = string.Format(ElapsedTimeFormat(), Split);
			}
		}

		private sealed class ScanProgressState
		{
			// Fields
			public uint Progress;

			public uint Max;

			public ScanCounterState counterState;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateScanProgress()
			{
				try
				{
					TimeSpan a = counterState.owner.scanStopwatch.Elapsed;
					// Splitting TimeSpan text on '.' gives ["00:01:23", "4567890"] for 1 min
					// 23.4567890 s; with whole days a third piece appears, as in "1.02:03:04.5".
					string[] Split = a.ToString().Split(new char[1] { '.' });
					counterState.owner.scanProgressControl.tbTotalTimElipseCount.Text = string.Format(ElapsedTimeFormat(), Split);
				}
				catch (Exception exp)
				{
				}

				try
				{
					uint Percent = 0;

					try
					{
						// Percent is in tenths of a percent, rounded by adding half of Max:
						// Progress 37 and Max 120 give (37000 + 60) / 120 = 308, that is 30.8%. A
						// Max of zero throws here, the catch below leaves Percent at 0, and the
						// clamp is skipped.
						Percent = (Progress * 1000 + (Max >> 1)) / Max;

						// The clamp to 80% of Max comes after Percent is computed, so it changes
						// only the Progress value tested below.
						if (Progress > Max)
						{
							Progress = Convert.ToUInt32(0.8d * Max);
						}
					}
					catch (Exception exp)
					{
					}

					// Nothing in the drive, count or time fields changes while Progress is zero.
					if (Convert.ToDecimal(Progress) > (decimal)0)
					{
						string PerOf = string.Format(NumberFormat(), Convert.ToDecimal(Percent % 100d).ToString());
						// Continuing the example, 308 / 10 gives "30.8", which feeds the count
						// text.
						string CirPerct = string.Format(NumberFormat(), Convert.ToDecimal(Percent / 10d).ToString());

						// A non-empty SeldriveName is shown upper-cased between the prefix and
						// suffix; otherwise SelectedDriveName is shown as it is.
						if (!string.IsNullOrEmpty(cProgramVariableMethods.SeldriveName))
						{
							counterState.owner.scanProgressControl.tbDriveName.Text = DriveNamePrefix() + cProgramVariableMethods.SeldriveName.ToUpper() + DriveNameSuffix();
						}
						else
						{
							counterState.owner.scanProgressControl.tbDriveName.Text = cProgramVariableMethods.SelectedDriveName;
						}

						// The font size depends on SelectedDriveName's length even when
						// SeldriveName is the text displayed: 13 above 18 characters, 15
						// otherwise.
						if (cProgramVariableMethods.SelectedDriveName.Length > 18)
						{
							counterState.owner.scanProgressControl.tbDriveName.FontSize = 13;
						}
						else
						{
							counterState.owner.scanProgressControl.tbDriveName.FontSize = 15;
						}

						// The count and time fields are left unchanged once the value reaches 100.
						if (Convert.ToDecimal(CirPerct) < 100)
						{
							counterState.owner.scanProgressControl.tbCount.Text = string.Format(NumberFormat(), CirPerct) + CountSuffix();
							TimeSpan b = counterState.owner.scanStopwatch.Elapsed;
							string[] Split = b.ToString().Split(new char[1] { '.' });
							counterState.owner.scanProgressControl.tbTotalTimElipseCount.Text = string.Format(ElapsedTimeFormat(), Split);
						}

						// Runs after every update with Progress above zero, whether or not the
						// count was changed.
						MainWindow.CleanMemory();
					}
				}
				catch (DivideByZeroException exp6)
				{
					// Logs the owner and the message through cUtils, then still runs the memory
					// cleanup.
					cUtils.WriteToFile(string.Format(ErrorLogFormat(), counterState.owner, exp6.Message));
					MainWindow.CleanMemory();
				}
				catch (AccessViolationException exp8)
				{   
					// Stops finalization of the window object, then shows the message, source and
					// stack trace in three separate warning boxes.
					GC.SuppressFinalize(counterState.owner);

					System.Windows.MessageBox.Show(ErrorMessagePrefix() + exp8.Message, ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Warning);
					System.Windows.MessageBox.Show(ErrorSourcePrefix() + exp8.Source, ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Warning);
					System.Windows.MessageBox.Show(ErrorStackTracePrefix() + exp8.StackTrace, ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Warning); 
				}
				catch (Exception exp)
				{
				}

				// These run after the try block whatever happened inside it, so the scanned and
				// deleted counts update even when progress or time did not.
				counterState.owner.scanProgressControl.tbTotoalPhotoScannedFound.Text = counterState.lblinc.ToString();
				counterState.owner.scanProgressControl.tbDeletedPhotoFound.Text = counterState.owner.deletedPhotoCount.ToString();
			}
		}

		private sealed class ScanCounterState
		{
			// Fields
			public int lblinc;

			public MainWindow owner;
		}

		private sealed class DownloadProgressState
		{
			// Fields
			public PhotoRecovery.DataClasses.Helper.cProgressArgs oProgress;

			public MainWindow owner;
		}

		private sealed class DownloadMessageState
		{
			// Fields
			public string sMessage;

			public DownloadProgressState progressState;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UpdateDownloadProgress()
			{
				// Does nothing unless the update window exists.
				if (progressState.owner.updateProgressWindow != null)
				{
					// The bar is always set, while the numeric text below is changed only for
					// percentages up to 100.
					progressState.owner.updateProgressWindow.pb_LengthyTaskProgress.Value = progressState.oProgress.DownloadPercentage;

					if (progressState.oProgress.DownloadPercentage <= 100)
					{
						progressState.owner.updateProgressWindow.tbCount.Text = progressState.oProgress.DownloadPercentage.ToString() + DownloadCountSuffix();
					}

					// Clearing the Inlines first leaves just one Run holding the current message.
					progressState.owner.updateProgressWindow.lblDownloadingUpdates.Inlines.Clear();
					progressState.owner.updateProgressWindow.lblDownloadingUpdates.Inlines.Add(new Run(Convert.ToString(sMessage)));

					// The first resource key is used when the current language abbreviation
					// differs from LanguageAbbreviation(); a match or missing language settings
					// select the alternate key, and both are formatted with cGlobal.UpdateVersion.
					if (cLanguageSettings.CurrentLangSettings != null)
					{
						if (cLanguageSettings.CurrentLangSettings.NameAbbv.ToLower() != LanguageAbbreviation())
						{
							progressState.owner.updateProgressWindow.lblNewAppVersion.Text = string.Format(cResourceManager.LoadString(NewVersionResourceKey()),
								cGlobal.UpdateVersion);
						}
						else
						{
							progressState.owner.updateProgressWindow.lblNewAppVersion.Text = string.Format(cResourceManager.LoadString(NewVersionResourceKeyAlternate()),
								cGlobal.UpdateVersion);
						}
					}
					else
					{
						progressState.owner.updateProgressWindow.lblNewAppVersion.Text = string.Format(cResourceManager.LoadString(NewVersionResourceKeyAlternate()),
							cGlobal.UpdateVersion);
					}
				}
			}
		}

		private sealed class TrackingPixelState
		{
			// Fields
			public string eventLabel;

			public string eventCategory;

			public string eventAction;

			public int eventValue;

			public MainWindow owner;

			// Methods
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void FirePixel()
			{
				try
				{
					// The URL is built from the four event values, and any failure while building
					// it or navigating is swallowed.
					string url = MainWindow.ReturnFormattedPixelURL(eventLabel, eventCategory, eventAction, eventValue);
					System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
					browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(owner.WebBrowser_DocumentCompleted);
					browser.ScriptErrorsSuppressed = true;
					browser.Navigate(url);
				}
				catch
				{
				}
			}
		}

		private sealed partial class RecoverPhotoState
		{
			// Fields
			public int Recover_Photo;

			public string sNewPath;

			public int Count;
		}
	}
}
