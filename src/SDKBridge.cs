/*
 * Gives the game one static entry point for platform SDK features such as init, login, payment,
 * sharing, analytics, role events and device queries. Each static method forwards its arguments
 * unchanged to the same-named AndroidSDKBridge method and returns its value where there is one.
 * Asynchronous requests take one of the three delegate types below. The public instance methods
 * each take a single string, the form Unity uses for messages sent to a GameObject by name. The
 * object carries the name sdkBridge only after Start has run.
 */
using System.Collections.Generic;
using Game.Sockets;
using UnityEngine;
public class SDKBridge : MonoBehaviour
{
	/// <summary>
	/// Takes no arguments; this is the type of the create hook passed to SetSdkOnCreateDelegate.
	/// </summary>
	public delegate void SDKLifeDelegate();
	/// <summary>
	/// Receives a plain true or false outcome, for init, logout, Facebook and Kakao sharing, pay
	/// and exit.
	/// </summary>
	public delegate void SDKResultDelegate(bool result);
	/// <summary>
	/// Login outcome; the three strings are the session id, platform id and a description, in that
	/// order.
	/// </summary>
	public delegate void SdkloginResultDelegate(bool result, string btSessionId, string platfromId, string desc);
	private void Start()
	{
		// Renames the host GameObject, so a message addressed to sdkBridge can find this object
		// only after this line has run.
		base.name = "sdkBridge";
	}
	private void Update()
	{
	}
	public static void SetSdkOnCreateDelegate(SDKBridge.SDKLifeDelegate sdkDelegat)
	{
		AndroidSDKBridge.SetSdkOnCreateDelegate(sdkDelegat);
	}
	public static void SdkInit(SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.SdkInit(sdkDelegate);
	}
	public static void Login(SDKBridge.SdkloginResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.Login(sdkDelegate);
	}
	public static void Logout(SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.Logout(sdkDelegate);
	}
	public static void ShareWithFb(string shareUrl, string imgPath, SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.ShareWithFb(shareUrl, imgPath, sdkDelegate);
	}
	public static void ShareWithKakao(string templateId, Dictionary<string, string> extra, SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.ShareWithKakao(templateId, extra, sdkDelegate);
	}
	public static void OpenForumWidget()
	{
		AndroidSDKBridge.OpenForumWidget();
	}
	public static void RateUs()
	{
		AndroidSDKBridge.RateUs();
	}
	public static void TrackEvent(string eventName, string eventToken)
	{
		AndroidSDKBridge.TrackEvent(eventName, eventToken);
	}
	/// <summary>
	/// Returns the int from AndroidSDKBridge as is; this class adds no mapping or range check.
	/// </summary>
	public static int GetFlavors()
	{
		return AndroidSDKBridge.GetFlavors();
	}
	public static string GetGameId()
	{
		return AndroidSDKBridge.GetGameId();
	}
	public static string GetGamePlatformId()
	{
		return AndroidSDKBridge.GetGamePlatformId();
	}
	public static string GetGameChannelId()
	{
		return AndroidSDKBridge.GetGameChannelId();
	}
	public static string GetSdkEnvironment()
	{
		return AndroidSDKBridge.GetSdkEnvironment();
	}
	/// <summary>
	/// The payment object and delegate are passed straight through, with no null or field checks
	/// here.
	/// </summary>
	public static void Pay(SDKPaymentInfo sdkPayment, SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.Pay(sdkPayment, sdkDelegate);
	}
	public static void CreatRole(GameRoleInfo gameRoleInfo)
	{
		AndroidSDKBridge.CreatRole(gameRoleInfo);
	}
	public static void EnterGame(GameRoleInfo gameRoleInfo)
	{
		AndroidSDKBridge.EnterGame(gameRoleInfo);
	}
	public static void UpgradRole(GameRoleInfo gameRoleInfo)
	{
		AndroidSDKBridge.UpgradRole(gameRoleInfo);
	}
	public static void OnEnterSeriveFail(string eCode)
	{
		AndroidSDKBridge.OnEnterSeriveFail(eCode);
	}
	public static void OnCreatPlayerFail(string eCode)
	{
		AndroidSDKBridge.OnCreatPlayerFail(eCode);
	}
	public static void OnFinishNewRoleTutorial()
	{
		AndroidSDKBridge.OnFinishNewRoleTutorial();
	}
	public static void OnObtainNewRolePack()
	{
		AndroidSDKBridge.OnObtainNewRolePack();
	}
	public static void ReportShareResult(string shareType, string shareDes, int shareRes)
	{
		AndroidSDKBridge.ReportShareResult(shareType, shareDes, shareRes);
	}
	/// <summary>
	/// The isFlush flag is forwarded as given; this method and UbSensorsTrack differ only in which
	/// AndroidSDKBridge method they call.
	/// </summary>
	public static void SensorsTrack(string eventId, Dictionary<string, string> properties, bool isFlush)
	{
		AndroidSDKBridge.SensorsTrack(eventId, properties, isFlush);
	}
	public static void UbSensorsTrack(string eventId, Dictionary<string, string> properties, bool isFlush)
	{
		AndroidSDKBridge.UbSensorsTrack(eventId, properties, isFlush);
	}
	public static void ExitGame(SDKBridge.SDKResultDelegate sdkDelegate)
	{
		AndroidSDKBridge.ExitGame(sdkDelegate);
	}
	public static void CloseGame()
	{
		AndroidSDKBridge.CloseGame();
	}
	public static void UbLog(string msg)
	{
		AndroidSDKBridge.UbLog(msg);
	}
	public static bool IsMobileContected()
	{
		return AndroidSDKBridge.IsMobileContected();
	}
	public static bool IsNetworkContected()
	{
		return AndroidSDKBridge.IsNetworkContected();
	}
	public static string GetDevJson()
	{
		return AndroidSDKBridge.GetDevJson();
	}
	public static string GetCurrentUserId()
	{
		return AndroidSDKBridge.GetCurrentUserId();
	}
	/// <summary>
	/// From here on, each handler receives one raw string, a status code or JSON, and passes it on
	/// untouched; this class does no parsing of it.
	/// </summary>
	public void SdkInitCallBack(string statusCode)
	{
		AndroidSDKBridge.SdkInitCallBack(statusCode);
	}
	public void LoginCallBack(string json)
	{
		AndroidSDKBridge.LoginCallBack(json);
	}
	public void LogoutCallBack(string statusCode)
	{
		AndroidSDKBridge.LogoutCallBack(statusCode);
	}
	public void ShareCallBack(string json)
	{
		AndroidSDKBridge.ShareCallBack(json);
	}
	public void PayCallBack(string statusCode)
	{
		AndroidSDKBridge.PayCallBack(statusCode);
	}
	public void OnExitCallBack(string statusCode)
	{
		AndroidSDKBridge.OnExitCallBack(statusCode);
	}
	public void SdkLife(string lifeName)
	{
		AndroidSDKBridge.SdkLife(lifeName);
	}
	public void CaptureScreenShots(string fileName)
	{
		AndroidSDKBridge.CaptureScreenShots(fileName);
	}
}
