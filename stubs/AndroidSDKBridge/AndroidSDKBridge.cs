// Stand-in for the native side of the platform SDK (the Android plugin behind SDKBridge), not the real
// SDK: there is no device here. A login answers with a new session each time, a logout with success,
// a payment with a refusal (never paid); analytics, share, forum and store-rating calls do nothing.
// As on a device, an answer comes one frame later through the object named "sdkBridge"
// (SDKBridge.LoginCallBack / LogoutCallBack / PayCallBack), which hands it back here to the
// delegate the game gave. Compiled into the game's assembly (it uses the game's types).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using SimpleJSON;
using UnityEngine;

namespace Game.Sockets
{
    public static class AndroidSDKBridge
    {
        const string PlatformId = "1";
        const string StatusOk = "0";
        const string StatusRefused = "1";

        static SDKBridge.SDKLifeDelegate onCreateCall;
        static SDKBridge.SDKResultDelegate initCall;
        static SDKBridge.SdkloginResultDelegate loginCall;
        static SDKBridge.SDKResultDelegate logoutCall;
        static SDKBridge.SDKResultDelegate shareCall;
        static SDKBridge.SDKResultDelegate payCall;
        static SDKBridge.SDKResultDelegate exitCall;
        static string currentUserId = string.Empty;   // the session of the signed-in account

        #region game -> SDK

        public static void SetSdkOnCreateDelegate(SDKBridge.SDKLifeDelegate sdkDelegat)
        {
            onCreateCall = sdkDelegat;
        }

        public static void SdkInit(SDKBridge.SDKResultDelegate sdkDelegate)
        {
            // Init never answers here, so initCall runs only when something calls SdkInitCallBack.
            initCall = sdkDelegate;
        }

        public static void Login(SDKBridge.SdkloginResultDelegate sdkDelegate)
        {
            loginCall = sdkDelegate;
            // No account or password is checked and a login is never refused here. A device's SDK
            // can refuse one.
            string session = Guid.NewGuid().ToString("N");
            string json = "{\"code\":0,\"sessionId\":\"" + session + "\",\"platformId\":\"" + PlatformId + "\",\"desc\":\"ok\"}";
            Send(bridge => bridge.LoginCallBack(json));
        }

        public static void Logout(SDKBridge.SDKResultDelegate sdkDelegate)
        {
            logoutCall = sdkDelegate;
            Send(bridge => bridge.LogoutCallBack(StatusOk));
        }

        public static void Pay(SDKPaymentInfo sdkPayment, SDKBridge.SDKResultDelegate sdkDelegate)
        {
            payCall = sdkDelegate;
            Debug.Log("AndroidSDKBridge: payment refused, order " + sdkPayment.outOrderNo);
            Send(bridge => bridge.PayCallBack(StatusRefused));
        }

        public static void ExitGame(SDKBridge.SDKResultDelegate sdkDelegate)
        {
            // Exit is never answered here, so exitCall runs only if something calls
            // OnExitCallBack.
            exitCall = sdkDelegate;
        }

        public static void ShareWithFb(string shareUrl, string imgPath, SDKBridge.SDKResultDelegate sdkDelegate)
        {
            // Neither share call answers here, so shareCall runs only if something calls
            // ShareCallBack.
            shareCall = sdkDelegate;
        }

        public static void ShareWithKakao(string templateId, Dictionary<string, string> extra, SDKBridge.SDKResultDelegate sdkDelegate)
        {
            shareCall = sdkDelegate;
        }

        public static void OpenForumWidget()
        {
            Debug.Log("AndroidSDKBridge: forum widget opened (no forum here)");
        }

        public static void RateUs()
        {
        }

        public static void TrackEvent(string eventName, string eventToken)
        {
        }

        public static void CreatRole(GameRoleInfo gameRoleInfo)
        {
        }

        public static void EnterGame(GameRoleInfo gameRoleInfo)
        {
        }

        public static void UpgradRole(GameRoleInfo gameRoleInfo)
        {
        }

        public static void OnEnterSeriveFail(string eCode)
        {
        }

