using PhotoRecoveryWPF.DataClasses;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;
using PhotoRecoveryWPF.UserControls;
using PhotoRecoveryWPF.ViewModel;
using System;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;

namespace PhotoRecoveryWPF
{
	public partial class MainWindow : Window, IComponentConnector, IStyleConnector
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
		/// many SearchElementStruct entries follow the first one passed by ref.
		/// </summary>
		public delegate int fUndelete_SearchMultipleNew(IntPtr Undelete, ref SearchElementStruct DriveDescPtr, ushort DriveDescCount, ushort IsDeepScan, UndeleteFlagsStruct UndeleteFlags, ConfirmSaveCallback ConfirmSavePtr, ConfirmStopCallback ConfirmStopPtr, object UserParam);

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
