using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using PhotoRecoveryWPF.DataClasses.Helper;
using PhotoRecoveryWPF.DataClasses.lang;

namespace PhotoRecoveryWPF.DataClasses.FreeTrail
{
    public class FreeAppTrialProtection
    {  
        static cUtils oUtils = new cUtils();     
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static FreeTrialKeyStatus PeformAction(FreeKeyAction action, string email, string key = "", int cleanCount = 0)
        {
            try
            {
                string sUrlFormat = "", sProduct = "";
                switch (action)
                {
                    case FreeKeyAction.RequestKey:
                        sUrlFormat = "http://www.vendor.example/html/getrecovery.php?product={0}&entprod={1}&email={2}&ver={3}&laug={4}&langid={5}&mac={6}&os={7}&key={8}&cleancount={9}";
                        sProduct = "Free";
                        break;
                    case FreeKeyAction.VerifyKey:
                        sUrlFormat = "http://www.vendor.example/html/getrecovery.php?product={0}&entprod={1}&email={2}&ver={3}&laug={4}&langid={5}&mac={6}&os={7}&key={8}&cleancount={9}";
                        sProduct = "FreeVerifyKey";
                        break;
                    case FreeKeyAction.UpdateCleanStatus:
                        sUrlFormat = "http://www.vendor.example/html/getrecovery.php?product={0}&entprod={1}&email={2}&ver={3}&laug={4}&langid={5}&mac={6}&os={7}&key={8}&cleancount={9}";
                        sProduct = "FreeUpdateCleanStatus";
                        break;
                }

                oUtils.GetOSVersion();
                string URL = string.Format
                            (sUrlFormat,
                            sProduct, 2654, email, cGlobal.GetApplicationVersion(), cGlobal.oScanSettings.LanguageCode, (int)cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier, cUtils.MacAddress, (int)(oUtils.systemOS), key, cleanCount);

                WebClientEx client = new WebClientEx();
                string sResult = client.DownloadString(URL);

                int intResult = 0;
                if (int.TryParse(sResult, out intResult) && Enum.IsDefined(typeof(FreeTrialKeyStatus), intResult))
                {
                    return (FreeTrialKeyStatus)intResult;
                }
                
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error when PeformAction : " + ex.ToString());
            }
            return FreeTrialKeyStatus.ERROR; 
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static bool RequestKey(string email, ref string message, ref bool nIspurchase)
        {
            bool bResult = false;
            try
            {
                nIspurchase = false;
                FreeTrialKeyStatus actionResult = PeformAction(FreeKeyAction.RequestKey, email);
                switch (actionResult)
                {
                    case FreeTrialKeyStatus.SUCCESS:
                        cGlobal.m_oRegistrySetting.SetFreeEmailAddress(email);
                        bResult = true;
                        break;

                    case FreeTrialKeyStatus.EMAIL_ALREADY_SEND:
                        cGlobal.m_oRegistrySetting.SetFreeEmailAddress(email);
                        message = cResourceManager.LoadString("MsgDuplicateEmailExtract");
                        bResult = false;
                        break;

                    case FreeTrialKeyStatus.KEY_ALREADY_USED:
                        message = cResourceManager.LoadString("MsgDuplicate");
                        nIspurchase = true;
                        bResult = false;
                        break;

                    case FreeTrialKeyStatus.ERROR:
                        message = cResourceManager.LoadString("PRExceptionOccurred");
                        bResult = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error when RequestKey : " + ex.ToString());
            }
            return bResult;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static bool VerifyKey(string email, string key, ref string message)
        {
            bool bResult = false;
            try
            {
                FreeTrialKeyStatus actionResult = PeformAction(FreeKeyAction.VerifyKey, email, key);
                message = cResourceManager.LoadString("MsgServer" + actionResult.ToString());
                switch (actionResult)
                {
                    case FreeTrialKeyStatus.KEY_ALREADY_USED:
                        bResult = false;
                        message = cResourceManager.LoadString("MsgUsed");
                        break;

                    case FreeTrialKeyStatus.ERROR:
                        try
                        {
                            using (WebClient client = new WebClient())
                            using (client.OpenRead("http://clients3.google.com/generate_204")) { }
                        }
                        catch
                        {
                            message = cResourceManager.LoadString("PRExceptionOccurred");
                        }
                        break;

                    default:
                        if (actionResult == FreeTrialKeyStatus.SUCCESS)
                        {
                            bResult = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error when VerifyKey : " + ex.ToString());
            }
            return bResult;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static bool UpdateCleanStatus(string email, string key, int cleanCount)
        {
            bool bResult = false;
            try
            {
                FreeTrialKeyStatus actionResult = PeformAction(FreeKeyAction.UpdateCleanStatus, email, key, cleanCount);
                if (actionResult == FreeTrialKeyStatus.SUCCESS)
                {
                    cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover = 1;
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error when UpdateCleanStatus : " + ex.ToString());
            }
            return bResult;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static void OnTimeRegister(string emialAddress, string OneTimeKey)
        {
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static bool ValidateFreeKey(string emailAddress, string FreeKey, out string message)
        {
            bool bResult = false;
            message = string.Empty;
            try
            {
                if (cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover == 0 
                    && string.Compare(cGlobal.m_oRegistrySetting.GetEmailAddress().Trim(), emailAddress, true) == 0
                    && string.Compare(cGlobal.m_oRegistrySetting.FreeAppTrialKey.Trim(), FreeKey, true) == 0)
                {
                    cGlobal.m_oRegistrySetting.IsFreeCleanDone = 1;
                    message = cResourceManager.LoadString("MsgUsed");
                }
                else
                {
                    bResult = VerifyKey(emailAddress, FreeKey, ref message);
                    if (bResult)
                    {
                        if (cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover == 0)
                        {
                            cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover = 1;
                            message = cResourceManager.LoadString("MsgUsed");
                        }
                        else
                        {
                            cGlobal.m_oRegistrySetting.SetEmailAddress(emailAddress);
                            cGlobal.m_oRegistrySetting.FreeAppTrialKey = FreeKey;
                            cGlobal.m_oRegistrySetting.IsFreeCleanDone = 0;
                            cGlobal.m_oRegistrySetting.IsServerInformedForFreeRecover = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cUtils.WriteToFile("Error when ValidateFreeKey : " + ex.ToString());
            }
            return bResult;
        }    

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static bool IsValidOneTimeKey(string sKey)
        {
            bool bIsValid = false;
            try
            {
                Regex regExpression = new Regex("^[0-9]{5}\\-[0-9]{5}\\-[0-9]{5}\\-[0-9]{5}\\-[0-9]{5}");
                if (regExpression.Match(sKey).Success)
                {
                    bIsValid = true;
                }
                else
                {
                    bIsValid = false;
                }
            }
            catch (Exception)
            {
                bIsValid = false; 
            }
            return bIsValid;
        }
    }
}