        public static void OnCreatPlayerFail(string eCode)
        {
        }

        public static void OnFinishNewRoleTutorial()
        {
        }

        public static void OnObtainNewRolePack()
        {
        }

        public static void ReportShareResult(string shareType, string shareDes, int shareRes)
        {
        }

        public static void SensorsTrack(string eventId, Dictionary<string, string> properties, bool isFlush)
        {
        }

        public static void UbSensorsTrack(string eventId, Dictionary<string, string> properties, bool isFlush)
        {
        }

        public static void CloseGame()
        {
        }

        public static void UbLog(string msg)
        {
            Debug.Log(msg);
        }

        public static int GetFlavors()
        {
            // This is a fixed 0 here, whatever flavor a device build would report.
            return 0;
        }

        public static string GetGameId()
        {
            // The game, channel and environment ids are empty strings here, not values from a
            // device.
            return string.Empty;
        }

        public static string GetGamePlatformId()
        {
            return PlatformId;
        }

        public static string GetGameChannelId()
        {
            return string.Empty;
        }

        public static string GetSdkEnvironment()
        {
            return string.Empty;
        }

        // no mobile data on this machine
        public static bool IsMobileContected()
        {
            return false;
        }

        public static bool IsNetworkContected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public static string GetDevJson()
        {
            return "{\"os\":\"" + Environment.OSVersion.Platform + "\",\"platform_id\":\"" + PlatformId + "\"}";
        }

        public static string GetCurrentUserId()
        {
            return currentUserId;
        }

        #endregion

        #region SDK -> game (through SDKBridge's callbacks)

        public static void SdkInitCallBack(string statusCode)
        {
            if (initCall != null)
            {
                initCall(statusCode == StatusOk);
            }
        }

        /// <summary>
        /// {"code":0 = ok, "sessionId", "platformId", "desc"}
        /// </summary>
        public static void LoginCallBack(string json)
        {
            JSONNode node = JSONNode.Parse(json);
            bool ok = node["code"].AsInt == 0;
            string session = node["sessionId"];
            if (ok)
            {
                currentUserId = session;
            }
            if (loginCall != null)
            {
                loginCall(ok, session, node["platformId"], node["desc"]);
            }
        }

        public static void LogoutCallBack(string statusCode)
        {
            if (statusCode == StatusOk)
            {
                currentUserId = string.Empty;
            }
            if (logoutCall != null)
            {
                logoutCall(statusCode == StatusOk);
            }
        }

        /// <summary>
        /// {"code":0 = shared}
        /// </summary>
        public static void ShareCallBack(string json)
        {
            if (shareCall != null)
            {
                shareCall(JSONNode.Parse(json)["code"].AsInt == 0);
            }
        }

        public static void PayCallBack(string statusCode)
        {
            if (payCall != null)
            {
                payCall(statusCode == StatusOk);
            }
        }

        public static void OnExitCallBack(string statusCode)
        {
            if (exitCall != null)
            {
                exitCall(statusCode == StatusOk);
            }
        }

        public static void SdkLife(string lifeName)
        {
            if (lifeName == "onCreate" && onCreateCall != null)
            {
                onCreateCall();
            }
        }

        // the device asks for a screenshot; nothing is drawn here
        public static void CaptureScreenShots(string fileName)
        {
        }

        #endregion

        // A device's answer reaches the object named "sdkBridge" on a later frame (UnitySendMessage).
        static void Send(Action<SDKBridge> answer)
        {
            GameObject go = GameObject.Find("sdkBridge");
            if (go == null)
            {
                // With no object of that name in the scene, the delegate of this login, logout or
                // payment never runs.
                Debug.Log("AndroidSDKBridge: no sdkBridge object, the answer is lost");
                return;
            }
            SDKBridge bridge = go.GetComponent<SDKBridge>();
            bridge.StartCoroutine(NextFrame(bridge, answer));
        }

        static IEnumerator NextFrame(SDKBridge bridge, Action<SDKBridge> answer)
        {
            yield return null;
            answer(bridge);
        }
    }
}
