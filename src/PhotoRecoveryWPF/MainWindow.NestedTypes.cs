/*
 * Declares the nested types MainWindow works with: two enums of identifiers, structs and delegates
 * laid out for exchange with native code, a lazy visual-tree search, and two timer-tick handlers
 * with their shared filters. The search class walks a DependencyObject's children depth first,
 * yields each one of type T and descends into every child through MainWindow.FindVisualChildren.
 * Both tick handlers lower the shared cGlobal.CountDown, copy it into cGlobal.CountDown1 and write
 * footer texts on whichever views exist. When the count reaches zero, each handler resets it to 59
 * and switches its own timer off. Both filter cGlobal.PRImageList through class r, touching only
 * photos whose PhotoID is not in cGlobal.RecoveredPhotoIds.
 */
using Microsoft.Win32;
using PhotoRecoveryWPF.CustomizedControl;
using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Web;
using System.Windows.Media.Effects;
using System.ServiceProcess;
using System.Management;
using System.Timers;
namespace PhotoRecoveryWPF
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Members take the values 0 to 20 in declaration order because none is given an explicit
		/// value. Any code that stores, compares or passes them as integers depends on that order,
		/// so new members belong at the end.
		/// </summary>
		public enum Nags
		{
			NagStartup,
			NagRepairSummary,
			NagResult,
			NagResultRestartNowCall,
			NagVIPExclusiveOffer,
			NagFreeCleanRoundOne,
			NagExitFromTray,
			NagRegistration,
			NagCleaningProcess,
			NagUpdateDownloading,
			NagSegratedCountTray,
			NagCountTray,
			Nag25PerTray,
			NagAfterRegister,
			NagFreeRCPCleanDone,
			NagRCPZeroOnCleaning,
			NagBeforeExit,
			NagPaddleInstantActivation,
			NagReachFreeCleanLimit,
			NagPurchaseNowOnFreeClean,
			NagUpgradeNow
		}

		/// <summary>
		/// No StructLayout is given, but C# structs default to sequential layout, so fields marshal
		/// in declaration order. Each array must hold exactly its SizeConst elements when sent to
		/// native memory, because the marshaller rejects an embedded array of another length.
		/// </summary>
		public struct UndeletePartitionStruct
		{
			public ulong Offset;

			public ulong Length;

			public byte DiskIndex;

			public byte PartitionIndex;

			public byte PartitionType;

			public byte FileSystemType;

			public byte LogicalDriveName;

			public byte RecognizedPartition;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
			public byte[] DriveDescStr;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public byte[] ScreenName;
		}

		/// <summary>
		/// Five 8-byte fields need no padding, so the native side sees 40 bytes. CharSet has no
		/// effect here because no field is a string or a char.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct FolderDescStruct
		{
			public ulong Parent;

			public ulong Attributes;

			public ulong Hidden;

			public ulong Deleted;

			public ulong reserved;
		}

		/// <summary>
		/// Pack = 1 removes all padding: eight 8-byte fields (64 bytes) plus two 192-byte arrays
		/// give 448 bytes, the size native code must expect.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
		public struct FileDetailsStruct
		{
			public ulong FileSize;

			public ulong ParentID;

			/// <summary>
			/// Each time half here is an 8-byte ulong, unlike the 4-byte halves of _FILETIME below,
			/// so these values cannot be copied into a _FILETIME field by field without narrowing.
			/// </summary>
			public ulong creationTime_lowDateTime;

			public ulong creationTime_highDateTime;

			public ulong lastAccessTime_lowDateTime;

			public ulong lastAccessTime_highDateTime;

			public ulong lastWriteTime_lowDateTime;

			public ulong lastWriteTime_highDateTime;

			/// <summary>
			/// A fixed 192-byte buffer; the struct itself records no text length or encoding for
			/// it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
			public byte[] FileName;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
			public byte[] PathName;
		}

		/// <summary>
		/// Five 32-bit ints, 20 bytes in all. Ints rather than bools make each flag marshal as
		/// exactly four bytes.
		/// </summary>
		public struct UndeleteFlagsStruct
		{
			public int TestExtension;

			public int RenameExtension;

			public int TestAll;

			public int DeepScan;

			public int Reserved;
		}

		/// <summary>
		/// On every marshal in either direction the whole 30000-byte buffer is copied, however much
		/// of it holds data, and ImageData must be exactly 30000 long when sent out.
		/// </summary>
		public struct ThumbDetails
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30000)]
			public byte[] ImageData;
		}

		public struct SearchElementStruct
		{
			public uint Index;

			public uint Type;
		}

		/// <summary>
		/// The field sizes 1+1+2+1+1+2+4+4 add up to 16 bytes, and each field already lies on a
		/// multiple of its own size, so sequential layout adds no padding and the struct matches
		/// one 16-byte MBR partition entry.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct PartitionEntryStruct
		{
			public byte CurrentState;

			public byte BeginningHead;

			/// <summary>
			/// In the MBR encoding, the low byte holds the sector in bits 0 to 5 and cylinder bits
			/// 8 and 9 in bits 6 and 7, while the high byte holds the low eight cylinder bits. For
			/// example, 0x0201 gives sector 1, cylinder 2.
			/// </summary>
			public ushort BeginningCylSec;

			public byte PartitionType;

			public byte EndHead;

			public ushort EndCylSec;

			/// <summary>
			/// With 512-byte sectors the partition starts at SkipSectorsCount × 512 bytes, so a
			/// value of 2048 puts it at 1,048,576 bytes; SectorCount × 512 gives its size the same
			/// way.
			/// </summary>
			public uint SkipSectorsCount;

			public uint SectorCount;
		}

		/// <summary>
		/// Members take the values 0 to 26 in declaration order; code that passes or stores them as
		/// integers depends on that order.
		/// </summary>
		public enum AppActions
		{
			Show,
			BTN_BuyNow,
			BTN_ActivateNow,
			BTN_Back,
			RestartByTimeElapsed,
			BTN_RestartNow,
			BTN_CancelLink,
			BTN_ShowDetails,
			BTN_FinishLink,
			BTN_Close,
			BTN_Finish,
			BTN_RegisterNow,
			BTN_CleanNow,
			BTN_FixNowItems,
			BTN_OkGotIt,
			BTN_ActivateNow_NagFreeRCPCleanDone,
			BTN_ActivateNow_NagReachFreeCleanLimit,
			BTN_ActivateNow_NagRCPZeroOnCleaning,
			BTN_ActivateNow_NagBeforeExit,
			BTN_ActivateNow_PurchaseOnFreeClean,
			CloseFromTimerElapsed,
			BTN_Show,
			BTN_ActivateNowLink,
			BTN_EnterLicenseKey,
			BTN_Click,
			BTN_InstantActivateNow,
			BTN_UpgradeNow
		}

		/// <summary>
		/// Without Pack, each field is aligned to its own size up to 8 bytes, and the total is
		/// padded to a multiple of 8 because of the ulong fields. This layout therefore matches the
		/// native struct only if that struct also uses default alignment.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct FileInfoStruct
		{
			public uint Parent;

			public uint FileSize;

			public uint Delta;

			/// <summary>
			/// Each _FILETIME is two 4-byte halves held inline, so the three times take 24 bytes.
			/// </summary>
			public MainWindow._FILETIME Modified;

			public MainWindow._FILETIME Created;

			public MainWindow._FILETIME Accessed;

			public ushort NameExtStr;

			// The source gives no sizes for these three inline arrays; they must match the engine's header.
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
			public char[] ExtensionStr;

			/// <summary>
			/// Under CharSet.Unicode each char marshals as 2 bytes, so each 260-char buffer takes
			/// 520 bytes of the native struct, and the array must be 260 long when sent out.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
			public char[] sFileName;

			public ushort PartitionStr;

			public ushort CommentStr;

			public uint OverwrittenIndex;

			/// <summary>
			/// Sixteen 8-byte entries, 128 bytes inline; LostClusters and TotalClusters follow as
			/// separate scalars.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public ulong[] LostCluster;

			public ulong LostClusters;

			public ulong TotalClusters;

			public byte Exists;

			public byte State;

			public ushort Hidden;

			public byte FoundByDeepScan;

			public byte Attr;
		}

		/// <summary>
		/// Matches the Win32 MINMAXINFO layout that a WM_GETMINMAXINFO message's lParam points to:
		/// five POINTs of two 32-bit ints, 40 bytes in all.
		/// </summary>
		public struct MINMAXINFO
		{
			public MainWindow.POINT ptReserved;

			public MainWindow.POINT ptMaxSize;

			public MainWindow.POINT ptMaxPosition;

			public MainWindow.POINT ptMinTrackSize;

			public MainWindow.POINT ptMaxTrackSize;
		}

		/// <summary>
		/// Two 32-bit ints in x, y order, the same 8-byte layout as the Win32 POINT.
		/// </summary>
		public struct POINT
		{
			public int x;

			public int y;
		}

		// The source gives no layout of the engine's partition description; nothing calls
		// fUndelete_GetPartitionDesc.
		public struct PartitionDescStruct
		{
		}

		/// <summary>
		/// The 512-byte master boot record: boot code, four 16-byte partition entries, signature.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct MasterBootRecordStruct
		{
			/// <summary>
			/// 446 bytes of boot code put the partition table at byte offset 446.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 446)]
			public byte[] BootCode;

			/// <summary>
			/// Four 16-byte entries fill offsets 446 to 509, leaving the signature at 510; the
			/// array must have exactly four elements when marshalled.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public PartitionEntryStruct[] PartitionEntries;

			/// <summary>
			/// Read as a little-endian ushort, the bytes 0x55 then 0xAA at offsets 510 and 511
			/// appear as 0xAA55.
			/// </summary>
			public ushort Signature;
		}

		public delegate void LogCallback(ref object Param, ref byte TextStr);

		/// <summary>
		/// A delegate instance handed to native code must stay referenced from managed code for as
		/// long as native code may call it, or a later callback has no target. UserHandle marshals
		/// as an IUnknown COM pointer.
		/// </summary>
		public delegate int ConfirmSaveCallback([MarshalAs(UnmanagedType.IUnknown)] object UserHandle);

		public delegate int ConfirmStopCallback([MarshalAs(UnmanagedType.IUnknown)] object UserHandle);

		/// <summary>
		/// The full value is ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime in 100-nanosecond
		/// units, as DateTime.FromFileTimeUtc expects. High 1 and low 0 give 4,294,967,296 units,
		/// about 429.5 seconds.
		/// </summary>
		public struct _FILETIME
		{
			public uint dwLowDateTime;

			public uint dwHighDateTime;
		}

		private delegate void WJAbKqPrCN9PTbDNkx();

		/// <summary>
		/// Lazily yields every descendant of mz that is a T, depth first: a matching child comes
		/// before its own descendants, and a non-matching child adds only its descendants. Example
		/// with T = Button, for a panel holding a Button and a Grid that holds another Button: the
		/// first Button, any Buttons inside it, then the Grid's Button.
		/// </summary>
		private sealed class bi<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IDisposable, IEnumerator where T : DependencyObject
		{
			/// <summary>
			/// The state passed in decides reuse: GetEnumerator returns this same object only when
			/// the state is -2 and the call comes from the thread recorded here.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[DebuggerHidden]
			public bi(int state)
			{
				AXShf0Nk8478VxrjMEk.GNTdutNRMfHwYAXnkhL.nMDWImPzMtlfl();
				this.state = state;
				this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// A child enumerator is open only in states -3 and 2. DisposeChildEnumerator also
				// sets the state to -1, so any later MoveNext returns false.
				int currentState = this.state;
				if (currentState == -3 || currentState == 2)
				{
					try
					{
					}
					finally
					{
						this.DisposeChildEnumerator();
					}
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			bool IEnumerator.MoveNext()
			{
				// finished is set before every return. If an exception leaves the method instead,
				// the finally block sees it false and disposes, closing any open child enumerator.
				bool finished = false;
				try
				{
					switch (this.state)
					{
						// On the first call a null root yields nothing; otherwise scanning starts
						// at child 0.
						case 0:
							this.state = -1;
							if (this.depObj == null)
							{
								finished = true;
								return false;
							}
							this.childIndex = 0;
							break;
						// The last item returned was this direct child itself, so the walk now
						// descends into its own descendants before moving to the next sibling.
						case 1:
							this.state = -1;
							this.childEnumerator = MainWindow.FindVisualChildren<T>(this.child).GetEnumerator();
							this.state = -3;
							break;
						// The last item came from the child enumerator, so the loop asks that
						// enumerator for its next item.
						case 2:
							this.state = -3;
							break;
						// Any other state means the walk has ended or was disposed.
						default:
							finished = true;
							return false;
					}
					// Each pass either returns an item from the open child enumerator, or closes
					// it and moves childIndex on, or fetches the next child. The loop ends when
					// childIndex reaches the child count.
					while (true)
					{
						if (this.childEnumerator != null)
						{
							if (this.childEnumerator.MoveNext())
							{
								this.current = this.childEnumerator.Current;
								this.state = 2;
								finished = true;
								return true;
							}
							// An exhausted child enumerator is disposed and cleared before
							// childIndex moves on, so at most one nested enumerator is open at a
							// time.
							this.DisposeChildEnumerator();
							this.childEnumerator = null;
							this.child = null;
							this.childIndex++;
						}
						// The child count is read again on every pass, so children added or
						// removed during enumeration change where the walk stops.
						if (this.childIndex >= VisualTreeHelper.GetChildrenCount(this.depObj))
						{
							finished = true;
							return false;
						}
						this.child = VisualTreeHelper.GetChild(this.depObj, this.childIndex);
						if (this.child is T)
						{
							this.current = (T)((object)this.child);
							this.state = 1;
							finished = true;
							return true;
						}
						// A non-matching child is not yielded, but its descendants are still
						// searched through a nested enumerator.
						this.childEnumerator = MainWindow.FindVisualChildren<T>(this.child).GetEnumerator();
						this.state = -3;
					}
				}
				finally
				{
					if (!finished)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			/// <summary>
			/// The state becomes -1 before the child is disposed, so the walk counts as ended even
			/// if that Dispose throws.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			private void DisposeChildEnumerator()
			{
				this.state = -1;
				if (this.childEnumerator != null)
				{
					((IDisposable)this.childEnumerator).Dispose();
				}
			}

			/// <summary>
			/// Holds the last yielded item; before the first MoveNext it is default(T), which is
			/// null because T is a class.
			/// </summary>
			T IEnumerator<T>.Current
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			/// <summary>
			/// Restarting a walk needs a fresh enumerator from GetEnumerator.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				[DebuggerHidden]
				get
				{
					return this.current;
				}
			}

			/// <summary>
			/// Only the first call, made on the creating thread, reuses this object; any later call
			/// gets a new object at state 0, so two loops over one enumerable keep separate
			/// positions. In both cases the root is copied from mz into depObj.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				MainWindow.bi<T> result;
				if (this.state == -2 && this.initialThreadId == Thread.CurrentThread.ManagedThreadId)
				{
					this.state = 0;
					result = this;
				}
				else
				{
					result = new MainWindow.bi<T>(0);
				}
				result.depObj = this.mz;
				return result;
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}

			/// <summary>
			/// Values used: -2 not yet handed out, 0 before the first MoveNext, 1 after yielding a
			/// direct child, 2 after yielding from a child enumerator, -3 child enumerator open, -1
			/// ended.
			/// </summary>
			private int state;

			private T current;

			private int initialThreadId;

			private DependencyObject depObj;

			/// <summary>
			/// The root to search, set by the creator; GetEnumerator copies it into depObj of the
			/// enumerator it returns.
			/// </summary>
			public DependencyObject mz;

			private DependencyObject child;

			/// <summary>
			/// Index of the current child of depObj; it advances only after that child's nested
			/// enumerator is exhausted.
			/// </summary>
			private int childIndex;

			private IEnumerator<T> childEnumerator;
		}

		/// <summary>
		/// Carries the timer and window for a System.Timers.Timer tick. sender must be that Timer,
		/// or the cast yields null and reading Enabled throws.
		/// </summary>
		private sealed class bh
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public bh()
			{
				AXShf0Nk8478VxrjMEk.GNTdutNRMfHwYAXnkhL.nMDWImPzMtlfl();
			}

			/// <summary>
			/// Each tick lowers cGlobal.CountDown by one and rewrites the footer text on the result
			/// view and on whichever scan-progress, home and about views exist. Example: from 1 the
			/// count reaches 0, is reset to 59, and the timer is switched off; the next run's first
			/// tick then shows 58.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			internal void mv()
			{
				// A System.Timers.Timer can still deliver an already queued Elapsed after being
				// disabled. Such a call only sets each unrecovered photo's IsTimer through jn and
				// jo and leaves the count alone.
				if (!(this.sender as System.Timers.Timer).Enabled)
				{
					List<PhotoRecoveryImageList> list = cGlobal.PRImageList.ToList<PhotoRecoveryImageList>();
					list.Where<PhotoRecoveryImageList>(new Func<PhotoRecoveryImageList, bool>(MainWindow.r.er.jn)).ToList<PhotoRecoveryImageList>().ForEach(new Action<PhotoRecoveryImageList>(MainWindow.r.er.jo));
					return;
				}
				if (!(this.sender as System.Timers.Timer).Enabled)
				{
					return;
				}
				// This is the same counter bg.mt lowers; CountDown1 is copied from it after the
				// footers are written.
				cGlobal.CountDown--;
				// MainWindow.resultView is used without a null check here and below, so it must
				// exist before the timer starts; the other three views are optional.
				MainWindow.resultView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
				if (this.mu.ucScanProgress != null)
				{
					this.mu.ucScanProgress.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
				}
				if (this.mu.homeView != null)
				{
					this.mu.homeView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
				}
				if (this.mu.aboutView != null)
				{
					this.mu.aboutView.AbtucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
				}
				cGlobal.CountDown1 = cGlobal.CountDown;
				// The reset to 59 happens in the same tick that reaches 0, so afterwards only
				// CountDown1 still shows 0.
				if (cGlobal.CountDown == 0)
				{
					cGlobal.CountDown = 59;
					MainWindow.resultView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
					if (this.mu.ucScanProgress != null)
					{
						this.mu.ucScanProgress.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
					}
					if (this.mu.homeView != null)
					{
						this.mu.homeView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
					}
					if (this.mu.aboutView != null)
					{
						this.mu.aboutView.AbtucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
					}
					List<PhotoRecoveryImageList> list2 = cGlobal.PRImageList.ToList<PhotoRecoveryImageList>();
					list2.Where<PhotoRecoveryImageList>(new Func<PhotoRecoveryImageList, bool>(MainWindow.r.er.jp)).ToList<PhotoRecoveryImageList>().ForEach(new Action<PhotoRecoveryImageList>(MainWindow.r.er.jq));
					// The footer is enabled and the timer disabled only after the photo texts are
					// restored.
					MainWindow.resultView.ucFooterreg.IsEnabled = true;
					(this.sender as System.Timers.Timer).Enabled = false;
				}
			}

			public object sender;

			public MainWindow mu;
		}

		private sealed partial class bg
		{
			/// <summary>
			/// Must be the DispatcherTimer whose tick runs mt; every cast below assumes it.
			/// </summary>
			public object sender;

			/// <summary>
			/// The window whose tab buttons and child views mt updates.
			/// </summary>
			public MainWindow ms;

			/// <summary>
			/// Runs on each DispatcherTimer tick on the dispatcher thread. It calls
			/// MainWindow.CleanMemory, lowers cGlobal.CountDown, and writes the seconds left into
			/// App.IsTimerText, each unrecovered photo's IsTimer, the footers of existing views and
			/// the success page's label. At zero it unlocks the controls, resets the count to 59
			/// and stops the timer.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			internal void mt()
			{
				// A tick arriving after the timer was switched off only resets each unrecovered
				// photo's IsTimer through jh and ji and re-enables both list boxes; the count is
				// not touched.
				if (!(this.sender as DispatcherTimer).IsEnabled)
				{
					List<PhotoRecoveryImageList> list = cGlobal.PRImageList.ToList<PhotoRecoveryImageList>();
					list.Where<PhotoRecoveryImageList>(new Func<PhotoRecoveryImageList, bool>(MainWindow.r.er.jh)).ToList<PhotoRecoveryImageList>().ForEach(new Action<PhotoRecoveryImageList>(MainWindow.r.er.ji));
					MainWindow.resultView.listBox1.IsEnabled = true;
					MainWindow.resultView.listBox2.IsEnabled = true;
					return;
				}
				MainWindow.CleanMemory();
				cGlobal.CountDown--;
				(Application.Current as App).IsTimerText = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104146) + string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104716), cGlobal.CountDown);
				List<PhotoRecoveryImageList> list2 = cGlobal.PRImageList.ToList<PhotoRecoveryImageList>();
				list2.Where<PhotoRecoveryImageList>(new Func<PhotoRecoveryImageList, bool>(MainWindow.r.er.jj)).ToList<PhotoRecoveryImageList>().ForEach(new Action<PhotoRecoveryImageList>(MainWindow.r.er.jk));
				MainWindow.resultView.ucFooterreg.TextUndoPhotos.Text = "";
				TextBlock textUndoPhotos = MainWindow.resultView.ucFooterreg.TextUndoPhotos;
				textUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + cGlobal.RecoverImageName.ShowFileNameView + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50438) + cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(96670));

				// The count was just lowered, so it equals 59 only if it was 60 before this tick.
				// From the usual start of 59 the first tick shows 58, and the buttons stay
				// disabled until the zero branch enables them.
				if (cGlobal.CountDown != 59)
				{
					this.ms.SettingTabBtn.IsEnabled = false;
					this.ms.HelpTabBtn.IsEnabled = false;
					MainWindow.resultView.btnRecoverallReg.IsEnabled = false;
					MainWindow.resultView.btnNext.IsEnabled = false;
					MainWindow.resultView.btnPrevious.IsEnabled = false;
				}
				else
				{
					this.ms.SettingTabBtn.IsEnabled = true;
					this.ms.HelpTabBtn.IsEnabled = true;
					MainWindow.resultView.btnRecoverallReg.IsEnabled = true;
					MainWindow.resultView.btnNext.IsEnabled = true;
					MainWindow.resultView.btnPrevious.IsEnabled = true;
				}
				// Each existing optional view gets the same composed text and a disabled footer;
				// null views are skipped.
				if (this.ms.ucScanProgress != null)
				{
					this.ms.ucScanProgress.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + cGlobal.RecoverImageName.ShowFileNameView + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50438) + cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(96670));
					this.ms.ucScanProgress.ucFooterreg.IsEnabled = false;
				}
				if (this.ms.homeView != null)
				{
					this.ms.homeView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + cGlobal.RecoverImageName.ShowFileNameView + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50438) + cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(96670));
					this.ms.homeView.ucFooterreg.IsEnabled = false;
				}
				if (this.ms.aboutView != null)
				{
					this.ms.aboutView.AbtucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960)) + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(4104) + cGlobal.RecoverImageName.ShowFileNameView + taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(50438) + cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(96670));
					this.ms.aboutView.AbtucFooterreg.IsEnabled = false;
				}
				if (this.ms.recoverSuccessPage != null)
				{
					this.ms.recoverSuccessPage.lblTimer.Visibility = Visibility.Visible;
					this.ms.recoverSuccessPage.lblTimer.Text = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104146) + string.Format(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104716), cGlobal.CountDown);
				}
				// CountDown1 copies the lowered count before any reset, so after the final tick it
				// holds 0 while CountDown is back at 59.
				cGlobal.CountDown1 = cGlobal.CountDown;
				// The final tick undoes the per-tick changes: label hidden, count reset, buttons
				// and footers enabled. Only here are the home and about views enabled as a whole.
				if (cGlobal.CountDown == 0)
				{
					if (this.ms.recoverSuccessPage != null)
					{
						this.ms.recoverSuccessPage.lblTimer.Text = "";
						this.ms.recoverSuccessPage.lblTimer.Visibility = Visibility.Hidden;
					}
					cGlobal.CountDown = 59;
					MainWindow.resultView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
					MainWindow.resultView.btnRecoverallReg.IsEnabled = true;
					MainWindow.resultView.btnNext.IsEnabled = true;
					MainWindow.resultView.btnPrevious.IsEnabled = true;
					this.ms.SettingTabBtn.IsEnabled = true;
					this.ms.HelpTabBtn.IsEnabled = true;
					if (this.ms.ucScanProgress != null)
					{
						this.ms.ucScanProgress.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
						this.ms.ucScanProgress.ucFooterreg.IsEnabled = true;
					}
					if (this.ms.homeView != null)
					{
						this.ms.homeView.ucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
						this.ms.homeView.ucFooterreg.IsEnabled = true;
						this.ms.homeView.IsEnabled = true;
					}
					if (this.ms.aboutView != null)
					{
						this.ms.aboutView.AbtucFooterreg.TextUndoPhotos.Text = cResourceManager.LoadString(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(36960));
						this.ms.aboutView.AbtucFooterreg.IsEnabled = true;
						this.ms.aboutView.IsEnabled = true;
					}
					(Application.Current as App).IsTimerText = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7342);
					List<PhotoRecoveryImageList> list3 = cGlobal.PRImageList.ToList<PhotoRecoveryImageList>();
					list3.Where<PhotoRecoveryImageList>(new Func<PhotoRecoveryImageList, bool>(MainWindow.r.er.jl)).ToList<PhotoRecoveryImageList>().ForEach(new Action<PhotoRecoveryImageList>(MainWindow.r.er.jm));
					MainWindow.resultView.ucFooterreg.IsEnabled = true;
					(this.sender as DispatcherTimer).IsEnabled = false;
				}
			}
		}

		private sealed partial class r
		{
			/// <summary>
			/// A single shared instance whose methods serve as the Where filters and ForEach
			/// actions in bh.mv and bg.mt.
			/// </summary>
			internal static readonly r er = new r();

			// The count-down marks the photos not yet recovered (as MainViewModel.checkRecoverDB
			// does): each tick shows the seconds left on them, and the stop puts the plain timer
			// text back.
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool jh(PhotoRecoveryImageList w) { return !cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()); }

			/// <summary>
			/// ji, jm, jo and jq each assign the same text, used whenever the count-down stops or a
			/// late tick arrives.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ji(PhotoRecoveryImageList s) { s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7342); }

			/// <summary>
			/// The five filters are identical. IDs are compared as strings, so RecoveredPhotoIds
			/// must hold PhotoID.ToString() values for a recovered photo to be skipped.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool jj(PhotoRecoveryImageList w) { return !cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()); }

			/// <summary>
			/// The count is appended with ToString rather than the format string App.IsTimerText
			/// uses: at 42, each photo shows the prefix followed by "42".
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void jk(PhotoRecoveryImageList s) { s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104146) + cGlobal.CountDown.ToString(); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool jl(PhotoRecoveryImageList w) { return !cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void jm(PhotoRecoveryImageList s) { s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7342); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool jn(PhotoRecoveryImageList w) { return !cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void jo(PhotoRecoveryImageList s) { s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7342); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool jp(PhotoRecoveryImageList w) { return !cGlobal.RecoveredPhotoIds.Contains(w.PhotoID.ToString()); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void jq(PhotoRecoveryImageList s) { s.IsTimer = taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(7342); }
		}

		private sealed partial class CachedLambdas
		{
			// The count-down texts on photos not yet recovered, as MainViewModel.checkRecoverDB writes them.
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string TimerPrefixText() { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104146); }

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string RecoverText() { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(104156); }
		}
	}
}
