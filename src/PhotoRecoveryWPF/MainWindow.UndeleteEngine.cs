using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.UserControls;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;

namespace PhotoRecoveryWPF
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Delegate signatures for functions of the native undelete library. Parameter order and
		/// types must match the native exports exactly, because a mismatch is not caught at compile
		/// time.
		/// </summary>
		public delegate int fUndelete_BackupPartitions(uint PhysicalDriveIndex, ref byte BackupFileStr);

		public delegate int fUndelete_BootSectorInsteadOfMBR(IntPtr Undelete);

		public delegate int fUndelete_CanMakeActive(IntPtr Undelete, uint Index);

		/// <summary>
		/// FileNamePtr is the first byte of a caller-owned buffer and FileNameLen is that buffer's
		/// length, so the native side knows how far it may write.
		/// </summary>
		public delegate int fUndelete_CanUndoGPTFix(uint PhysicalDriveIndex, ref byte FileNamePtr, uint FileNameLen);

		public delegate int fUndelete_CanUndoMBRFix(uint PhysicalDriveIndex, ref byte FileNamePtr, uint FileNameLen);

		public delegate int fUndelete_Cancel(IntPtr Undelete);

		/// <summary>
		/// The handle comes back through the ref argument. Every later delegate's IntPtr Undelete
		/// parameter expects this value.
		/// </summary>
		public delegate bool fUndelete_Create(ref IntPtr UndeleteHandle);

		/// <summary>
		/// Takes the handle from fUndelete_Create. The handle should not be passed to any other
		/// delegate after this call.
		/// </summary>
		public delegate bool fUndelete_Delete(IntPtr Undelete);

		public delegate int fUndelete_DetectPhysicalDrivesPartitions(IntPtr Undelete);

		public delegate int fUndelete_Done(IntPtr Undelete);

		public delegate int fUndelete_FileSystemIndexToName(IntPtr Undelete, uint FileSystemIndex, byte[,] FileSystemNameStrPtr);


		public delegate int fUndelete_FixGPT(IntPtr Undelete, uint PartitionIndex);

		public delegate int fUndelete_FixMBR(IntPtr Undelete, uint PartitionIndex);

		public delegate int fUndelete_FixMBRBootCode(IntPtr Undelete, uint PhysicalIndex);

		public delegate int fUndelete_GetBytesProcessed(IntPtr Undelete, ref ulong BytesRecoveredPtr);

		public delegate int fUndelete_GetDeletedCount(IntPtr Undelete, ref uint DeletedCountPtr);

		/// <summary>
		/// ScreenNamePtr and DescriptionPtr pass only the start of each output buffer, with no
		/// length. The caller must size the buffers for the longest text the library can write.
		/// </summary>
		public delegate int fUndelete_GetDriveInfo(IntPtr Undelete, uint Index, ref byte ScreenNamePtr, ref byte DescriptionPtr);

		public delegate int fUndelete_GetError(IntPtr Undelete, ref uint ErrorPtr);

		public delegate int fUndelete_GetErrorMessage(IntPtr Undelete, char[,] ErrorMsgPtr);

		public delegate int fUndelete_GetFileInfoNew(IntPtr Undelete, uint Idx, ref FileInfoStruct FileInfo, ref FileDetailsStruct FileDetails);

		public delegate int fUndelete_GetFileState(uint State, byte[,] StatePtrPtr);

		public delegate int fUndelete_GetFilesCount(IntPtr Undelete, ref uint FilesCountPtr);

		public delegate int fUndelete_GetFolderCount(IntPtr Undelete, ref uint CountPtr);

		public delegate int fUndelete_GetFolderInfo(IntPtr Undelete, uint Idx, ref FolderDescStruct FolderDescPtrPtr);

		public delegate int fUndelete_GetGlobalPartitionIndex(IntPtr Undelete, uint LocalIndex, ref uint GlobalIndexPtr);

		public delegate int fUndelete_GetLogicalDriveInfo(IntPtr Undelete, byte DriveLetter, int shortDesc, ref byte DescStr);

		public delegate int fUndelete_GetPartition(IntPtr Undelete, uint PartitionIndex, ref UndeletePartitionStruct PartitionPtr);

		public delegate int fUndelete_GetPartitionCount(IntPtr Undelete, ref uint PartitionsCountPtr);

		public delegate int fUndelete_GetPartitionDesc(IntPtr Undelete, long Index, PartitionDescStruct PartitionDescPtr);

		/// <summary>
		/// Progress and maximum are returned separately, so callers divide them to get a fraction.
		/// Guard against a maximum of zero.
		/// </summary>
		public delegate int fUndelete_GetPartitionProgress(IntPtr UndeleteHandle, ref ulong ProgressPtr, ref ulong ProgressMaxPtr);

		public delegate int fUndelete_GetPartitionTypeName(byte Type, byte[,] TypeNameStr);

		/// <summary>
		/// The maximum comes before the current value here, unlike fUndelete_GetPartitionProgress
		/// and fUndelete_GetWipeProgress. Keep the argument order when calling.
		/// </summary>
		public delegate int fUndelete_GetProgress(IntPtr Undelete, ref uint ProgressMaxPtr, ref uint ProgressPtr, ref ulong CurrentSectorPtr, ref ulong TotalSectorsPtr);

		public delegate int fUndelete_GetScanStage(IntPtr Undelete, ref byte[,] ScanStageStrPtr);

		public delegate int fUndelete_GetSessionInfo(IntPtr Undelete, ref byte DriveDescStr, uint DriveDescSize, ref int RestoreAllowedPtr, ref byte SelectedPtr);

		public delegate int fUndelete_GetStatusName(byte Status, byte[,] StatusName);

		public delegate int fUndelete_GetWipeProgress(IntPtr Undelete, ref uint ProgressPtr, ref uint MaxPtr);

		public delegate int fUndelete_IsCancelled(IntPtr Undelete);

		public delegate int fUndelete_IsDriveDynamic(IntPtr Undelete);

		public delegate int fUndelete_IsDriveGPT(IntPtr Undelete);

		public delegate int fUndelete_IsGoodOS();

		public delegate int fUndelete_IsSearching(IntPtr Undelete, ref uint ExitCodePtr);

		public delegate int fUndelete_MBRPresent(IntPtr Undelete);

		public delegate int fUndelete_MakeActive(IntPtr Undelete, uint Index);

		public delegate int fUndelete_MayBeRecoveredTo(IntPtr Undelete, uint FileIndex, byte DriveLetter);

		public delegate int fUndelete_NeedFixGPT(IntPtr Undelete);

		public delegate int fUndelete_NeedFixMBR(IntPtr Undelete);

		public delegate int fUndelete_NeedFixMBRBootCode(IntPtr Undelete);

		public delegate int fUndelete_NeedFixProtectiveMBR(IntPtr Undelete);

		public delegate int fUndelete_NeedUnhide(IntPtr Undelete);

		public delegate int fUndelete_PhysicalDrivePresent(uint DriveIndex);

		public delegate int fUndelete_ReadMBR(uint PhysicalDriveIndex, MasterBootRecordStruct MBR);

		public delegate int fUndelete_RecoverFile(IntPtr Undelete, uint Idx, char[] PathNameStr);

		public delegate int fUndelete_RecoverFileThumb(IntPtr Undelete, uint Idx, ref ThumbDetails BufferWholePtr, char[] PathNameStr);

		public delegate int fUndelete_ResetProgress(IntPtr Undelete);

		/// <summary>
		/// The backup file argument comes first here, but second in fUndelete_BackupPartitions, so
		/// the two are not interchangeable.
		/// </summary>
		public delegate int fUndelete_RestorePartitions(ref byte BackupFileStr, uint PhysicalDriveIndex);

		public delegate int fUndelete_RestoreSession(IntPtr Undelete, UndeleteFlagsStruct UndeleteFlags, ConfirmSaveCallback ConfirmSavePtr, object UserParam);

		public delegate int fUndelete_ScanForPartitions(IntPtr Undelete, uint PhysicalDriveIndex, int Quick);

		public delegate int fUndelete_SearchMultiple(IntPtr Undelete, ref SearchElementStruct DriveDescPtr, ushort DriveDescCount, UndeleteFlagsStruct UndeleteFlags, ConfirmSaveCallback ConfirmSavePtr, ConfirmStopCallback ConfirmStopPtr, object UserParam);

		/// <summary>
		/// This is the same as fUndelete_SearchMultiple plus IsDeepScan. DriveDescCount gives how
		/// many SearchElementStruct entries follow the first one passed by ref. UserParam travels as
		/// a plain pointer (null here) back to the two callbacks.
		/// </summary>
		public delegate int fUndelete_SearchMultipleNew(IntPtr Undelete, ref SearchElementStruct DriveDescPtr, ushort DriveDescCount, ushort IsDeepScan, UndeleteFlagsStruct UndeleteFlags, ConfirmSaveCallback ConfirmSavePtr, ConfirmStopCallback ConfirmStopPtr, [MarshalAs(UnmanagedType.IUnknown)] object UserParam);

		public delegate int fUndelete_SetVerbose(IntPtr Undelete, LogCallback LogCallbackPtr, ref object LogCallbackParam);

		/// <summary>
		/// PassCount sets how many overwrite passes the wipe functions use with the chosen Method.
		/// </summary>
		public delegate int fUndelete_SetWipeMethod(IntPtr Undelete, uint Method, uint PassCount);

		public delegate int fUndelete_ShouldShow(IntPtr Undelete, uint Index);

		public delegate int fUndelete_TooManyFiles(IntPtr Undelete);

		public delegate int fUndelete_TotalCancel(IntPtr Undelete);

		public delegate int fUndelete_UndoGPTFix(uint PhysicalDriveIndex);

		public delegate int fUndelete_UndoMBRFix(uint PhysicalDriveIndex);

		public delegate int fUndelete_WipeFile(IntPtr Undelete, uint Idx, int Exclusive);

		public delegate int fUndelete_WipeFolder(IntPtr Undelete, uint FolderIndex);

		public delegate int fUndelete_WipeFreeSpace(IntPtr Undelete, SearchElementStruct DriveDescsPtr, ushort DriveDescsCount, int ClearEntries, int ClearSystemRestore);

		public delegate int fUndelete_WipeMultiple(IntPtr Undelete, SearchElementStruct DriveDescsPtr, ushort DriveDescsCount);

		public delegate int fUndelete_WriteMBR(uint PhysicalDriveIndex, MasterBootRecordStruct MBR);

		/// <summary>
		/// Marshals a tab enable or disable onto the UI thread through the dispatcher.
		/// </summary>
		private delegate void TabEnableDelegate(string tabName, bool enable);

		private delegate void NoArgsDelegate();

		// The engine, loaded at run time into the delegate types above, and the scan worker that
		// StartScanPR starts.
		private IntPtr hUndeleteLibrary = IntPtr.Zero;

		internal fUndelete_Create Undelete_Create;
		internal fUndelete_Done Undelete_Done;
		internal fUndelete_Delete Undelete_Delete;
		internal fUndelete_DetectPhysicalDrivesPartitions Undelete_DetectPhysicalDrivesPartitions;
		internal fUndelete_GetPartitionCount Undelete_GetPartitionCount;
		internal fUndelete_GetPartition Undelete_GetPartition;
		internal fUndelete_SearchMultipleNew Undelete_SearchMultipleNew;
		internal fUndelete_IsSearching Undelete_IsSearching;
		internal fUndelete_Cancel Undelete_Cancel;
		internal fUndelete_GetProgress Undelete_GetProgress;
		internal fUndelete_GetFilesCount Undelete_GetFilesCount;
		internal fUndelete_GetDeletedCount Undelete_GetDeletedCount;
		internal fUndelete_GetFileInfoNew Undelete_GetFileInfoNew;
		internal fUndelete_RecoverFileThumb Undelete_RecoverFileThumb;
		internal fUndelete_RecoverFile fRecoverFile;

		// Held in fields so that the collector keeps them while the engine may call them.
		private ConfirmSaveCallback m_ConfirmSave;
		private ConfirmStopCallback m_ConfirmStop;
		private long m_LastScanReport;

		/// <summary>
		/// Binds the engine export named like the delegate type without its leading "f"
		/// (fUndelete_Create is bound to Undelete_Create).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private T GetUndeleteFunction<T>() where T : Delegate
		{
			string name = typeof(T).Name.Substring(1);
			IntPtr address = undeletehelper.GetProcAddress(hUndeleteLibrary, name);
			if (address == IntPtr.Zero)
			{
				throw new EntryPointNotFoundException(name);
			}
			return Marshal.GetDelegateForFunctionPointer<T>(address);
		}

		/// <summary>
		/// Loads the engine on first use, creates its handle (mUndelete), detects the drives and
		/// fills cGlobal.Partitionlist. Returns false when the engine can't be had.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool f_OpenUndelete()
		{
			try
			{
				if (mUndelete == IntPtr.Zero)
				{
					if (hUndeleteLibrary == IntPtr.Zero)
					{
						// The engine's file name is not in the source: the UndeleteEngine setting gives it.
						hUndeleteLibrary = undeletehelper.LoadLibrary(ConfigurationManager.AppSettings["UndeleteEngine"]);
						if (hUndeleteLibrary == IntPtr.Zero)
						{
							cUtils.WriteToFile(string.Format("{0}: f_OpenUndelete: LoadLibrary failed ({1})", this, Marshal.GetLastWin32Error()));
							return false;
						}
						Undelete_Create = GetUndeleteFunction<fUndelete_Create>();
						Undelete_Done = GetUndeleteFunction<fUndelete_Done>();
						Undelete_Delete = GetUndeleteFunction<fUndelete_Delete>();
						Undelete_DetectPhysicalDrivesPartitions = GetUndeleteFunction<fUndelete_DetectPhysicalDrivesPartitions>();
						Undelete_GetPartitionCount = GetUndeleteFunction<fUndelete_GetPartitionCount>();
						Undelete_GetPartition = GetUndeleteFunction<fUndelete_GetPartition>();
						Undelete_SearchMultipleNew = GetUndeleteFunction<fUndelete_SearchMultipleNew>();
						Undelete_IsSearching = GetUndeleteFunction<fUndelete_IsSearching>();
						Undelete_Cancel = GetUndeleteFunction<fUndelete_Cancel>();
						Undelete_GetProgress = GetUndeleteFunction<fUndelete_GetProgress>();
						Undelete_GetFilesCount = GetUndeleteFunction<fUndelete_GetFilesCount>();
						Undelete_GetDeletedCount = GetUndeleteFunction<fUndelete_GetDeletedCount>();
						Undelete_GetFileInfoNew = GetUndeleteFunction<fUndelete_GetFileInfoNew>();
						Undelete_RecoverFileThumb = GetUndeleteFunction<fUndelete_RecoverFileThumb>();
						fRecoverFile = GetUndeleteFunction<fUndelete_RecoverFile>();
					}
					IntPtr handle = IntPtr.Zero;
					if (!Undelete_Create(ref handle))
					{
						return false;
					}
					mUndelete = handle;
				}
				Undelete_DetectPhysicalDrivesPartitions(mUndelete);
				uint count = 0;
				Undelete_GetPartitionCount(mUndelete, ref count);
				cGlobal.Partitionlist.Clear();
				for (uint i = 0; i < count; i++)
				{
					UndeletePartitionStruct partition = new UndeletePartitionStruct();
					Undelete_GetPartition(mUndelete, i, ref partition);
					cGlobal.Partitionlist.Add(new PartiationsList { Index = i, PartiationsIndex = i.ToString(), PartitionsName = EngineText(partition.ScreenName), Caption = EngineText(partition.DriveDescStr) });
				}
				return true;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("{0}: f_OpenUndelete = {1}", this, ex.Message));
				return false;
			}
		}

		/// <summary>
		/// The engine's partition index for the chosen drive: partition tiles hand it in through
		/// cGlobal.IndexDrive, drive tiles through the drive letter StartScanPR stores (cGlobal.drive).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private uint f_GetUndeletePartitionIndex()
		{
			if (cProgramVariableMethods.driveName == "Partition")
			{
				return (uint)cGlobal.IndexDrive;
			}
			for (uint i = 0; i < cGlobal.Partitionlist.Count; i++)
			{
				UndeletePartitionStruct partition = new UndeletePartitionStruct();
				Undelete_GetPartition(mUndelete, i, ref partition);
				if (partition.LogicalDriveName == (byte)char.ToUpper(cGlobal.drive[0]))
				{
					return i;
				}
			}
			throw new DriveNotFoundException(cGlobal.drive);
		}

		/// <summary>
		/// Engine text buffers hold a NUL-terminated string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string EngineText(byte[] text)
		{
			return text == null ? string.Empty : Encoding.Default.GetString(text).Split('\0')[0];
		}

		/// <summary>
		/// Recovers the file the engine found under Idx to PathNameStr. The engine reads the path
		/// up to a NUL, which ToCharArray does not add. Without the engine it recovers nothing (0),
		/// so the callers write the stored bytes instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Undelete_RecoverFile(IntPtr Undelete, uint Idx, char[] PathNameStr)
		{
			return fRecoverFile == null ? 0 : fRecoverFile(Undelete, Idx, (new string(PathNameStr) + "\0").ToCharArray());
		}

		/// <summary>
		/// Releases the engine handle (on exit).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void f_CloseUndelete(IntPtr Undelete)
		{
			if (Undelete != IntPtr.Zero)
			{
				Undelete_Done(Undelete);
				Undelete_Delete(Undelete);
				mUndelete = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Asked by the engine to confirm keeping what it found: always yes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int f_ConfirmSave(object UserHandle)
		{
			return 1;
		}

		/// <summary>
		/// Asked by the engine while it searches: reports progress and answers 1 once Stop was pressed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int f_ConfirmStop(object UserHandle)
		{
			try
			{
				// No exception may leave a callback into the engine.
				ReportScanProgress();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(string.Format("{0}: f_ConfirmStop = {1}", this, ex.Message));
			}
			return cGlobal.AbortPRScan ? 1 : 0;
		}

		/// <summary>
		/// Hands the engine's progress and counts to WorkerScan_ProgressChanged, at most four times a second.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReportScanProgress()
		{
			if (scanStopwatch.ElapsedMilliseconds - m_LastScanReport < 250)
			{
				return;
			}
			m_LastScanReport = scanStopwatch.ElapsedMilliseconds;
			uint max = 0, progress = 0, files = 0, deleted = 0;
			ulong sector = 0, sectors = 0;
			Undelete_GetProgress(mUndelete, ref max, ref progress, ref sector, ref sectors);
			Undelete_GetFilesCount(mUndelete, ref files);
			Undelete_GetDeletedCount(mUndelete, ref deleted);
			deletedPhotoCount = (int)deleted;
			ScanProgressState state = new ScanProgressState();
			state.Progress = progress;
			state.Max = max;
			state.counterState = new ScanCounterState();
			state.counterState.owner = this;
			state.counterState.lblinc = (int)files;
			m_oWorkerScan.ReportProgress(0, state);
		}

		/// <summary>
		/// The scan: opens the engine, searches the chosen drive (deep when scanMode is 1) and
		/// writes one row per found file into the results table. Stop ends it as cancelled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WorkerScan_DoWork(object sender, DoWorkEventArgs e)
		{
			CurrentBackWorkerType = (cGlobal.eBackWorkerType)e.Argument;
			if (!f_OpenUndelete())
			{
				return;
			}
			SearchElementStruct drive = new SearchElementStruct();
			drive.Index = f_GetUndeletePartitionIndex();
			UndeleteFlagsStruct flags = new UndeleteFlagsStruct();
			flags.DeepScan = scanMode;
			m_ConfirmSave = new ConfirmSaveCallback(f_ConfirmSave);
			m_ConfirmStop = new ConfirmStopCallback(f_ConfirmStop);
			m_LastScanReport = 0;
			Undelete_SearchMultipleNew(mUndelete, ref drive, 1, (ushort)scanMode, flags, m_ConfirmSave, m_ConfirmStop, null);
			uint exitCode = 0;
			while (Undelete_IsSearching(mUndelete, ref exitCode) != 0)
			{
				if (cGlobal.AbortPRScan)
				{
					Undelete_Cancel(mUndelete);
				}
				ReportScanProgress();
				Thread.Sleep(250);
			}
			if (cGlobal.AbortPRScan)
			{
				e.Cancel = true;
				return;
			}
			uint count = 0;
			Undelete_GetFilesCount(mUndelete, ref count);
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(cGlobal.getCommonAppDataApplicationPath(), "PhotoRecovery.db") + ";Version=3;"))
			{
				connection.Open();
				using (SQLiteTransaction transaction = connection.BeginTransaction())
				{
					new SQLiteCommand(cData.ResultsTableSql, connection, transaction).ExecuteNonQuery();
					new SQLiteCommand("DELETE FROM PhotoRecovery", connection, transaction).ExecuteNonQuery();
					for (uint idx = 0; idx < count && !cGlobal.AbortPRScan; idx++)
					{
						FileInfoStruct info = new FileInfoStruct();
						FileDetailsStruct details = new FileDetailsStruct();
						Undelete_GetFileInfoNew(mUndelete, idx, ref info, ref details);
						// The thumbnail goes through a temporary file, never onto the scanned drive.
						string thumbPath = Path.Combine(Path.GetTempPath(), idx + ".thumb");
						ThumbDetails thumb = new ThumbDetails();
						Undelete_RecoverFileThumb(mUndelete, idx, ref thumb, (thumbPath + "\0").ToCharArray());
						System.Drawing.Size size = RecoveredImageSize(thumbPath);
						File.Delete(thumbPath);
						WriteFoundFile(connection, idx, EngineText(details.FileName), details.FileSize, info, thumb.ImageData, EngineText(details.PathName), size.Width, size.Height);
						ReportScanProgress();
					}
					transaction.Commit();
				}
			}
			e.Cancel = cGlobal.AbortPRScan;
		}

		/// <summary>
		/// One found file's row of the results table; PhotoID is the engine's index, which
		/// RecoverFile takes back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteFoundFile(SQLiteConnection connection, uint photoId, string fileName, ulong size, FileInfoStruct info, byte[] thumb, string location, int width, int height)
		{
			if (thumb != null)
			{
				// The thumbnail buffer has a fixed size; what follows the image is zeros.
				Array.Resize(ref thumb, Array.FindLastIndex(thumb, b => b != 0) + 1);
			}
			using (SQLiteCommand command = new SQLiteCommand("INSERT INTO PhotoRecovery (PhotoID, FileName, ImageSize, ImageExtension, ModifiedDate, CreatedDate, AccessedDate, ImageData, Location, ImageWidth, ImageHeight) VALUES (@PhotoID, @FileName, @ImageSize, @ImageExtension, @ModifiedDate, @CreatedDate, @AccessedDate, @ImageData, @Location, @ImageWidth, @ImageHeight)", connection))
			{
				command.Parameters.AddWithValue("@PhotoID", (long)photoId);
				command.Parameters.AddWithValue("@FileName", fileName);
				command.Parameters.AddWithValue("@ImageSize", (double)size);
				command.Parameters.AddWithValue("@ImageExtension", Path.GetExtension(fileName).TrimStart('.').ToLower());
				command.Parameters.AddWithValue("@ModifiedDate", FileTimeValue(info.Modified));
				command.Parameters.AddWithValue("@CreatedDate", FileTimeValue(info.Created));
				command.Parameters.AddWithValue("@AccessedDate", FileTimeValue(info.Accessed));
				command.Parameters.AddWithValue("@ImageData", thumb ?? new byte[0]);
				command.Parameters.AddWithValue("@Location", location);
				command.Parameters.AddWithValue("@ImageWidth", width);
				command.Parameters.AddWithValue("@ImageHeight", height);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The picture's width and height from the header of the file the engine recovered for
		/// the row; empty (0, 0) for a file that is not a picture.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static System.Drawing.Size RecoveredImageSize(string path)
		{
			try
			{
				using (FileStream stream = File.OpenRead(path))
				using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream, false, false))
				{
					return image.Size;
				}
			}
			catch (Exception)
			{
				return System.Drawing.Size.Empty;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static long FileTimeValue(_FILETIME fileTime)
		{
			return ((long)fileTime.dwHighDateTime << 32) | fileTime.dwLowDateTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WorkerScan_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			((ScanProgressState)e.UserState).UpdateScanProgress();
		}

		/// <summary>
		/// Ends the scan: bgWorker_RunWorkerCompleted resets the scan state (and tells a cancel),
		/// then a finished scan opens the results.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void oWorkerScan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				cUtils.WriteToFile(string.Format("{0}: WorkerScan_DoWork = {1}", this, e.Error.Message));
			}
			bgWorker_RunWorkerCompleted(sender, e);
			if (!e.Cancelled)
			{
				FinishScan();
			}
		}

		// Texts of the scan progress (ScanProgressState); the first three are the ones
		// UpdateElapsedTime and PrepareScanView use for the same labels.
		private static string ElapsedTimeFormat() { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34254); }
		private static string DriveNamePrefix() { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34194); }
		private static string DriveNameSuffix() { return taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(34232); }
		private static string NumberFormat() { return "{0}"; }
		private static string CountSuffix() { return " %"; }
		private static string ErrorLogFormat() { return "{0}: UpdateScanProgress = {1}"; }
		private static string ErrorMessagePrefix() { return "Message: "; }
		private static string ErrorSourcePrefix() { return "Source: "; }
		private static string ErrorStackTracePrefix() { return "StackTrace: "; }
		private static string ErrorCaption() { return cGlobal.GetProductNameFromDesc(); }

		/// <summary>
		/// Window hook (OnSourceInitialized): a maximized window fills the working area of its
		/// screen, not the taskbar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == 0x0024)
			{
				MINMAXINFO info = Marshal.PtrToStructure<MINMAXINFO>(lParam);
				System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(hwnd);
				info.ptMaxPosition.x = screen.WorkingArea.Left - screen.Bounds.Left;
				info.ptMaxPosition.y = screen.WorkingArea.Top - screen.Bounds.Top;
				info.ptMaxSize.x = screen.WorkingArea.Width;
				info.ptMaxSize.y = screen.WorkingArea.Height;
				Marshal.StructureToPtr(info, lParam, true);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Resets the scan's state once it ended (bgWorker_RunWorkerCompleted), so that the tabs
		/// and a next scan can be used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitVar()
		{
			isScanning = false;
			cGlobal.AbortPRScan = false;
			EnabledDisabledTab(true);
		}

		/// <summary>
		/// After Stop (stopScan): asks the scan worker to end; the engine is cancelled from the
		/// worker through cGlobal.AbortPRScan.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreScanning()
		{
			if (m_oWorkerScan.IsBusy)
			{
				CancelScan();
			}
		}
	}

	/// <summary>
	/// One partition entry for display. Index holds the numeric index and PartiationsIndex holds a
	/// text form.
	/// </summary>
	public class PartiationsList
	{
		private string partitionsName;

		private uint index;

		private string caption;

		private string partiationsIndex;

		public string PartitionsName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return partitionsName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				partitionsName = value;
			}
		}

		public uint Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return index;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				index = value;
			}
		}

		public string Caption
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return caption;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				caption = value;
			}
		}

		public string PartiationsIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return partiationsIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				partiationsIndex = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PartiationsList()
		{
		}
	}
}
