/*
 * Wraps a native licensing library, phrecsys.dll, whose exports are bound by ordinal. The managed
 * methods report registration and trial state, install and validate keys, run online activation
 * and clear stored key data. Most wrappers make a single native call inside try/catch, log any
 * exception through cUtils.WriteToFile and return a default such as false, 0 or an empty string.
 * ActivateOnline is the main path: it reads cGlobal.cRegDetails, normalizes the key, fills an
 * ActivationRequest passed by reference, and reads the returned action codes back as
 * cEnums.eKeyActionToTake. ResetKey deletes an app-data folder and registry entries, including the
 * value that UserKey reads.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.DataClasses.Helper.License
{
	public class cArmadilloHelper
	{
		public const string ProductName = "PHREC";

		/// <summary>
		/// The numeric values 0, 1 and 2 match the codes ActivateOnline writes to
		/// eServiceReturnStatus, which starts at 2.
		/// </summary>
		public const int ACTIVATION_CHECK_FAILED = 0;

		public const int ACTIVATION_CHECK_SUCCESS = 1;

		public const int ACTIVATION_VERIFICATION_IN_PROCESS = 2;

		/// <summary>
		/// Each import binds by ordinal ("#n"), not by name, so the numbers must match the DLL's
		/// export table. CharSet.Unicode marshals every string parameter as UTF-16. If the DLL or
		/// an ordinal cannot be resolved, the call throws, and the wrappers below catch that and
		/// return their default.
		/// </summary>
		[DllImport("phrecsys.dll", EntryPoint = "#2", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool GetUserStringNative(int index, byte[] buffer, int length);

		[DllImport("phrecsys.dll", EntryPoint = "#4", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool SetUserStringNative(int index, string value);

		[DllImport("phrecsys.dll", EntryPoint = "#5", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction5();

		[DllImport("phrecsys.dll", EntryPoint = "#6", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool ExpireCurrentKeyNative();

		[DllImport("phrecsys.dll", EntryPoint = "#8", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int GetDaysInstalledNative();

		[DllImport("phrecsys.dll", EntryPoint = "#9", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr NativeFunction9();

		[DllImport("phrecsys.dll", EntryPoint = "#11", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int GetTotalTrialDaysNative();

		[DllImport("phrecsys.dll", EntryPoint = "#12", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr NativeFunction12();

		[DllImport("phrecsys.dll", EntryPoint = "#13", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr NativeFunction13();

		[DllImport("phrecsys.dll", EntryPoint = "#14", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction14(string p0, string p1);

		[DllImport("phrecsys.dll", EntryPoint = "#15", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction15();

		[DllImport("phrecsys.dll", EntryPoint = "#16", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction16();

		[DllImport("phrecsys.dll", EntryPoint = "#17", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction17();

		[DllImport("phrecsys.dll", EntryPoint = "#18", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool UninstallKeyNative();

		[DllImport("phrecsys.dll", EntryPoint = "#3", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool UpdateEnvironmentNative();

		[DllImport("phrecsys.dll", EntryPoint = "#19", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool NativeFunction19(string p0, string p1);

		[DllImport("phrecsys.dll", EntryPoint = "#20", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr NativeFunction20(string p0);

		/// <summary>
		/// The request is passed by reference so the native side can write results into it.
		/// ActivateOnline reads KeyAction, ClientAction and MessageId back from it afterwards.
		/// </summary>
		[DllImport("phrecsys.dll", EntryPoint = "#22", CharSet = CharSet.Unicode, ExactSpelling = true, ThrowOnUnmappableChar = true)]
		internal static extern bool ActivateOnlineNative(ref ActivationRequest request, IntPtr reserved);

		[DllImport("phrecsys.dll", EntryPoint = "#23", CharSet = CharSet.Unicode, ExactSpelling = true, ThrowOnUnmappableChar = true)]
		internal static extern IntPtr NativeFunction23();

		[DllImport("phrecsys.dll", EntryPoint = "#29", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int GetDaysLeftNative();

		[DllImport("phrecsys.dll", EntryPoint = "#30", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr NativeFunction30();

		[DllImport("phrecsys.dll", EntryPoint = "#31", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool InstallKeyNative(string key);

		[DllImport("phrecsys.dll", EntryPoint = "#32", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool IsRegisteredNative();

		[DllImport("phrecsys.dll", EntryPoint = "#33", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern bool IsValidKeyNative(string key);

		[DllImport("phrecsys.dll", EntryPoint = "#34", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int GetTrialStatusNative();

		[DllImport("phrecsys.dll", EntryPoint = "#35", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int SetExpireKeyNative();

		[DllImport("phrecsys.dll", EntryPoint = "#36", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern int NativeFunction36();

		/// <summary>
		/// Passes IntPtr.Zero for the second native argument. The caller's request is updated in
		/// place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool CallActivateOnline(ref ActivationRequest request)
		{
			return ActivateOnlineNative(ref request, IntPtr.Zero);
		}

		/// <summary>
		/// ToUpper runs before the try, so a null sKey throws to the caller, and the result is
		/// uppercased even when no prefix matches. The three prefix checks run in sequence on the
		/// shortened text, so one key can lose up to three prefixes. Each length guard leaves at
		/// least one character: a 10-character key matching the first prefix becomes 7 characters,
		/// and if that remainder matches the second prefix it becomes 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string CheckAndRemovePrependedKey(string sKey)
		{
			string text = sKey.ToUpper();
			try
			{
				if (text.StartsWith(EncodedStrings.Get(86884)) && text.Length > 3)
				{
					text = text.Substring(3);
				}
				if (text.StartsWith(EncodedStrings.Get(86894)) && text.Length > 4)
				{
					text = text.Substring(4);
				}
				if (text.StartsWith(EncodedStrings.Get(86906)) && text.Length > 4)
				{
					text = text.Substring(4);
				}
			}
			catch (Exception)
			{
			}
			return text;
		}

		/// <summary>
		/// Returns 0 for an empty key at registration, and 1 without contacting the service when a
		/// non-registration check finds a plain trial, one neither registered nor expired. It also
		/// returns 0 when offline, when the native call fails, or on any exception, and 1 after a
		/// successful native call. The out parameters report the service status, the key action and
		/// the message id.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ActivateOnline(string sKey, IntPtr oHandle, int LanguageID, cEnums.eVerificationTime oVerificationTime, out cEnums.eKeyActionToTake oKeyStatus, out int eServiceReturnStatus, out int nMsgid)
		{
			// The out parameters get their defaults before the try, so they are assigned on every
			// path. On the offline path eServiceReturnStatus stays 2 and oKeyStatus stays
			// KEY_RESERVED, even though the method returns 0.
			nMsgid = 0;
			oKeyStatus = cEnums.eKeyActionToTake.KEY_RESERVED;
			eServiceReturnStatus = 2;
			try
			{
				if (oVerificationTime == cEnums.eVerificationTime.Register)
				{
					if (string.IsNullOrEmpty(sKey))
					{
						eServiceReturnStatus = 0;
						return eServiceReturnStatus;
					}
				}
				else if (!cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					eServiceReturnStatus = 1;
					return eServiceReturnStatus;
				}
				// This runs inside the try. On the non-registration path a null key is not
				// filtered out earlier, so it throws here, is logged, and the method returns 0.
				sKey = CheckAndRemovePrependedKey(sKey);
				int num = 0;
				cUtils.WriteToFile(EncodedStrings.Get(86918) + cWin32APIs.IsInternetConnected());
				if (cWin32APIs.IsInternetConnected())
				{
					bool isRegistration = oVerificationTime == cEnums.eVerificationTime.Register;
					ActivationRequest request = new ActivationRequest
					{
						WindowHandle = oHandle,
						IsRegistration = isRegistration,
						ShowUi = false,
						ProductId = 9881,
						LanguageId = LanguageID,
						Flags = 0
					};
					// If the key is both registered and expired, the result is EXPIRED. The second
					// branch checks only IsExpired, so expiry wins over registration.
					cEnums.eREG_STATUS eREG_STATUS;
					if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
					{
						eREG_STATUS = cEnums.eREG_STATUS.REGISTERED;
					}
					else if (cGlobal.cRegDetails.IsExpired)
					{
						eREG_STATUS = cEnums.eREG_STATUS.EXPIRED;
					}
					else
					{
						eREG_STATUS = cEnums.eREG_STATUS.TRIAL_VERSION;
					}
					request.RegStatus = (int)eREG_STATUS;
					// Output fields are zeroed before the call, so a native side that leaves them
					// untouched reads back as 0, which is KEY_RESERVED once parsed.
					request.ClientAction = 0;
					request.KeyAction = 0;
					request.ServerStatus = 0;
					// Any conversion exception here goes to the catch below and turns into a
					// return of 0.
					request.DaysLeft = Convert.ToInt32(cGlobal.cRegDetails.DaysLeft);
					request.Reserved1 = 0;
					request.Reserved2 = 0;
					request.MessageId = 0;
					request.Key = sKey;
					// The license type string depends only on IsRegistered, not on the expiry
					// state.
					request.LicenseType = (cGlobal.cRegDetails.IsRegistered ? EncodedStrings.Get(86980) : EncodedStrings.Get(86966));
					request.Extra1 = string.Empty;
					// Sends the version-independent registry key in lower case with one encoded
					// substring removed.
					request.RegistryKeyName = cGlobal.VersionIndependentRegKey.ToLower().Replace(EncodedStrings.Get(87004), "");
					request.Extra2 = string.Empty;
					request.Extra3 = string.Empty;
					// The string fields are copied into fixed-size inline buffers declared on the
					// struct, so longer values are cut to fit.
					request.AppDataPath = cGlobal.getCommonAppDataApplicationPath();
					if (!CallActivateOnline(ref request))
					{
						eServiceReturnStatus = 0;
						return eServiceReturnStatus;
					}
					nMsgid = request.MessageId;
					// Enum.Parse accepts any numeric string, so a code the enum does not define
					// comes back as an undefined value instead of throwing. The IsKeyNeedToExpire
					// call below then returns false for it.
					oKeyStatus = (cEnums.eKeyActionToTake)Enum.Parse(typeof(cEnums.eKeyActionToTake), request.KeyAction.ToString());
					cUtils.WriteToFile(EncodedStrings.Get(87044) + oKeyStatus);
					cEnums.eKeyActionToTake eKeyActionToTake = (cEnums.eKeyActionToTake)Enum.Parse(typeof(cEnums.eKeyActionToTake), request.ClientAction.ToString());
					eServiceReturnStatus = 1;
					num = 1;
					// After a successful call the return value is 1 in every branch. The key is
					// expired only on a non-registration check where the status sent was nonzero,
					// the details show the key as expired, either returned action calls for
					// expiry, and activation status is ONLINE_ACTIVATION_NEEDED. The result of
					// ExpireCurrentKeyNative is ignored.
					if (oVerificationTime == cEnums.eVerificationTime.Register)
					{
						num = 1;
					}
					else if (request.RegStatus != 0 && cGlobal.cRegDetails.IsExpired && (IsKeyNeedToExpire(eKeyActionToTake) || IsKeyNeedToExpire(oKeyStatus)) && cGlobal.cRegDetails.App_Activation_Status == cEnums.ACTIVATION_STATUS.ONLINE_ACTIVATION_NEEDED)
					{
						ExpireCurrentKeyNative();
					}
					return num;
				}
				// Without an internet connection no request is sent and the method returns 0.
				return 0;
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87100) + ex.Message);
			}
			return 0;
		}

		/// <summary>
		/// Returns true for the five EXPIRE_IT codes and KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION.
		/// Any value not listed, including an undefined parsed code, keeps the initial false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsKeyNeedToExpire(cEnums.eKeyActionToTake nReturnStatus)
		{
			bool result = false;
			switch (nReturnStatus)
			{
			case cEnums.eKeyActionToTake.KEY_RESERVED:
			case cEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
			case cEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
			case cEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
			case cEnums.eKeyActionToTake.SET_DEFAULT_KEY:
			case cEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
			case cEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
				result = false;
				break;
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
				result = true;
				break;
			}
			return result;
		}

		/// <summary>
		/// Returns true only for the seven "good" or key-maintenance codes, and false for every
		/// KEY_BAD code and KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION. Values not listed keep the
		/// initial true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsKeyAllowedToRegister(cEnums.eKeyActionToTake nReturnStatus)
		{
			bool result = true;
			switch (nReturnStatus)
			{
			case cEnums.eKeyActionToTake.KEY_RESERVED:
			case cEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
			case cEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
			case cEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
			case cEnums.eKeyActionToTake.SET_DEFAULT_KEY:
			case cEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
			case cEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
				result = true;
				break;
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
			case cEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
				result = false;
				break;
			}
			return result;
		}

		/// <summary>
		/// Unlike IsKeyAllowedToRegister, the four KEY_BAD codes that do not expire the key return
		/// true here. Over the listed values this is the exact inverse of IsKeyNeedToExpire. Values
		/// not listed keep the initial true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsClientAllowedToRegister(cEnums.eKeyActionToTake nReturnStatus)
		{
			bool result = true;
			switch (nReturnStatus)
			{
			case cEnums.eKeyActionToTake.KEY_RESERVED:
			case cEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
			case cEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
			case cEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
			case cEnums.eKeyActionToTake.SET_DEFAULT_KEY:
			case cEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
			case cEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
				result = true;
				break;
			case cEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
				result = true;
				break;
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
				result = false;
				break;
			}
			return result;
		}

		/// <summary>
		/// The returned bool matches IsKeyAllowedToRegister for the listed codes. Here the default
		/// branch makes any value not listed return false rather than true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetKeyErrorMessage(cEnums.eKeyActionToTake nReturnStatus)
		{
			_ = string.Empty;
			bool result = true;
			switch (nReturnStatus)
			{
			case cEnums.eKeyActionToTake.KEY_RESERVED:
			case cEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
			case cEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
			case cEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
			case cEnums.eKeyActionToTake.SET_DEFAULT_KEY:
			case cEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
			case cEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
				result = true;
				break;
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
			case cEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
			case cEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
			case cEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
				cResourceManager.LoadString(EncodedStrings.Get(87136));
				result = false;
				break;
			case cEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
				result = false;
				cResourceManager.LoadString(EncodedStrings.Get(87194));
				break;
			default:
				cResourceManager.LoadString(EncodedStrings.Get(87136));
				result = false;
				break;
			}
			return result;
		}

		/// <summary>
		/// Maps a message code to localized text, and several codes share one resource. The three
		/// OK codes and any code not listed return an empty string. If a lookup throws, the
		/// exception is logged and the empty string is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetActivationMessege(cEnums.ACTIVATION_MESSAGES oMsg)
		{
			_ = string.Empty;
			string text = string.Empty;
			try
			{
				switch (oMsg)
				{
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_RESERVED:
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_EVERYTHING_OK:
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_GOOD_CONTINUE:
					_ = string.Empty;
					break;
				// Each case passes a numeric id to EncodedStrings.Get, and LoadString looks up the
				// text under the key it returns.
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_PIRATED:
					text = cResourceManager.LoadString(EncodedStrings.Get(87252));
					break;
				// MSG_KEY_FALSE, MSG_KEY_ALREADY_NOT_IN_DB and MSG_KEY_FOUND_FOR_OTHER_PRODUCT all
				// resolve to the same id.
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_FALSE:
					text = cResourceManager.LoadString(EncodedStrings.Get(87294));
					break;
				// MSG_KEY_BLOCKED, MSG_KEY_REFUND, MSG_REFUND, MSG_CHARGEBACK, MSG_EXCEED_DOWNLOAD
				// and MSG_MISUSED all share this id.
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_BLOCKED:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_REFUND:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				// MSG_AUTO_EXPIRE_AFTER_TIME reuses the same text as MSG_KEY_EXPIRED.
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_EXPIRED:
					text = cResourceManager.LoadString(EncodedStrings.Get(87374));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_LIMIT_EXCEEDED:
					text = cResourceManager.LoadString(EncodedStrings.Get(87416));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_ALREADY_NOT_IN_DB:
					text = cResourceManager.LoadString(EncodedStrings.Get(87294));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_KEY_FOUND_FOR_OTHER_PRODUCT:
					text = cResourceManager.LoadString(EncodedStrings.Get(87294));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_AUTO_EXPIRE_AFTER_TIME:
					text = cResourceManager.LoadString(EncodedStrings.Get(87374));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_REFUND:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_CHARGEBACK:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_EXCEED_DOWNLOAD:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				case cEnums.ACTIVATION_MESSAGES.MSG_MISUSED:
					text = cResourceManager.LoadString(EncodedStrings.Get(87332));
					break;
				}
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87472) + arg);
			}
			return text;
		}

		/// <summary>
		/// Returns false if the native call throws, for example when the DLL or its ordinal cannot
		/// be found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsRegistered()
		{
			bool result = false;
			try
			{
				result = IsRegisteredNative();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87520) + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// The native int is widened to long. Unlike the other wrappers, an exception here is
		/// swallowed without logging, and the result is 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long DaysInstalled()
		{
			long result = 0L;
			try
			{
				result = GetDaysInstalledNative();
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Returns the native day count widened to long, or 0 after a logged exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long DaysLeft()
		{
			int result = 0;
			try
			{
				result = GetDaysLeftNative();
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87608) + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// The native status is cast without validation. Only the two *_EXPIRED values give true;
		/// STATUS_SUBSCRIPTION_ACTIVATION_FAILED, the two remaining statuses and any unknown value
		/// all give false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Expired()
		{
			bool result = false;
			try
			{
				switch ((eSYS_TRIAL_VERSION_STATUS)GetTrialStatusNative())
				{
				case eSYS_TRIAL_VERSION_STATUS.STATUS_SUBSCRIPTION_EXPIRED:
				case eSYS_TRIAL_VERSION_STATUS.STATUS_EVAL_VERSION_EXPIRED:
					result = true;
					break;
				case eSYS_TRIAL_VERSION_STATUS.STATUS_SUBSCRIPTION_ACTIVATION_FAILED:
					result = false;
					break;
				case eSYS_TRIAL_VERSION_STATUS.STATUS_EVAL_PERIOD_REMAINING:
				case eSYS_TRIAL_VERSION_STATUS.STATUS_SUBSCRIPTION_REMAINING:
					result = false;
					break;
				}
			}
			catch (Exception ex)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87632) + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Cleanup runs in a fixed order. The folder under roaming AppData is deleted first, in its
		/// own try, so a failure there does not stop the registry steps. The registry steps then
		/// share one try, so an exception in the LocalMachine step skips the CurrentUser step and
		/// the value deletion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetKey()
		{
			try
			{
				try
				{
					string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), EncodedStrings.Get(87654));
					if (Directory.Exists(path))
					{
						Directory.Delete(path, recursive: true);
					}
				}
				catch (Exception arg)
				{
					cUtils.WriteToFile(EncodedStrings.Get(87668) + arg);
				}
				// Opens the subkey read-only first, only to test whether it exists. The parent is
				// then reopened writable for DeleteSubKeyTree, because deleting a tree goes
				// through its parent key.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(string.Format(EncodedStrings.Get(87692), EncodedStrings.Get(87710), EncodedStrings.Get(87654).ToLower()));
				if (registryKey != null)
				{
					RegistryKey registryKey2 = Registry.LocalMachine.OpenSubKey(EncodedStrings.Get(87710), writable: true);
					registryKey2.DeleteSubKeyTree(EncodedStrings.Get(87654).ToLower());
					registryKey2.Close();
					registryKey.Close();
				}
				// Repeats the same probe and delete under CurrentUser, using the same parent and
				// subkey name.
				registryKey = Registry.CurrentUser.OpenSubKey(string.Format(EncodedStrings.Get(87692), EncodedStrings.Get(87710), EncodedStrings.Get(87654).ToLower()));
				if (registryKey != null)
				{
					RegistryKey registryKey3 = Registry.CurrentUser.OpenSubKey(EncodedStrings.Get(87710), writable: true);
					registryKey3.DeleteSubKeyTree(EncodedStrings.Get(87654).ToLower());
					registryKey3.Close();
					registryKey.Close();
				}
				// DeleteValue without a throwOnMissingValue argument throws ArgumentException when
				// the value is absent. That exception is caught and logged by the outer handler.
				registryKey = Registry.LocalMachine.OpenSubKey(string.Format(EncodedStrings.Get(87730), EncodedStrings.Get(87710), cGlobal.GetCompanyName(), cGlobal.GetProductNameFromDesc()), writable: true);
				if (registryKey != null)
				{
					registryKey.DeleteValue(EncodedStrings.Get(72748));
					registryKey.Close();
				}
			}
			catch (Exception arg2)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87668) + arg2);
			}
		}

		/// <summary>
		/// Reads the installed key from the value that ResetKey deletes; empty when none is stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string UserKey()
		{
			string result = string.Empty;
			try
			{
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(string.Format(EncodedStrings.Get(87730), EncodedStrings.Get(87710), cGlobal.GetCompanyName(), cGlobal.GetProductNameFromDesc())))
				{
					// When the key is missing, registryKey is null, the ?. yields null, and
					// Convert.ToString turns that into an empty string. A missing value returns
					// the string.Empty default instead.
					result = Convert.ToString(registryKey?.GetValue(EncodedStrings.Get(72748), string.Empty));
				}
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87668) + arg);
			}
			return result;
		}

		/// <summary>
		/// Expires the key natively, then queries the trial status. Both native results are
		/// discarded, and the method returns false on every path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetExpireKey()
		{
			bool result = false;
			try
			{
				SetExpireKeyNative();
				GetTrialStatusNative();
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87756) + arg);
			}
			return result;
		}

		/// <summary>
		/// Only sKey is passed to the native install. The result is false when the native side
		/// rejects the key or the call throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InstallKey(string sName, string sKey, bool bInstallOnExit, bool isResetKey = false)
		{
			bool result = false;
			try
			{
				result = InstallKeyNative(sKey);
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87788) + arg);
			}
			return result;
		}

		/// <summary>
		/// Returns the current native registration state, or false if that call throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InstallKeyNew(string sName, string sKey, bool bInstallOnExit)
		{
			bool result = false;
			try
			{
				result = IsRegisteredNative();
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87788) + arg);
			}
			return result;
		}

		/// <summary>
		/// Returns the native uninstall result, or false after a logged exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UninstallKey()
		{
			bool result = false;
			try
			{
				result = UninstallKeyNative();
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87816) + arg);
			}
			return result;
		}

		/// <summary>
		/// Only sKey reaches the native check. The result is false on rejection or on a logged
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsValidKey(string sName, string sKey, bool bUpdateEnvironment)
		{
			bool result = false;
			try
			{
				result = IsValidKeyNative(sKey);
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87848) + arg);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateEnvironment()
		{
			bool result = false;
			try
			{
				result = UpdateEnvironmentNative();
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87876) + arg);
			}
			return result;
		}

		/// <summary>
		/// Allocates an nLength-byte buffer for the native side to fill, then decodes it with
		/// Encoding.Default and trims NUL characters from both ends. For example, "AB" followed by
		/// six zero bytes in an 8-byte buffer becomes "AB". A negative nLength throws on
		/// allocation; that is caught, the method returns false, and sUserString is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetUserString(int nIndex, out string sUserString, int nLength)
		{
			bool flag = false;
			string s = string.Empty;
			try
			{
				byte[] array = new byte[nLength];
				flag = GetUserStringNative(nIndex, array, nLength);
				if (flag)
				{
					s = Encoding.Default.GetString(array);
					if (!string.IsNullOrEmpty(s))
					{
						s = s.Trim('\0');
					}
				}
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87918) + arg);
			}
			sUserString = s;
			return flag;
		}

		/// <summary>
		/// The value is sent as a UTF-16 string, while GetUserString decodes the bytes it reads
		/// back with Encoding.Default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetUserString(int nIndex, string sUserString)
		{
			bool result = false;
			try
			{
				result = SetUserStringNative(nIndex, sUserString);
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(87970) + arg);
			}
			return result;
		}

		/// <summary>
		/// Returns the native trial length widened to long, or 0 after a logged exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long TotalAllowedTrialPeriod()
		{
			long result = 0L;
			try
			{
				result = GetTotalTrialDaysNative();
			}
			catch (Exception arg)
			{
				cUtils.WriteToFile(EncodedStrings.Get(88022) + arg);
			}
			return result;
		}

		/// <summary>
		/// Holds no instance state: every method works through static imports and cGlobal, so any
		/// instance behaves the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public cArmadilloHelper()
		{
		}

		/// <summary>
		/// Sequential layout, so field order and sizes must match the native structure exactly.
		/// Each bool marshals as a 4-byte Win32 BOOL. Each ByValTStr string is an inline UTF-16
		/// buffer of SizeConst characters, including the terminator; a longer managed string is
		/// truncated, so Key holds at most 95 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct ActivationRequest
		{
			public IntPtr WindowHandle;

			[MarshalAs(UnmanagedType.Bool)]
			public bool IsRegistration;

			[MarshalAs(UnmanagedType.Bool)]
			public bool ShowUi;

			public int ProductId;

			public int LanguageId;

			public int Flags;

			/// <summary>
			/// ActivateOnline sends RegStatus and DaysLeft as inputs. After the call it reads
			/// KeyAction, ClientAction and MessageId back; it zeroes these and the other int fields
			/// beforehand.
			/// </summary>
			public int RegStatus;

			public int ClientAction;

			public int KeyAction;

			public int ServerStatus;

			public int DaysLeft;

			public int Reserved1;

			public int Reserved2;

			public int MessageId;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 96)]
			public string Key;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string LicenseType;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 96)]
			public string Extra1;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string RegistryKeyName;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string Extra2;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string Extra3;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string AppDataPath;
		}

		/// <summary>
		/// These are the values GetTrialStatusNative returns, cast directly to this enum. Expired
		/// treats any value not listed as not expired.
		/// </summary>
		public enum eSYS_TRIAL_VERSION_STATUS
		{
			STATUS_EVAL_VERSION_EXPIRED = 181991,
			STATUS_SUBSCRIPTION_EXPIRED = 162997,
			STATUS_SUBSCRIPTION_ACTIVATION_FAILED = 324931,
			STATUS_EVAL_PERIOD_REMAINING = 648973,
			STATUS_SUBSCRIPTION_REMAINING = 1896161
		}
	}
}
